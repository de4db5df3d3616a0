// Stand-in for the game's servers: the game server's accounts, tables and computer players up to a seated table.
using System;
using System.Collections.Generic;
using System.Net;
using NetComm.CTcpBaseMsg;
using Utilities;

/// <summary>A player the game server knows: a client's account or a computer player.</summary>
public class ServerPlayer
{
    public int m_iUserID;
    public string m_strNickName;
    public int m_iMoney;                 //the player's money, the chips at the table included
    public int m_iChips;                 //chips at the table (iBuffB1)
    public int m_iKeptChips;             //chips the server kept when the client left (iBuffA2)
    public int m_iIntegral;
    public int m_iWinNum;
    public int m_iLostNum;
    public sbyte m_cIcon;
    public bool m_bBot;
    public bool m_bReady;
    public bool m_bOffline;
    public bool m_bNeedReadySync;        //the client cleared every ready mark at the result
    public sbyte m_cSeat = -1;
    public ServerTable m_sTable;
    public ServerTable m_sLastTable;
    public Session m_sSession;
    public Dictionary<int, int> m_dictProps = new Dictionary<int, int>();

    /// <summary>The player's info as the client reads it: every Int32 in network order.</summary>
    public PlayerInfoResExtraDef Info(int iBasePoint)
    {
        PlayerInfoResExtraDef d = new PlayerInfoResExtraDef();
        d.iUserID = IPAddress.HostToNetworkOrder(m_iUserID);
        d.szNickName = m_strNickName;
        d.iMoney = IPAddress.HostToNetworkOrder(m_iMoney);
        d.cTableNum = (sbyte)(m_sTable == null ? -1 : m_sTable.m_iID);
        d.cTableNumExtra = m_cSeat;
        d.iWinNum = IPAddress.HostToNetworkOrder(m_iWinNum);
        d.iLostNum = IPAddress.HostToNetworkOrder(m_iLostNum);
        d.cSeeTableNumExtra = -1;
        d.cIconNum = m_cIcon;
        d.cIfReady = (sbyte)(m_bReady ? 1 : 0);
        d.iIntegral = IPAddress.HostToNetworkOrder(m_iIntegral);
        d.szAreaName = "";
        d.iBuffA1 = IPAddress.HostToNetworkOrder(m_iKeptChips > 0 ? iBasePoint : 0);
        d.iBuffA2 = IPAddress.HostToNetworkOrder(m_iKeptChips);
        d.iBuffB1 = IPAddress.HostToNetworkOrder(m_iChips);
        d.szNickName2 = "";
        return d;
    }
}

/// <summary>A table of five seats.</summary>
public class ServerTable
{
    public int m_iID;
    public ServerPlayer[] m_pSeats = new ServerPlayer[5];
    public bool m_bPlaying;
    public ServerRound m_sRound;
    public int m_iStartToken;
    public string m_strGameNum = "";

    public List<ServerPlayer> Players()
    {
        List<ServerPlayer> list = new List<ServerPlayer>();
        foreach (ServerPlayer p in m_pSeats)
        {
            if (p != null) list.Add(p);
        }
        return list;
    }
}

public partial class ServerHost
{
    public const int BasePoint = 100;
    //the room's chip buttons: chips to take, and the money a player keeps at least
    public int[] m_iTakePoint = { 2000, 5000, 10000, 20000 };
    public int[] m_iHoldMoney = { 1000, 2000, 5000, 10000 };
    public const int StartMoney = 20000;
    public const int RoomLimit = 1000;
    public const int TableMoney = 10;

    //computer players' timing (seconds): ready after sitting; one goes offline and comes back; one leaves
    public float m_fBotReady = 1f;
    public float m_fBotOffline = 15f;
    public float m_fBotOnline = 8f;
    public float m_fBotLeave = 30f;

