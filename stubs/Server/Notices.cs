// Stand-in for the game's servers: the chat and hurry phrases the game server relays, and the notices it sends on its
// own, one typed console command each (help lists them).
using System;
using System.Collections.Generic;
using System.Net;
using NetComm.CTcpBaseMsg;

public partial class ServerHost
{
    public const string CommandHelp =
        "kick CODE          kick notice 236 with its reason code (3, 4, 8, 9, 11, 12, 13, 19, 21, 22, 29, other)\n" +
        "bull TEXT          broadcast 238 with the text\n" +
        "jackpot NUM        jackpot 213 of NUM for each player at a table (shown at the next result)\n" +
        "lottery TYPE NUM   lottery coins 193 (type 1/4 set, 3/5 add)\n" +
        "prop TYPE ID NUM   prop update 177 (type 1 add, 2 reduce, 3 delete)\n" +
        "names A B C D E    nicknames 58 for the seats 0 to 4\n" +
        "info VER           server info 127\n" +
        "auth CODE          the result code the next auth gets (17 account locked, 38 bad password, ...)\n" +
        "notice [TEXT]      the notice the version check shows (none: the version decides)\n" +
        "quit               stop the servers";

    //computer players say a phrase now and then
    public float m_fBotChat = 25f;
    static readonly int[] BotWords = { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 51, 52, 53, 54, 55, 56, 57, 58 };

    int m_iNextAuthResult;

    /// <summary>A phrase from a client (248) goes to everyone at its table, the sender included.</summary>
    void UrgeCard(ServerPlayer p, UrgeCardDef req)
    {
        if (p.m_sTable == null) return;
        req.cTableNumExtra = (byte)p.m_cSeat;
        Broadcast(p.m_sTable, 248, req);
    }

    void ScheduleBotChat(ServerTable table)
    {
        After(m_fBotChat, delegate
        {
            if (!m_listTables.Contains(table)) return;
            List<ServerPlayer> bots = table.Players().FindAll(delegate(ServerPlayer b) { return b.m_bBot; });
            if (bots.Count > 0)
            {
                UrgeCardDef phrase = new UrgeCardDef();
                phrase.cWordID = (byte)BotWords[m_sRandom.Next(BotWords.Length)];
                phrase.cTableNumExtra = (byte)bots[m_sRandom.Next(bots.Count)].m_cSeat;
                Broadcast(table, 248, phrase);
            }
            ScheduleBotChat(table);
        });
    }

    /// <summary>Runs one typed command; false when the line is not one.</summary>
    public bool Command(string line)
    {
        string[] args = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0) return true;
        bool ok = false;
        lock (m_lock)
        {
            Run(delegate { ok = DoCommand(args); });
        }
        return ok;
    }

    bool DoCommand(string[] args)
    {
        int n = args.Length;
        switch (args[0])
        {
            case "kick":
                KickOutServerDef kick = new KickOutServerDef();
                kick.cType = byte.Parse(args[1]);
                SendToAll(236, kick);
                return true;
            case "bull":
                BullNoticeDef bull = new BullNoticeDef();
                bull.szBullContent = string.Join(" ", args, 1, n - 1);
                bull.cType = 1;
                SendToAll(238, bull);
                return true;
            case "jackpot":
                foreach (ServerPlayer p in Clients())
                {
                    if (p.m_sTable == null) continue;
                    JackPotNoticeDef jackpot = new JackPotNoticeDef();
                    jackpot.cTableNumExtra = (byte)p.m_cSeat;
                    jackpot.cType = 1;
                    jackpot.iJackPotNum = IPAddress.HostToNetworkOrder(int.Parse(args[1]));
                    jackpot.iUserID = IPAddress.HostToNetworkOrder(p.m_iUserID);
                    p.m_sSession.Send(213, jackpot);
                }
                return true;
            case "lottery":
                ActivityMsgNoticeClientDef lottery = new ActivityMsgNoticeClientDef();
                lottery.iType = int.Parse(args[1]);
                lottery.iGetNum = int.Parse(args[2]);
                SendToAll(193, lottery);
                return true;
            case "prop":
                foreach (ServerPlayer p in Clients()) UpdateProp(p, int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]));
                return true;
            case "names":
                List<object> parts = new List<object>();
                parts.Add(new MsgHeadDef());
                for (int i = 0; i < 5; i++)
                {
                    PlayerNickNameNoticeDef name = new PlayerNickNameNoticeDef();
                    name.szNickName = i + 1 < n ? args[i + 1] : "";
                    parts.Add(name);
                }
                SendToAll(58, parts.ToArray());
                return true;
            case "info":
                ServerOrtherInfoDef info = new ServerOrtherInfoDef();
                info.iServerVer = int.Parse(args[1]);
                SendToAll(127, info);
                return true;
            case "auth":
                m_iNextAuthResult = int.Parse(args[1]);
                return true;
            case "notice":
                m_strNotice = string.Join(" ", args, 1, n - 1);
                return true;
            case "help":
                Print(CommandHelp);
                return true;
        }
        return false;
    }

    void UpdateProp(ServerPlayer p, int iType, int iPropID, int iNum)
    {
        int have;
        p.m_dictProps.TryGetValue(iPropID, out have);
        if (iType == 1) p.m_dictProps[iPropID] = have + iNum;
        else if (iType == 2 && have - iNum > 0) p.m_dictProps[iPropID] = have - iNum;
        else p.m_dictProps.Remove(iPropID);
        ClientUpdateUserPropDef update = new ClientUpdateUserPropDef();
        update.iType = iType;
        update.propInfo = new PropInfoMDef();
        update.propInfo.iPropID = iPropID;
        update.propInfo.iPropNum = iNum;
        p.m_sSession.Send(177, update);
    }

    List<ServerPlayer> Clients()
    {
        List<ServerPlayer> list = new List<ServerPlayer>();
        foreach (ServerPlayer p in m_dictUsers.Values)
        {
            if (p.m_sSession != null) list.Add(p);
        }
        return list;
    }

    void SendToAll(int iType, params object[] parts)
    {
        foreach (ServerPlayer p in Clients()) p.m_sSession.Send(iType, parts);
    }
}
