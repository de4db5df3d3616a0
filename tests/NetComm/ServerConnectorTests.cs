/*
 * Drives a minimal GameLogicBase through the connector's start-up against two local TcpPeers. The
 * centre peer first receives an auth message (type 225) with the user ID and token. It then
 * answers with a type-240 server list whose first entry is a refused port and whose second is the
 * game peer. The test checks that the connector moves on to the second entry, authenticates there
 * and hands the game socket to the logic. Both waits run the peer read on a task while the test
 * thread keeps calling LoopLogic, which is what moves the connector along.
 */
using System.Net;
using NetComm;
using NetComm.CTcpBaseMsg;
using NetComm.GameLogic;
using Utilities;
using Xunit;

public class ServerConnectorTests
{
    /// <summary>The least game a connector serves: GameLogicBase's own connect and auth logic.</summary>
    class TableGame : GameLogicBase
    {
        /// <summary>
        /// Stubs for members that this flow never depends on; five players is just a fixed table
        /// size.
        /// </summary>
        public override void HandleAgainLoginRes(byte[] pMsg, int iLen) { }
        public override int GetMaxPlayers() { return 5; }
        public override bool CallWillEnterOtherRoom(int iIfFreeRoom, int iCentServerID, int iPlayerServerID) { return true; }
    }

    /// <summary>
    /// Builds a list entry for loopback. The address bytes are packed as they come, so the IP field
    /// holds network byte order.
    /// </summary>
    static ServerInfoDef Listed(ushort port)
    {
        ServerInfoDef s = new ServerInfoDef();
        s.iIP = System.BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0);
        s.sPort = port;
        return s;
    }

    [Fact]
    public void CentreServerAuthThenServerListThenTheListedServersInTurn()
    {
        AppInfo.SetUserID(37522268);
        AppInfo.SetToken("2222");
        using (TcpPeer centre = new TcpPeer())
        using (TcpPeer game = new TcpPeer())
        {
            TableGame logic = new TableGame();
            logic.Initialise();
            logic.CentServerStart("127.0.0.1", centre.Port);
            ServerConnector connector = logic.GetConnector();

            System.Threading.Tasks.Task<byte[]> centreAuth = System.Threading.Tasks.Task.Run(() => centre.ReadMessage());
            // ReadMessage blocks, so it runs on a task while this thread keeps the connector
            // moving.
            while (!centreAuth.IsCompleted) { logic.LoopLogic(); System.Threading.Thread.Sleep(10); }
            Assert.Equal(225, TcpPeer.TypeOf(centreAuth.Result));
            AuthenReqDef auth = XConvert.ToObject<AuthenReqDef>(centreAuth.Result);
            // The user ID travels in network order and must be swapped back before comparing.
            Assert.Equal(37522268, IPAddress.NetworkToHostOrder(auth.iUserID));
            Assert.Equal("2222", auth.szUserToken);

            CenterServerResDef list = new CenterServerResDef();
            list.iNum = 2;
            // Count 2, then the two entries. The first points at a closed port, so the connector
            // must fail there and try the next one.
            centre.Send(240, list, Listed(TcpPeer.ClosedPort()), Listed(game.Port));
            System.Threading.Tasks.Task<byte[]> gameAuth = System.Threading.Tasks.Task.Run(() => game.ReadMessage());
            while (!gameAuth.IsCompleted) { logic.LoopLogic(); System.Threading.Thread.Sleep(10); }
            Assert.Equal(225, TcpPeer.TypeOf(gameAuth.Result));
            Assert.Equal(37522268, IPAddress.NetworkToHostOrder(XConvert.ToObject<AuthenReqDef>(gameAuth.Result).iUserID));
            // After the game server auth, the game socket delivers to the logic and the centre
            // connection has been dropped.
            Assert.Same(logic, connector.ServerSocket.GetListener());
            Assert.False(connector.CentServerSocket.IsConnect());
        }
    }
}