    readonly Dictionary<int, ServerPlayer> m_dictUsers = new Dictionary<int, ServerPlayer>();
    readonly List<ServerTable> m_listTables = new List<ServerTable>();
    int m_iNextTableID = 1;
    int m_iNextBotID = 90000001;
    readonly Random m_sRandom = new Random();

    void HandleGame(Session s, int iType, byte[] msg)
    {
        ServerPlayer p = s.m_sPlayer;
        switch (iType)
        {
            case 224:
                break;
            case 225:
                Authen(s, XConvert.ToObject<AuthenReqDef>(msg));
                break;
            case 40:
                GetPoint(p, XConvert.ToObject<GetPointReqDef>(msg));
                break;
            case 226:
                SitDown(p);
                break;
            case 227:
                Ready(p);
                break;
            case 228:
                Escape(p, XConvert.ToObject<EscapeReqDef>(msg).cType);
                break;
            case 22:
                PointDemand(p, XConvert.ToObject<PointDemandReqDef>(msg));
                break;
            case 23:
                ClientDone(p);
                break;
            case 39:
                BaseCardOK(p, XConvert.ToObject<BaseCardOKReqDef>(msg).iBaseCards);
                break;
            case 24:
                BankerMultiple(p, XConvert.ToObject<PillageBankerReqDef>(msg).iPillageBankerMultiple);
                break;
            case 25:
                MiPaiReq(p);
                break;
            case 248:
                UrgeCard(p, XConvert.ToObject<UrgeCardDef>(msg));
                break;
            default:
                Print("[" + s.Name + "] not handled: " + iType);
                break;
        }
    }

    ServerPlayer GetUser(int iUserID)
    {
        ServerPlayer p;
        if (!m_dictUsers.TryGetValue(iUserID, out p))
        {
            p = new ServerPlayer();
            p.m_iUserID = iUserID;
            p.m_strNickName = "玩家" + iUserID;
            p.m_iMoney = StartMoney;
            p.m_dictProps[3] = 2;
            p.m_dictProps[5] = 1;
            m_dictUsers[iUserID] = p;
        }
        return p;
    }

    void Authen(Session s, AuthenReqDef req)
    {
        ServerPlayer p = GetUser(IPAddress.NetworkToHostOrder(req.iUserID));
        if (p.m_sSession != null && p.m_sSession != s) p.m_sSession.Close();
        p.m_sSession = s;
        s.m_sPlayer = p;
        AuthenResDef res = new AuthenResDef();
        res.cResult = (byte)m_iNextAuthResult;
        res.iMinPoint = IPAddress.HostToNetworkOrder(BasePoint);
        res.iMaxPoint = IPAddress.HostToNetworkOrder(m_iTakePoint[3]);
        res.iBasePoint = IPAddress.HostToNetworkOrder(BasePoint);
        res.iServerTime = IPAddress.HostToNetworkOrder((int)TimeUtil.GetTimeStamp());
        res.iCompeteInfo = IPAddress.HostToNetworkOrder(TableMoney);
        res.iCenterServerID = IPAddress.HostToNetworkOrder(1);
        res.iServerID = IPAddress.HostToNetworkOrder(1);
        res.PlayerInfo = p.Info(BasePoint);
        s.Send(232, res);
        if (m_iNextAuthResult != 0)
        {
            m_iNextAuthResult = 0;
            return;
        }

        UserPropInfoResRadiusDef props = new UserPropInfoResRadiusDef();
        props.iNum = p.m_dictProps.Count;
        List<object> parts = new List<object>();
        parts.Add(props);
        foreach (KeyValuePair<int, int> kv in p.m_dictProps)
        {
            PropInfoMDef prop = new PropInfoMDef();
            prop.iPropID = kv.Key;
            prop.iPropNum = kv.Value;
            parts.Add(prop);
        }
        s.Send(158, parts.ToArray());

        ServerOrtherInfoDef info = new ServerOrtherInfoDef();
        info.iServerVer = 1;
        s.Send(127, info);

        SendRoomInfoDef room = new SendRoomInfoDef();
        room.bIsAgainLogin = (sbyte)(InRound(p) ? 1 : 0);
        room.iTakePoint = m_iTakePoint;
        room.iHoldMoney = m_iHoldMoney;
        room.iRoomType = m_iRoomType == 0 ? 5 : 15;
        room.iRoomLimit = RoomLimit;
        room.iTableMoney = TableMoney;
        s.Send(64, room);
        if (InRound(p)) AgainLogin(p);
    }

