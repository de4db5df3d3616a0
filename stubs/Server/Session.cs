// Stand-in for the game's servers: one client socket. It reads framed, crypted messages with the project's own
// lower packer and cryptor and writes the project's message classes through XConvert and the upper packer.
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using NetComm;

public class Session
{
    readonly TcpClient m_sClient;
    readonly NetworkStream m_sStream;
    readonly CTcpDefCryptor m_sCryptor = new CTcpDefCryptor();
    readonly CTcpLowerPacker m_sLowerPacker = new CTcpLowerPacker();
    readonly object m_lockSend = new object();
    readonly ServerHost m_sHost;
    public readonly string m_strKind;
    public ServerPlayer m_sPlayer;
    public bool m_bClosed;

    public Session(ServerHost host, string kind, TcpClient client)
    {
        m_sHost = host;
        m_strKind = kind;
        m_sClient = client;
        m_sStream = client.GetStream();
        m_sCryptor.EnableCrypt(true);
        Thread reader = new Thread(ReadLoop);
        reader.IsBackground = true;
        reader.Start();
    }

    public string Name
    {
        get { return m_strKind + (m_sPlayer == null ? "" : ":" + m_sPlayer.m_iUserID); }
    }

    void ReadLoop()
    {
        byte[] buffer = new byte[65536];
        int iLen = 0;
        try
        {
            while (true)
            {
                int n = m_sStream.Read(buffer, iLen, buffer.Length - iLen);
                if (n <= 0) break;
                iLen += n;
                int iType;
                byte[] frame;
                while ((frame = (byte[])m_sLowerPacker.UnPack(buffer, iLen, out iType)) != null)
                {
                    Array.Copy(buffer, frame.Length, buffer, 0, iLen - frame.Length);
                    iLen -= frame.Length;
                    byte[] msg = (byte[])m_sCryptor.DeCrypt(frame, frame.Length);
                    m_sHost.Receive(this, iType, msg);
                }
            }
        }
        catch (Exception e)
        {
            if (!m_bClosed) m_sHost.Print("[" + Name + "] read: " + e.Message);
        }
        m_sHost.Closed(this);
    }

    /// <summary>Sends a message made of the given parts, laid out one after the other.</summary>
    public void Send(int iType, params object[] parts)
    {
        byte[] msg = ServerHost.Join(parts);
        CTcpUpperPacker.WriteHead(msg, iType);
        byte[] frame = (byte[])m_sCryptor.EnCrypt(msg);
        m_sHost.Print("[" + Name + "] -> " + iType + " " + Describe(parts));
        lock (m_lockSend)
        {
            try
            {
                m_sStream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                m_sHost.Print("[" + Name + "] write: " + e.Message);
            }
        }
    }

    public void Close()
    {
        m_bClosed = true;
        m_sClient.Close();
    }

    /// <summary>One line: each part's class and its fields (network-order fields as they travel).</summary>
    public static string Describe(object[] parts)
    {
        StringBuilder sb = new StringBuilder();
        foreach (object part in parts)
        {
            if (sb.Length > 0) sb.Append(" + ");
            if (part is byte[])
            {
                sb.Append(((byte[])part).Length + " bytes");
                continue;
            }
            sb.Append(part.GetType().Name);
            foreach (FieldInfo f in part.GetType().GetFields())
            {
                object v = f.GetValue(part);
                if (f.Name == "msgHeadInfo" || v == null) continue;
                Array arr = v as Array;
                if (arr != null)
                {
                    string[] items = new string[arr.Length];
                    for (int i = 0; i < arr.Length; i++) items[i] = Convert.ToString(arr.GetValue(i));
                    v = "[" + string.Join(",", items) + "]";
                }
                else if (!f.FieldType.IsPrimitive && f.FieldType != typeof(string))
                {
                    v = "{" + Describe(new object[] { v }) + "}";
                }
                sb.Append(" " + f.Name + "=" + v);
            }
        }
        return sb.ToString();
    }
}
