// Stand-in for the game's servers: a round of 看牌抢庄 (room type 1). Four cards, the banker multiple choice, the
// banker, the players' multiples, the fifth card, the mi-pai reveals, and each player settled against the banker.
using System;
using System.Collections.Generic;
using Utilities;

public partial class ServerHost
{
    public const int MaxBankerMultiple = 3;
    public static readonly int[] PlayerMultiples = { 5, 8, 12, 15 };

    void StartBankerRound(ServerTable table)
    {
        ServerRound r = table.m_sRound;
        Deal(table, 4, delegate
        {
            PillageBankerServerDef grab = new PillageBankerServerDef();
            grab.iPillageBankerMultiple = MaxBankerMultiple;
            Broadcast(table, 66, grab);
            WaitForChoices(table, delegate(int s) { return r.m_iGrab[s] < 0; }, delegate(int s) { GrabBanker(table, s, Strength(r, s) >= 7 ? 2 : 0); }, delegate(int s) { GrabBanker(table, s, 0); });
        });
    }

    /// <summary>Computer players choose after m_fBotAct; a client (or a dropped one) that does not choose in m_fTimeout gets the lowest choice.</summary>
    void WaitForChoices(ServerTable table, Predicate<int> open, Action<int> botChoice, Action<int> timeoutChoice)
    {
        ServerRound r = table.m_sRound;
        int token = ++r.m_iToken;
        foreach (int seat in r.m_listSeats)
        {
            int s = seat;
            ServerPlayer p = table.m_pSeats[s];
            bool bot = p.m_bBot;
            After(bot ? m_fBotAct : m_fTimeout, delegate
            {
                if (token != r.m_iToken || table.m_sRound != r || !open(s)) return;
                if (bot) botChoice(s);
                else timeoutChoice(s);
            });
        }
    }

    void BankerMultiple(ServerPlayer p, int iMultiple)
    {
        ServerRound r = p.m_sTable == null ? null : p.m_sTable.m_sRound;
        if (r == null || !r.m_listSeats.Contains(p.m_cSeat) || r.m_iGrab[p.m_cSeat] >= 0 || r.m_iBanker >= 0) return;
        GrabBanker(p.m_sTable, p.m_cSeat, Math.Max(0, Math.Min(iMultiple, MaxBankerMultiple)));
    }

    void GrabBanker(ServerTable table, int seat, int iMultiple)
    {
        ServerRound r = table.m_sRound;
        r.m_iGrab[seat] = iMultiple;
        PillageBankerNoticeDef notice = new PillageBankerNoticeDef();
        notice.cTableNumExtra = (sbyte)seat;
        notice.iPillageBankerMultiple = iMultiple;
        Broadcast(table, 56, notice);
        if (r.m_listSeats.Exists(delegate(int s) { return r.m_iGrab[s] < 0; })) return;

        //the highest multiple is the banker; among equals, by lot
        int best = 0;
        foreach (int s in r.m_listSeats) best = Math.Max(best, r.m_iGrab[s]);
        List<int> grabbed = r.m_listSeats.FindAll(delegate(int s) { return r.m_iGrab[s] == best; });
        r.m_iBanker = grabbed[m_sRandom.Next(grabbed.Count)];
        PillageBankerResultServerDef res = new PillageBankerResultServerDef();
        res.cTableNumExtra = (sbyte)r.m_iBanker;
        res.iPillageBankerMultiple = Math.Max(1, best);
        res.iMinDemandMultiple = PlayerMultiples[0];
        res.iMaxDemandMultiple = PlayerMultiples[PlayerMultiples.Length - 1];
        res.iPillageBankerPlayers = new sbyte[5];
        foreach (int s in grabbed) res.iPillageBankerPlayers[s] = 1;
        Broadcast(table, 65, res);
        r.m_iGrab[r.m_iBanker] = Math.Max(1, best);
        WaitForChoices(table, delegate(int s) { return s != r.m_iBanker && r.m_iMultiple[s] == 0; },
            delegate(int s) { SetMultiple(table, s, PlayerMultiples[Math.Min(3, Strength(r, s) / 3)]); },
            delegate(int s) { SetMultiple(table, s, PlayerMultiples[0]); });
    }

