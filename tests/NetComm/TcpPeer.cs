/*
 * Plays the server side of a test TCP connection. It listens on a free loopback port, accepts the
 * first client lazily the first time Stream is used, and reads and writes frames with its own
 * crypt-enabled CTcpDefCryptor, so it must match the client's crypt settings. Frames carry their
 * length in the upper 20 bits of a 4-byte network-order header and their type in the low 12 bits.
 * Also defines RecordingListener, which stores every message a client hands over and pumps the
 * client until a given count arrives or five seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetComm;

/// <summary>The far end of a test connection: a listener on 127.0.0.1 that reads and writes framed, crypted messages.</summary>
class TcpPeer : IDisposable
{
    public readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Null until Stream accepts a client; the peer serves only that one client.
    /// </summary>
    TcpClient m_client;
    readonly CTcpDefCryptor m_cryptor = new CTcpDefCryptor();

    public TcpPeer()
    {
        listener.Start();
        m_cryptor.EnableCrypt(true);
    }

    public ushort Port { get { return (ushort)((IPEndPoint)listener.LocalEndpoint).Port; } }

    public NetworkStream Stream
    {
        get
        {
            if (m_client == null)
            {
                IAsyncResult ar = listener.BeginAcceptTcpClient(null, null);
                // Waits at most five seconds for a client, so a client that never connects fails
                // the test instead of hanging it.
                if (!ar.AsyncWaitHandle.WaitOne(5000)) throw new TimeoutException("no client");
                m_client = listener.EndAcceptTcpClient(ar);
                // Reads also time out after five seconds.
                m_client.GetStream().ReadTimeout = 5000;
            }
            return m_client.GetStream();
        }
    }

    public byte[] ReadRawFrame()
    {
        byte[] head = ReadExactly(4);
        // The uint cast keeps the shift from carrying the sign bit into the length. The length
        // counts the whole frame, header included, so 8 << 12 | 226 gives len 8 and 4 more bytes
        // to read.
        int len = (int)((uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0)) >> 12);
        byte[] frame = new byte[len];
        Array.Copy(head, frame, 4);
        // Rebuilds the whole frame with its header, because DeCrypt is given the full frame.
        Array.Copy(ReadExactly(len - 4), 0, frame, 4, len - 4);
        return frame;
    }

    public byte[] ReadMessage()
    {
        byte[] frame = ReadRawFrame();
        return (byte[])m_cryptor.DeCrypt(frame, frame.Length);
    }

    public static int TypeOf(byte[] msg)
    {
        // Masks off the low 12 bits of the header to get the type.
        return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(msg, 0)) & 0xFFF;
    }

    public void Send(int type, params object[] parts)
    {
        // The first part must serialise with room for the 4-byte header, which WriteHead then
        // fills in for this type.
        byte[] msg = XConvertTests.Concat(parts);
        CTcpUpperPacker.WriteHead(msg, type);
        byte[] frame = (byte[])m_cryptor.EnCrypt(msg);
        Stream.Write(frame, 0, frame.Length);
    }

    byte[] ReadExactly(int n)
    {
        byte[] buf = new byte[n];
        int got = 0;
        while (got < n)
        {
            int r = Stream.Read(buf, got, n - got);
            // A zero-byte read means the client closed; it is reported as an error instead of
            // looping.
            if (r <= 0) throw new Exception("peer closed");
            got += r;
        }
        return buf;
    }

    public void CloseClient()
    {
        // Stream must have been read first, or there is no client to close yet.
        m_client.Close();
    }

    public void Dispose()
    {
        if (m_client != null) m_client.Close();
        listener.Stop();
    }

    /// <summary>A port nothing listens on.</summary>
    public static ushort ClosedPort()
    {
        // Binding to port 0 and stopping at once gives a loopback port that was free a moment ago,
        // so connecting to it is refused.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        ushort port = (ushort)((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}

/// <summary>Keeps what a client hands its listener.</summary>
class RecordingListener : IMsgListener
{
    public readonly List<int> types = new List<int>();
    public readonly List<object> msgs = new List<object>();

    public bool HandleMsg(int iClientID, int iMsgType, object oMsgContent, int iMsgLen)
    {
        // Types and contents are appended in the same order, so their indices match.
        types.Add(iMsgType);
        msgs.Add(oMsgContent);
        return true;
    }

    /// <summary>Pumps until the listener holds n messages or five seconds pass.</summary>
    public void PumpUntil(INetClient client, int n)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (msgs.Count < n && DateTime.Now < end)
        {
            // Messages reach HandleMsg only through PumpMsg, so the wait has to pump.
            client.PumpMsg();
            Thread.Sleep(10);
        }
    }
}
