/*
 * Fills RoomInfo's static lists of servers, room types and rooms, then checks the lookups that
 * join them. A room type carries an iIfFreeRoom value, and a room ties a type to a server.
 */
using System.Collections.Generic;
using NetComm.CHttpBaseMsg;
using NetComm.LobbyLogic;
using Xunit;

public class RoomInfoTests
{
    static HttpServerInfoDef Server(int id)
    {
        HttpServerInfoDef s = new HttpServerInfoDef();
        s.iGameServerID = id;
        return s;
    }

    static HttpRoomTypeInfoDef RoomType(int id, int ifFree)
    {
        HttpRoomTypeInfoDef t = new HttpRoomTypeInfoDef();
        t.iRoomTypeID = id;
        t.iIfFreeRoom = ifFree;
        return t;
    }

    static HttpRoomInfoDef Room(int typeId, int serverId)
    {
        HttpRoomInfoDef r = new HttpRoomInfoDef();
        r.iRoomTypeID = typeId;
        r.iServerID = serverId;
        return r;
    }

    [Fact]
    public void LooksUpServersAndRoomsByRoomTypeServerIdAndRoomId()
    {
        RoomInfo.SetServerList(new List<HttpServerInfoDef> { Server(1), Server(2), Server(3) });
        RoomInfo.SetRoomTypeList(new List<HttpRoomTypeInfoDef> { RoomType(100, 5), RoomType(200, 6) });
        RoomInfo.SetRoomList(new List<HttpRoomInfoDef> { Room(100, 1), Room(200, 2), Room(100, 3) });

        // The argument is an iIfFreeRoom value, not a type id: 5 belongs to type 100, whose rooms
        // are on servers 1 and 3, in that order.
        List<HttpServerInfoDef> junior = RoomInfo.GetServerInfoByRoomType(5);
        Assert.Equal(new[] { 1, 3 }, junior.ConvertAll(s => s.iGameServerID).ToArray());
        // Server 2 hosts a type 200 room, whose value is 6; an unknown server gives 0.
        Assert.Equal(6, RoomInfo.GetIfFreeRoomByServerId(2));
        Assert.Equal(0, RoomInfo.GetIfFreeRoomByServerId(9));
        Assert.Equal(2, RoomInfo.GetServerInfoByID(2).iGameServerID);
        Assert.Null(RoomInfo.GetServerInfoByID(9));
        // Looked up by room type id, the first type 100 room is the one on server 1.
        Assert.Equal(1, RoomInfo.GetRoomInfoByID(100).iServerID);
        Assert.Equal(6, RoomInfo.GetRoomTypeByID(200).iIfFreeRoom);
        Assert.Contains(RoomInfo.GetRandServerByRoomType(5).iGameServerID, new[] { 1, 3 });
        // No type has the value 8, so there is no server to pick.
        Assert.Null(RoomInfo.GetRandServerByRoomType(8));
    }
}
