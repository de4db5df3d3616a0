/*
 * Tests the HTTP side of the client library against a local HttpPeer. The first two tests send
 * messages through CHttpClient and check the query string, the crypted Base64 body, the decrypted
 * reply and the fallback from the main host to the slave host. The third feeds hand-built
 * CHttpRequest results straight into a lobby and checks the RoomInfo lists it fills and the error
 * codes it reports. The last drives CSimpleHttp through a chunked reply, a 302 redirect, a POST
 * and a server that closes without answering. Every async result is waited for by polling, with a
 * time limit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using NetComm;
using NetComm.CHttpBaseMsg;
using NetComm.GameLogic;
using NetComm.LobbyLogic;
using Utilities;
using Xunit;

public class HttpClientTests
{
    /// <summary>
    /// Listener that keeps only the last message it was handed. PumpUntilDone treats a non-null
    /// request as the sign that the exchange has finished.
    /// </summary>
    class Got : IMsgListener
    {
        public CHttpRequest request;
        public int type;

        /// <summary>
        /// Casts the content to CHttpRequest without checking, so this listener suits only HTTP
        /// clients.
        /// </summary>
        public bool HandleMsg(int iClientID, int iMsgType, object oMsgContent, int iMsgLen)
        {
            type = iMsgType;
            request = (CHttpRequest)oMsgContent;
            return true;
        }

        /// <summary>
        /// Keeps calling PumpMsg every 10 ms, because in these tests that is how a finished request
        /// reaches HandleMsg. It gives up after 20 seconds and leaves request null, so a hung
        /// exchange fails later on a null dereference rather than hanging the test.
        /// </summary>
        public void PumpUntilDone(CHttpClient client)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (request == null && DateTime.Now < end)
            {
                client.PumpMsg();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Turns crypt on and sets the game ID on the client's own cryptor. The cast assumes GetCryptor
    /// returns a CHttpDefCryptor.
    /// </summary>
    static CHttpClient NewClient(Got got, int gameId)
    {
        CHttpClient client = new CHttpClient();
        client.SetListener(got);
        CHttpDefCryptor cryptor = (CHttpDefCryptor)client.GetCryptor();
        cryptor.EnableCrypt(true);
        cryptor.SetGameID(gameId);
        return client;
    }

    /// <summary>
    /// Encrypts with a separate cryptor set up the same way as the client's, then Base64-encodes
    /// the result, so the expected bodies are built exactly as the client builds its own. Both
    /// sides must use the same game ID.
    /// </summary>
    static string Crypted(int gameId, byte[] plain)
    {
        CHttpDefCryptor c = new CHttpDefCryptor();
        c.EnableCrypt(true);
        c.SetGameID(gameId);
        return Convert.ToBase64String((byte[])c.EnCrypt(plain));
    }

    [Fact]
    public void SendCarriesTypeGameIdAndCryptedBodyAndTheReplyComesBackDecrypted()
    {
        GameRefreshUserDataRes res = new GameRefreshUserDataRes();
        res.iMoney = 880;
        // The peer ignores the request and always answers 200 with the crypted reply, so the test
        // also checks that the client decrypts what it receives.
        using (HttpPeer peer = new HttpPeer((line, body) => HttpPeer.Ok(Crypted(7, XConvert.ToByte(res)))))
        {
            Got got = new Got();
            CHttpClient client = NewClient(got, 7);
            // The main host ends in "v=", because the client appends the query values straight
            // after it.
            client.SetMainHost(peer.Url + "/MoblieHttpReq/HandleHttpReq.do?v=");
            GameRefreshUserDataMsg msg = new GameRefreshUserDataMsg();
            msg.iUserId = 42;
            client.Send(21, msg);
            got.PumpUntilDone(client);

            // Sending type 21 with game ID 7 gives "v=21&g=7&c=1" after the configured prefix,
            // sent as a POST.
            Assert.Equal("POST /MoblieHttpReq/HandleHttpReq.do?v=21&g=7&c=1 HTTP/1.1", peer.requestLines[0]);
            Assert.Equal(Crypted(7, XConvert.ToByte(msg)), peer.bodies[0]);
            // Shows that crypt really changed the body and did not just Base64-encode the plain
            // bytes.
            Assert.NotEqual(Convert.ToBase64String(XConvert.ToByte(msg)), peer.bodies[0]);
            Assert.Equal(21, got.type);
            Assert.Null(got.request.GetError());
            Assert.Equal(880, XConvert.ToObject<GameRefreshUserDataRes>(got.request.GetResBytes()).iMoney);
        }
    }

    [Fact]
    public void UnreachableMainHostFallsBackToTheSlaveAndBothDownGivesAnError()
    {
        // A loopback port with nothing listening, so connecting to it is refused.
        string dead = "http://127.0.0.1:" + TcpPeer.ClosedPort() + "/x?v=";
        using (HttpPeer slave = new HttpPeer((line, body) => HttpPeer.Ok(Crypted(1, new byte[4]))))
        {
            Got got = new Got();
            CHttpClient client = NewClient(got, 1);
            client.SetMainHost(dead);
            client.SetSlaveHost(slave.Url + "/y?v=");
            client.SendRaw(39, new byte[] { 1, 2, 3 });
            got.PumpUntilDone(client);
            Assert.Null(got.request.GetError());
            Assert.Equal(new byte[4], got.request.GetResBytes());
            // The slave gets the same query values as the main host would have got, on its own
            // path.
            Assert.StartsWith("POST /y?v=39&g=1&c=1", slave.requestLines[0]);
        }

        // With both hosts dead the listener still gets a request, carrying an error and no reply
        // bytes.
        Got failed = new Got();
        CHttpClient both = NewClient(failed, 1);
        both.SetMainHost(dead);
        both.SetSlaveHost(dead);
        both.SendRaw(39, new byte[] { 1 });
        failed.PumpUntilDone(both);
        Assert.NotNull(failed.request.GetError());
        Assert.Null(failed.request.GetResBytes());
    }

    /// <summary>The least lobby: LobbyLogicBase's own room-info handling, telling what it reports.</summary>
    class Lobby : LobbyLogicBase
    {
        public List<string> done = new List<string>();

        public override void CallRoomInfoDone(RoomInfoErrCode errCode, string strExtra)
        {
            // Each report is "code extra"; an empty extra leaves a trailing space, as in "RIEC_OK
            // ".
            done.Add(errCode + " " + strExtra);
        }
    }

    [Fact]
    public void RoomInfoReplyFillsTheThreeListsAndAnErrorReplyReportsItsText()
    {
        // The lobby reads the game ID from AppInfo. The 30002 expected below for room type 2 is
        // paired with this ID of 3, so changing either means revisiting those values.
        AppInfo.SetGameID(3);
        HttpServerInfoDef server = new HttpServerInfoDef();
        server.iGameServerID = 11;
        server.iGameServerPort = 10314;
        HttpRoomTypeInfoDef type = new HttpRoomTypeInfoDef();
        type.iRoomTypeID = 2;
        type.iIfFreeRoom = 5;
        HttpRoomInfoDef room = new HttpRoomInfoDef();
        room.iRoomTypeID = 2;
        room.iServerID = 11;
        CHttpRequest ok = new CHttpRequest();
        // Reply layout: a RoomInfoResDef head, then three lists, each a 4-byte host-order count
        // followed by that many entries (servers, room types, rooms).
        ok.SetResult(XConvertTests.Concat(new RoomInfoResDef(), BitConverter.GetBytes(1), server, BitConverter.GetBytes(1), type, BitConverter.GetBytes(1), room), null);

        Lobby lobby = new Lobby();
        lobby.HandleHttpRoomInfo(ok);
        Assert.Equal("RIEC_OK ", lobby.done[0]);
        Assert.Equal(10314, RoomInfo.GetServerInfoByID(11).iGameServerPort);
        Assert.Equal(30002, RoomInfo.GetRoomTypeList()[0].iRoomTypeID);
        Assert.Equal(30002, RoomInfo.GetRoomList()[0].iRoomTypeID);
        // Servers are looked up by the type's iIfFreeRoom value (5), not by its type ID, and this
        // gives server 11.
        Assert.Equal(11, RoomInfo.GetServerInfoByRoomType(5)[0].iGameServerID);

        CHttpErrorRes err = new CHttpErrorRes();
        err.iResult = 4;
        err.szMsgText = "房间维护中";
        CHttpRequest bad = new CHttpRequest();
        // A body holding a CHttpErrorRes is reported as RIEC_RETURN_ERROR, with its message text
        // as the extra.
        bad.SetResult(XConvert.ToByte(err), null);
        lobby.HandleHttpRoomInfo(bad);
        Assert.Equal("RIEC_RETURN_ERROR 房间维护中", lobby.done[1]);

        CHttpRequest broken = new CHttpRequest();
        // The count says 3 servers but only one follows, so reading runs short and the lobby
        // reports RIEC_EXCEPTION_THROWED.
        broken.SetResult(XConvertTests.Concat(new RoomInfoResDef(), BitConverter.GetBytes(3), server), null);
        lobby.HandleHttpRoomInfo(broken);
        Assert.Equal("RIEC_EXCEPTION_THROWED ", lobby.done[2]);

        CHttpRequest down = new CHttpRequest();
        // A request with no bytes and an error string counts as an HTTP failure.
        down.SetResult(null, "refused");
        lobby.HandleHttpRoomInfo(down);
        Assert.Equal("RIEC_HTTP_FAILED ", lobby.done[3]);
    }

    [Fact]
    public void SimpleHttpReadsChunkedRepliesAndFollowsRedirects()
    {
        // The chunk sizes count bytes: 7 covers "hello\r\n" (5 + 2) and 6 covers " world", so the
        // decoded body is "hello\r\n world".
        using (HttpPeer target = new HttpPeer((line, body) =>
            "HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\n7\r\nhello\r\n\r\n6\r\n world\r\n0\r\n\r\n"))
        using (HttpPeer moved = new HttpPeer((line, body) => "HTTP/1.1 302 Found\r\nLocation: " + target.Url + "/new\r\n\r\n"))
        {
            CSimpleHttp http = new CSimpleHttp();
            // The first peer only redirects; the client must follow Location to the target with a
            // GET on the new path.
            byte[] bytes = http.SyncVisit(moved.Url + "/old");
            Assert.Null(http.error);
            Assert.Equal("hello\r\n world", Encoding.UTF8.GetString(bytes));
            Assert.Equal("GET /new HTTP/1.1", target.requestLines[0]);

            CSimpleHttp post = new CSimpleHttp();
            post.Connection = ConnectionType.POST;
            post.PostData = "a=1";
            post.AsyncVisit(target.Url + "/form");
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!post.isDone && DateTime.Now < end) Thread.Sleep(10);
            Assert.Equal("hello\r\n world", post.text);
            // bodies[1] because bodies[0] holds the empty body of the earlier redirected GET.
            Assert.Equal("a=1", target.bodies[1]);
        }

        //a server that closes without a byte ends the request too
        using (HttpPeer silent = new HttpPeer((line, body) => ""))
        {
            // An empty reply string makes the peer close the connection with nothing written.
            CSimpleHttp http = new CSimpleHttp();
            http.AsyncVisit(silent.Url + "/none");
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!http.isDone && DateTime.Now < end) Thread.Sleep(10);
            Assert.True(http.isDone);
            // The visit ends without bytes instead of waiting forever.
            Assert.Null(http.bytes);
        }
    }
}