    void GetPoint(ServerPlayer p, GetPointReqDef req)
    {
        p.m_iChips = Math.Max(0, Math.Min(req.iPointNum, p.m_iMoney));
        p.m_iKeptChips = 0;
        p.m_sSession.Send(69, new GetPointServerDef());
    }

    void SitDown(ServerPlayer p)
    {
        if (p.m_sTable != null) return;
        ServerTable table = m_listTables.Find(delegate(ServerTable t)
        {
            return !t.m_bPlaying && t != p.m_sLastTable && Array.IndexOf(t.m_pSeats, null) >= 0;
        });
        bool bNew = table == null;
        if (bNew)
        {
            table = new ServerTable();
            table.m_iID = m_iNextTableID++;
            m_listTables.Add(table);
        }
        Seat(table, p);
        SitDownResDef res = new SitDownResDef();
        res.cResult = 1;
        res.cTableNumExtra = p.m_cSeat;
        p.m_sSession.Send(233, res);
        if (bNew)
        {
            while (table.Players().Count < MinPlayers()) AddBot(table);
            ScheduleBotEvents(table);
            ScheduleBotChat(table);
        }
        SendPlayerInfo(table);
    }

    void Seat(ServerTable table, ServerPlayer p)
    {
        int iSeat = Array.IndexOf(table.m_pSeats, null);
        table.m_pSeats[iSeat] = p;
        p.m_cSeat = (sbyte)iSeat;
        p.m_sTable = table;
        p.m_bReady = false;
        p.m_bOffline = false;
    }

    ServerPlayer AddBot(ServerTable table)
    {
        ServerPlayer bot = new ServerPlayer();
        bot.m_iUserID = m_iNextBotID++;
        bot.m_strNickName = "电脑" + (bot.m_iUserID % 1000);
        bot.m_bBot = true;
        bot.m_cIcon = (sbyte)m_sRandom.Next(1, 6);
        bot.m_iMoney = StartMoney;
        bot.m_iChips = m_iTakePoint[m_sRandom.Next(0, 3)];
        Seat(table, bot);
        After(m_fBotReady, delegate { if (bot.m_sTable == table) Ready(bot); });
        return bot;
    }

    /// <summary>On a new table: one computer player goes offline and comes back, another leaves.</summary>
    void ScheduleBotEvents(ServerTable table)
    {
        List<ServerPlayer> bots = table.Players().FindAll(delegate(ServerPlayer b) { return b.m_bBot; });
        ServerPlayer offline = bots[bots.Count - 1];
        ServerPlayer leaving = bots[0];
        After(m_fBotOffline, delegate
        {
            if (offline.m_sTable != table) return;
            offline.m_bOffline = true;
            WaitLoginAgianNoticeDef wait = new WaitLoginAgianNoticeDef();
            wait.cTableNumExtra = offline.m_cSeat;
            Broadcast(table, 211, wait);
            After(m_fBotOnline, delegate
            {
                if (offline.m_sTable != table) return;
                offline.m_bOffline = false;
                LoginAgainNoticeDef again = new LoginAgainNoticeDef();
                again.cTableNumExtra = offline.m_cSeat;
                Broadcast(table, 212, again);
            });
        });
        Action leave = null;
        leave = delegate
        {
            if (leaving.m_sTable != table) return;
            if (table.m_bPlaying) After(m_fBotAct, leave);
            else Leave(leaving, 0);
        };
        After(m_fBotLeave, leave);
    }