    void PlayerMultiple(ServerPlayer p, int iMultiple)
    {
        ServerRound r = p.m_sTable == null ? null : p.m_sTable.m_sRound;
        if (r == null || r.m_iBanker < 0 || p.m_cSeat == r.m_iBanker || !r.m_listSeats.Contains(p.m_cSeat) || r.m_iMultiple[p.m_cSeat] != 0) return;
        SetMultiple(p.m_sTable, p.m_cSeat, Array.IndexOf(PlayerMultiples, iMultiple) >= 0 ? iMultiple : PlayerMultiples[0]);
    }

    void SetMultiple(ServerTable table, int seat, int iMultiple)
    {
        ServerRound r = table.m_sRound;
        r.m_iMultiple[seat] = iMultiple;
        PointDemandNoticeDef notice = new PointDemandNoticeDef();
        notice.cTableNumExtra = (sbyte)seat;
        notice.iDemandMultiple = iMultiple;
        Broadcast(table, 54, notice);
        if (r.m_listSeats.Exists(delegate(int s) { return s != r.m_iBanker && r.m_iMultiple[s] == 0; })) return;
        Deal(table, 5, delegate
        {
            WaitForChoices(table, delegate(int s) { return !r.m_bMiPai[s]; }, delegate(int s) { MiPai(table, s); }, delegate(int s) { MiPai(table, s); });
        });
    }

    void MiPaiReq(ServerPlayer p)
    {
        ServerRound r = p.m_sTable == null ? null : p.m_sTable.m_sRound;
        if (r == null || r.m_iBout != 5 || !r.m_listSeats.Contains(p.m_cSeat) || r.m_bMiPai[p.m_cSeat]) return;
        MiPai(p.m_sTable, p.m_cSeat);
    }

    /// <summary>The hand is revealed to the table; when every hand is, the round is settled.</summary>
    void MiPai(ServerTable table, int seat)
    {
        ServerRound r = table.m_sRound;
        r.m_bMiPai[seat] = true;
        MiPaiNoticeDef notice = new MiPaiNoticeDef();
        notice.cTableNumExtra = (sbyte)seat;
        notice.cCard = r.Hand(seat);
        sbyte[] max;
        notice.cCardType = (sbyte)NiuType(notice.cCard, out max);
        notice.cMaxCard = max;
        notice.cCardValue = (sbyte)(max[0] & 0x1F);
        Broadcast(table, 53, notice);
        if (!r.m_listSeats.Exists(delegate(int s) { return !r.m_bMiPai[s]; })) Settle(table, 0);
    }

    /// <summary>牛牛 pays 3 times, 牛七 to 牛九 twice, the rest once.</summary>
    static int TypeMultiple(int iType)
    {
        return iType == 10 ? 3 : (iType >= 7 ? 2 : 1);
    }

    /// <summary>Each player against the banker: base × banker multiple × player multiple × the winner's type multiple,
    /// no more than the loser has; the banker pays the winners out of its chips and what the losers paid.</summary>
    int[] BankerResults(ServerTable table)
    {
        ServerRound r = table.m_sRound;
        int[] amount = new int[5];
        sbyte[] bankerHand = r.Hand(r.m_iBanker);
        sbyte[] max;
        int won = 0;
        int paid = 0;
        foreach (int s in r.m_listSeats)
        {
            if (s == r.m_iBanker) continue;
            bool win = CompareHands(r.Hand(s), bankerHand) > 0;
            int type = NiuType(win ? r.Hand(s) : bankerHand, out max);
            int x = BasePoint * r.m_iGrab[r.m_iBanker] * Math.Max(1, r.m_iMultiple[s]) * TypeMultiple(type);
            x = Math.Min(x, win ? table.m_pSeats[r.m_iBanker].m_iChips : table.m_pSeats[s].m_iChips);
            amount[s] = win ? x : -x;
            if (win) won += x;
            else paid += x;
        }
        int available = table.m_pSeats[r.m_iBanker].m_iChips + paid;
        foreach (int s in r.m_listSeats)
        {
            if (s == r.m_iBanker) continue;
            if (amount[s] > 0 && won > available) amount[s] = (int)((long)amount[s] * available / won);
            amount[r.m_iBanker] -= amount[s];
        }
        return amount;
    }
}
