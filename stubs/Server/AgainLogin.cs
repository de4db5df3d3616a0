// Stand-in for the game's servers: a client that dropped mid-round and logs in again gets the table as it is
// (again-login 235: players, cards, bets, marks) and the round goes on.
using System;
using System.Collections.Generic;
using System.Net;
using NetComm.CTcpBaseMsg;
using Utilities;

public partial class ServerHost
{
    void AgainLogin(ServerPlayer p)
    {
        ServerTable table = p.m_sTable;
        ServerRound r = table.m_sRound;
        p.m_bOffline = false;
        AgainLoginResDef res = new AgainLoginResDef();
        List<ServerPlayer> players = table.Players();
        res.szNickName = p.m_strNickName;
        res.cTableNum = (sbyte)table.m_iID;
        res.cTableNumExtra = p.m_cSeat;
        res.cPlayerNum = (sbyte)players.Count;
        res.cGameNum = table.m_strGameNum;
        res.iServerTime = IPAddress.HostToNetworkOrder((int)TimeUtil.GetTimeStamp());
        res.iBasePoint = BasePoint;
        res.iMinPoint = BasePoint;
        res.iMaxPoint = m_iTakePoint[3];
        res.iMainPoint = r.m_iMainPoint;
        res.iTotalPoint = Pot(r);
        res.iMaxWinChips = MaxWinChips;
        res.iFirstPointLimit = FirstPointLimit;
        res.cBanker = (sbyte)(r.m_iBanker < 0 ? 100 : r.m_iBanker);
        res.cBoutNum = (sbyte)r.m_iBout;
        //6: the hands are laid open; 11: the banker is being chosen
        res.iGameState = m_iRoomType == 1 && r.m_iBanker < 0 ? 11 : (r.m_listSeats.TrueForAll(delegate(int s) { return r.m_bMiPai[s]; }) ? 6 : 0);
        res.bOffLine = new sbyte[10];
        res.cCards = new sbyte[25];
        res.cMaxCards = new sbyte[25];
        res.cCardType = new sbyte[] { -1, -1, -1, -1, -1 };
        res.cIfAbandon = new sbyte[5];
        res.cIfShowHand = new sbyte[5];
        res.iSpaceMoney = new int[5];
        res.iDemandPoint = new int[5];
        res.iDemandTotal = new int[5];
        res.iPillageBankerMultiple = (int[])r.m_iGrab.Clone();
        res.iDemandMultiple = (int[])r.m_iMultiple.Clone();
        res.iMiPaiStatus = new int[5];
        foreach (ServerPlayer o in players)
        {
            int s = o.m_cSeat;
            res.bOffLine[s] = (sbyte)(o.m_bOffline ? 1 : 0);
            res.iSpaceMoney[s] = o.m_iChips;
            if (!r.m_listSeats.Contains(s)) continue;
            for (int i = 0; i < r.m_iBout; i++) res.cCards[s * 5 + i] = r.m_cCards[s, i];
            res.cIfAbandon[s] = (sbyte)(r.m_bFolded[s] ? 1 : 0);
            res.cIfShowHand[s] = (sbyte)(r.m_bAllIn[s] ? 1 : 0);
            res.iDemandPoint[s] = r.m_iRoundBet[s];
            res.iDemandTotal[s] = r.m_iTotal[s];
            res.iMiPaiStatus[s] = r.m_bMiPai[s] ? 1 : 0;
            if (r.m_iBout == 5 && (s == p.m_cSeat || r.m_bMiPai[s]))
            {
                sbyte[] max;
                res.cCardType[s] = (sbyte)NiuType(r.Hand(s), out max);
                for (int i = 0; i < 5; i++) res.cMaxCards[s * 5 + i] = max[i];
            }
        }
        List<object> parts = new List<object>();
        parts.Add(res);
        foreach (ServerPlayer o in players) parts.Add(o.Info(BasePoint));
        p.m_sSession.Send(235, parts.ToArray());

        LoginAgainNoticeDef again = new LoginAgainNoticeDef();
        again.cTableNumExtra = p.m_cSeat;
        foreach (ServerPlayer o in players)
        {
            if (o != p && !o.m_bBot && o.m_sSession != null) o.m_sSession.Send(212, again);
        }

        //the round goes on where it waits for this player
        if (m_iRoomType == 0 && r.m_iTurn == p.m_cSeat)
        {
            p.m_sSession.Send(72, Demand(r, p));
        }
        else if (m_iRoomType == 1 && r.m_iBanker < 0 && r.m_iGrab[p.m_cSeat] < 0 && r.m_iBout == 4)
        {
            PillageBankerServerDef grab = new PillageBankerServerDef();
            grab.iPillageBankerMultiple = MaxBankerMultiple;
            p.m_sSession.Send(66, grab);
        }
    }
}