    void SendPlayerInfo(ServerTable table)
    {
        List<object> parts = new List<object>();
        PlayerInfoNoticeDef notice = new PlayerInfoNoticeDef();
        parts.Add(notice);
        foreach (ServerPlayer p in table.Players()) parts.Add(p.Info(BasePoint));
        notice.cPlayerNum = (byte)(parts.Count - 1);
        Broadcast(table, 208, parts.ToArray());
    }

    void Ready(ServerPlayer p)
    {
        if (p.m_sTable == null || p.m_bReady || p.m_sTable.m_bPlaying) return;
        p.m_bReady = true;
        ReadyNoticeDef notice = new ReadyNoticeDef();
        notice.cTableNumExtra = p.m_cSeat;
        Broadcast(p.m_sTable, 209, notice);
        if (p.m_bNeedReadySync)
        {
            //the client cleared every ready mark at the result
            p.m_bNeedReadySync = false;
            foreach (ServerPlayer o in p.m_sTable.Players())
            {
                if (o == p || !o.m_bReady) continue;
                ReadyNoticeDef other = new ReadyNoticeDef();
                other.cTableNumExtra = o.m_cSeat;
                p.m_sSession.Send(209, other);
            }
        }
        CheckStart(p.m_sTable);
    }

    void Escape(ServerPlayer p, sbyte cType)
    {
        if (p.m_sTable == null || InRound(p)) return;
        if (cType == 10) p.m_iKeptChips = p.m_iChips;
        if (cType == 2 || cType == 10) p.m_iChips = 0;
        Leave(p, cType);
    }

    /// <summary>Takes a player off the table and tells everyone there, the player included.</summary>
    void Leave(ServerPlayer p, sbyte cType)
    {
        ServerTable table = p.m_sTable;
        EscapeNoticeLiteDef notice = new EscapeNoticeLiteDef();
        notice.iUserID = IPAddress.HostToNetworkOrder(p.m_iUserID);
        notice.cType = cType;
        //closing the client: the experience follows as a float
        if (cType == 10) Broadcast(table, 210, notice, BitConverter.GetBytes(0f));
        else Broadcast(table, 210, notice);
        table.m_pSeats[p.m_cSeat] = null;
        p.m_sTable = null;
        p.m_sLastTable = table;
        p.m_cSeat = -1;
        p.m_bReady = false;
        if (!table.Players().Exists(delegate(ServerPlayer o) { return !o.m_bBot; })) m_listTables.Remove(table);
        else
        {
            table.m_iStartToken++;
            CheckStart(table);
            After(m_fBotJoin, delegate { FillTable(table); });
        }
    }

    /// <summary>The client's game socket closed.</summary>
    void PlayerGone(ServerPlayer p)
    {
        p.m_sSession = null;
        if (p.m_sTable == null) return;
        if (InRound(p))
        {
            //dropped mid-round: the seat is kept for the player's return
            p.m_bOffline = true;
            WaitLoginAgianNoticeDef wait = new WaitLoginAgianNoticeDef();
            wait.cTableNumExtra = p.m_cSeat;
            Broadcast(p.m_sTable, 211, wait);
            ClientDone(p);
            return;
        }
        p.m_iKeptChips = p.m_iChips;
        p.m_iChips = 0;
        Leave(p, 0);
    }

    static bool InRound(ServerPlayer p)
    {
        return p.m_sTable != null && p.m_sTable.m_sRound != null && p.m_sTable.m_sRound.m_listSeats.Contains(p.m_cSeat);
    }

    void Broadcast(ServerTable table, int iType, params object[] parts)
    {
        foreach (ServerPlayer p in table.Players())
        {
            if (!p.m_bBot && p.m_sSession != null) p.m_sSession.Send(iType, parts);
        }
    }
}
