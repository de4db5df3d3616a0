/*
 * Tests the player and table model without a network. PlayerNodeBase.CopyFrom turns network-order
 * wire fields into host values, trims the padded nickname and derives a money level. The
 * money-level bands switch exactly at their lower bounds. TableItemBase turns server seats into
 * client seats so that the local user sits at client seat 1, and fills its slots from a
 * server-ordered player array.
 */
using System;
using System.Net;
using NetComm.CTcpBaseMsg;
using NetComm.GameLogic;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Clear runs first so every other field starts from its reset state. A user ID of 0 marks an
    /// empty seat for FillPlayerNode.
    /// </summary>
    static PlayerNodeBase Node(int userId, sbyte seat)
    {
        PlayerNodeBase n = new PlayerNodeBase();
        n.Clear();
        n.iUserID = userId;
        n.cTableNumExtra = seat;
        return n;
    }

    [Fact]
    public void CopyFromTurnsNetworkOrderFieldsAndNamesIntoThePlayer()
    {
        PlayerInfoResExtraDef info = new PlayerInfoResExtraDef();
        info.iUserID = IPAddress.HostToNetworkOrder(42);
        info.iMoney = IPAddress.HostToNetworkOrder(25000);
        info.iBankIntergral = IPAddress.HostToNetworkOrder(7);
        // Trailing NULs, as in a fixed-size wire string, are stripped by CopyFrom.
        info.szNickName = "小明\0\0";
        info.cTableNumExtra = 3;
        PlayerNodeBase node = new PlayerNodeBase();
        node.CopyFrom(info);
        Assert.Equal(42, node.iUserID);
        Assert.Equal(25000, node.iMoney);
        Assert.Equal(7, node.iBankIntergral);
        Assert.Equal("小明", node.szNickName);
        Assert.Equal(3, node.cTableNumExtra);
        // The level is computed from the copied money, 25000, not copied from the message.
        Assert.Equal("奥迪A4", node.szMoneyLevel);
    }

    [Fact]
    public void MoneyLevelBandsChangeAtTheirLowerBounds()
    {
        // 999 and 1000 sit on either side of one boundary, and 1999999 and 2000000 on either side
        // of another.
        Assert.Equal("脚踏车", PlayerNodeBase.GetUserMoneyLevel(999, 0));
        Assert.Equal("摩托车", PlayerNodeBase.GetUserMoneyLevel(1000, 0));
        Assert.Equal("劳斯莱斯", PlayerNodeBase.GetUserMoneyLevel(1999999, 0));
        Assert.Equal("布加迪威航", PlayerNodeBase.GetUserMoneyLevel(2000000, 0));
    }

    [Fact]
    public void SeatsTurnSoTheSelfSitsAtClientSeatOne()
    {
        // The first argument is the local user's server seat and the third is the seat to convert.
        // The asserted values fit client = (seat − self + 1) mod count; for example self 0, seat 3
        // gives 4.
        Assert.Equal(1, TableItemBase.Server2ClientSeat(3, 5, 3));
        Assert.Equal(0, TableItemBase.Server2ClientSeat(3, 5, 2));
        Assert.Equal(4, TableItemBase.Server2ClientSeat(0, 5, 3));
        for (int seat = 0; seat < 5; seat++)
        {
            // Client2ServerSeat undoes Server2ClientSeat for every seat.
            Assert.Equal(seat, TableItemBase.Client2ServerSeat(3, 5, TableItemBase.Server2ClientSeat(3, 5, seat)));
        }

        AppInfo.SetUserID(42);
        // The local user 42 sits at server seat 3 and user 7 at seat 2; the nodes with ID 0 are
        // empty.
        PlayerNodeBase[] players = { Node(0, 0), Node(0, 1), Node(7, 2), Node(42, 3), Node(0, 4) };
        TableItemBase table = new TableItemBase();
        table.FillPlayerNode(5, players);
        Assert.Same(players[3], table.GetPlayerNode(1));
        Assert.Same(players[2], table.GetPlayerNode(0));
        // Client seat 2 maps back to server seat 4, which is empty.
        Assert.Null(table.GetPlayerNode(2));
        Assert.Equal(0, table.GetIndexByID(7));

        players[3].iUserID = 43;
        // Once no node has the local user's ID, FillPlayerNode cannot place the self and throws.
        Assert.Throws<Exception>(() => table.FillPlayerNode(5, players));
    }
}
