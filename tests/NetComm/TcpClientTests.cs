/*
 * Tests CTcpClient against a TcpPeer over loopback. Connection results come to the listener as
 * status messages of type −1, carrying NetErrorStatus values, and are delivered only while the
 * test pumps the client. The tests check framing and crypt in both directions, holding messages
 * while the client is locked, the statuses for remote and local disconnects, and connecting
 * through an HTTP CONNECT proxy. Crypt is on at both ends, so the peer's own cryptor must match
 * the client's.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetComm;
using NetComm.CTcpBaseMsg;
using Utilities;
using Xunit;

public class TcpClientTests
{
    /// <summary>
    /// Crypt is turned on before any connect, so every frame is crypted from the first one.
    /// </summary>
    static CTcpClient NewClient(RecordingListener listener)
    {
        CTcpClient client = new CTcpClient();
        client.GetCryptor().EnableCrypt(true);
        client.SetListener(listener);
        return client;
    }

    /// <summary>A client connected to the peer, its connect status already pumped.</summary>
    static CTcpClient Connected(TcpPeer peer, RecordingListener listener)
    {
        CTcpClient client = NewClient(listener);
        client.Connect("127.0.0.1", peer.Port);
        // Waiting for one message means waiting for the connect status.
        listener.PumpUntil(client, 1);
        return client;
    }

    [Fact]
    public void ConnectOkAndRefusedArriveAsStatusMessages()
    {
        using (TcpPeer peer = new TcpPeer())
        {
            RecordingListener ok = new RecordingListener();
            CTcpClient client = NewClient(ok);
            client.Connect("127.0.0.1", peer.Port);
            ok.PumpUntil(client, 1);
            // Status messages use type −1 and carry the NetErrorStatus value as their content.
            Assert.Equal(-1, ok.types[0]);
            Assert.Equal(NetErrorStatus.NES_CONNECT_OK, ok.msgs[0]);
            Assert.True(client.IsConnect());

            RecordingListener refused = new RecordingListener();
            CTcpClient other = NewClient(refused);
            other.Connect("127.0.0.1", TcpPeer.ClosedPort());
            refused.PumpUntil(other, 1);
            Assert.Equal(NetErrorStatus.NES_CONNECT_FAILED, refused.msgs[0]);
            Assert.False(other.IsConnect());
        }
    }

    [Fact]
    public void MessagesAreFramedAndCryptedBothWaysAndArriveWholeInOrder()
    {
        using (TcpPeer peer = new TcpPeer())
        {
            RecordingListener got = new RecordingListener();
            CTcpClient client = Connected(peer, got);

            SitDownReqDef req = new SitDownReqDef();
            req.iSitType = 7;
            // The return value is the frame length: a 4-byte header plus iSitType's 4 bytes.
            Assert.Equal(8, client.Send(226, req));
            byte[] frame = peer.ReadRawFrame();
            // The header packs the length into the upper bits and the type into the low 12: (8 <<
            // 12) | 226 = 32994, sent in network order.
            Assert.Equal((8 << 12) | 226, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, 0)));
            // The header stays readable but the body is crypted; decrypting the whole frame gives
            // back 7.
            Assert.NotEqual(7, BitConverter.ToInt32(frame, 4));
            CTcpDefCryptor cryptor = new CTcpDefCryptor();
            cryptor.EnableCrypt(true);
            Assert.Equal(7, BitConverter.ToInt32((byte[])cryptor.DeCrypt(frame, frame.Length), 4));

            ServerOrtherInfoDef a = new ServerOrtherInfoDef();
            a.iServerVer = 11;
            SitDownResDef b = new SitDownResDef();
            b.cResult = 1;
            b.cTableNumExtra = 3;
            peer.Send(127, a);
            peer.Send(233, b);
            // Three messages: the connect status, then both peer messages in the order they were
            // sent.
            got.PumpUntil(client, 3);
            Assert.Equal(new[] { -1, 127, 233 }, got.types.ToArray());
            Assert.Equal(11, XConvert.ToObject<ServerOrtherInfoDef>((byte[])got.msgs[1]).iServerVer);
            Assert.Equal(3, XConvert.ToObject<SitDownResDef>((byte[])got.msgs[2]).cTableNumExtra);
        }
    }

    [Fact]
    public void LockedClientHoldsAllButNoLockTypesAndReleasesThemInOrder()
    {
        using (TcpPeer peer = new TcpPeer())
        {
            RecordingListener got = new RecordingListener();
            CTcpClient client = Connected(peer, got);
            client.LockMsg(true);
            // Type 224 is let through while locked; every other type is held.
            client.AddNoLockMsgType(224);
            Assert.Equal(1, client.GetLockStatus());
            peer.Send(209, new ReadyNoticeDef());
            peer.Send(224, new KeepAliveDef());
            peer.Send(208, new PlayerInfoNoticeDef());
            got.PumpUntil(client, 2);
            // Extra time plus another pump shows the held messages are truly held, not just slow.
            Thread.Sleep(200);
            client.PumpMsg();
            Assert.Equal(new[] { -1, 224 }, got.types.ToArray());

            client.LockMsg(false);
            // A single pump after unlocking releases the held messages in the order they arrived.
            client.PumpMsg();
            Assert.Equal(new[] { -1, 224, 209, 208 }, got.types.ToArray());
        }
    }

    [Fact]
    public void PeerClosingGivesDisconnectRemoteAndLocalCloseGivesLocally()
    {
        using (TcpPeer peer = new TcpPeer())
        {
            RecordingListener got = new RecordingListener();
            CTcpClient client = Connected(peer, got);
            // Reading Stream forces the peer to accept the connection, which CloseClient needs
            // before it can close it.
            Assert.NotNull(peer.Stream);
            peer.CloseClient();
            got.PumpUntil(client, 2);
            Assert.Equal(NetErrorStatus.NES_DISCONNECT_REMOTE, got.msgs[1]);
            Assert.False(client.IsConnect());
            // Send returns −1 once the connection is gone.
            Assert.Equal(-1, client.Send(224, new KeepAliveDef()));
        }
        using (TcpPeer peer = new TcpPeer())
        {
            RecordingListener got = new RecordingListener();
            CTcpClient client = Connected(peer, got);
            client.DisConnect();
            // A second DisConnect adds no second status.
            client.DisConnect();
            client.PumpMsg();
            Assert.Equal(new object[] { NetErrorStatus.NES_CONNECT_OK, NetErrorStatus.NES_DISCONNECT_LOCALLY }, got.msgs.ToArray());
        }
    }

    [Fact]
    public void ConnectsThroughAnHttpConnectProxy()
    {
        using (TcpPeer server = new TcpPeer())
        using (TcpPeer proxyPeer = new TcpPeer())
        {
            RecordingListener got = new RecordingListener();
            CTcpClient client = NewClient(got);
            ProxyInfo proxy = new ProxyInfo();
            proxy.mProxyType = CNetProxy.ProxyType.PROXY_HTTP;
            proxy.mProxyHost = "127.0.0.1";
            proxy.mProxyPort = proxyPeer.Port;
            proxy.mProxyUser = "u";
            proxy.mProxyPass = "p";
            client.SetProxyInfo(proxy);
            // With a proxy set, the client connects to the proxy and asks it for the real target.
            client.Connect("127.0.0.1", server.Port);

            // the proxy peer reads the CONNECT request, opens the tunnel and relays one message
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n")) request.Append((char)proxyPeer.Stream.ReadByte());
            Assert.StartsWith("CONNECT 127.0.0.1:" + server.Port + " HTTP/1.1", request.ToString());
            // Basic credentials are "user:pass" in Base64.
            Assert.Contains("Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("u:p")), request.ToString());
            byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
            // After the 200 reply, the same stream carries framed messages straight through to the
            // target.
            proxyPeer.Stream.Write(ok, 0, ok.Length);
            got.PumpUntil(client, 1);
            Assert.Equal(NetErrorStatus.NES_CONNECT_OK, got.msgs[0]);
            client.Send(224, new KeepAliveDef());
            Assert.Equal(224, TcpPeer.TypeOf(proxyPeer.ReadMessage()));
        }
        using (TcpPeer proxyPeer = new TcpPeer())
        {
            RecordingListener got = new RecordingListener();
            CTcpClient client = NewClient(got);
            ProxyInfo proxy = new ProxyInfo();
            // The proxy type is left at its default, yet the test still expects an HTTP-style
            // request ending in a blank line.
            proxy.mProxyHost = "127.0.0.1";
            proxy.mProxyPort = proxyPeer.Port;
            client.SetProxyInfo(proxy);
            // Port 1 is never reached; the proxy's 403 decides the outcome.
            client.Connect("127.0.0.1", 1);
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n")) request.Append((char)proxyPeer.Stream.ReadByte());
            byte[] refused = Encoding.ASCII.GetBytes("HTTP/1.1 403 Forbidden\r\n\r\n");
            proxyPeer.Stream.Write(refused, 0, refused.Length);
            got.PumpUntil(client, 1);
            Assert.Equal(NetErrorStatus.NES_CONNECT_FAILED, got.msgs[0]);
        }
    }
}
