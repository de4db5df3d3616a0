// Stand-in for the game's servers: the rounds the game server plays at a table. Hands are dealt from a shuffled
// deck; the niu type of each hand and the money won or lost come from the dealt cards and the bets made.
// Room type 0 (疯狂加注): ante, three betting rounds after the 3rd, 4th and 5th card, show-down, side pots.
using System;
using System.Collections.Generic;
using System.Net;
using NetComm.CTcpBaseMsg;
using Utilities;

/// <summary>One hand at a table, by server seat.</summary>
public class ServerRound
{
    public List<int> m_listSeats = new List<int>();  //seats dealt in, in turn order
    public sbyte[,] m_cCards = new sbyte[5, 5];
    public int m_iBout;                               //cards dealt so far
    public bool[] m_bFolded = new bool[5];
    public bool[] m_bAllIn = new bool[5];
    public int[] m_iTotal = new int[5];               //chips put in this hand
    public int[] m_iRoundBet = new int[5];            //chips put in this betting round
    public int m_iMainPoint;                          //highest bet of this betting round
    public List<int> m_listToAct = new List<int>();
    public int m_iTurn = -1;
    public int m_iToken;                              //a timeout only acts while nothing else happened
    public List<ServerPlayer> m_listWaiting = new List<ServerPlayer>();
    public Action m_fnAfterWait;
    public int m_iWinnerShow;                         //39 of the one player left: 1 show, 2 don't
    public int m_iBanker = -1;                        //看牌抢庄: the banker's seat
    public int[] m_iGrab = { -1, -1, -1, -1, -1 };   //banker multiple each seat chose
    public int[] m_iMultiple = new int[5];            //player multiple each non-banker chose
    public bool[] m_bMiPai = new bool[5];             //the hand is revealed (53)

    public int Live()
    {
        return m_listSeats.FindAll(delegate(int s) { return !m_bFolded[s]; }).Count;
    }

    public sbyte[] Hand(int iSeat)
    {
        sbyte[] hand = new sbyte[5];
        for (int i = 0; i < 5; i++) hand[i] = m_cCards[iSeat, i];
        return hand;
    }
}

public partial class ServerHost
{
    public const int FirstPointLimit = 500;
    public const int MaxWinChips = 50000;
    public const int JiShuAward = 20;

    //seconds: a round starts this long after the table is all ready; computer players act after m_fBotAct;
    //a client that does not answer is taken as folding (or as done) after m_fTimeout
    public float m_fRoundStart = 5f;
    public float m_fBotAct = 1f;
    public float m_fTimeout = 20f;
    public float m_fBotJoin = 8f;

    // ---------- cards ----------

    public static int Point(sbyte card)
    {
        int rank = card & 0x1F;
        return rank >= 10 ? 10 : rank;
    }

    /// <summary>The niu type of five cards (0 没牛, 1..9, 10 牛牛) and the cards laid out: the three making ten first.</summary>
    public static int NiuType(sbyte[] hand, out sbyte[] maxCards)
    {
        maxCards = (sbyte[])hand.Clone();
        Array.Sort(maxCards, delegate(sbyte a, sbyte b) { return (b & 0x1F).CompareTo(a & 0x1F); });
        int best = 0;
        for (int i = 0; i < 5; i++)
            for (int j = i + 1; j < 5; j++)
                for (int k = j + 1; k < 5; k++)
                {
                    if ((Point(hand[i]) + Point(hand[j]) + Point(hand[k])) % 10 != 0) continue;
                    List<sbyte> rest = new List<sbyte>();
                    for (int m = 0; m < 5; m++)
                    {
                        if (m != i && m != j && m != k) rest.Add(hand[m]);
                    }
                    int type = (Point(rest[0]) + Point(rest[1])) % 10;
                    if (type == 0) type = 10;
                    if (type <= best) continue;
                    best = type;
                    maxCards = new sbyte[] { hand[i], hand[j], hand[k], rest[0], rest[1] };
                }
        return best;
    }

    /// <summary>Compares two hands: type, then the highest card by rank and suit.</summary>
    public static int CompareHands(sbyte[] a, sbyte[] b)
    {
        sbyte[] ma, mb;
        int c = NiuType(a, out ma).CompareTo(NiuType(b, out mb));
        return c != 0 ? c : HighCard(a).CompareTo(HighCard(b));
    }

    static int HighCard(sbyte[] hand)
    {
        int best = 0;
        foreach (sbyte card in hand) best = Math.Max(best, (card & 0x1F) * 4 + (3 - (card >> 5)));
        return best;
    }

    List<sbyte> ShuffledDeck()
    {
        List<sbyte> deck = new List<sbyte>();
        for (int suit = 0; suit < 4; suit++)
            for (int rank = 1; rank <= 13; rank++) deck.Add((sbyte)((suit << 5) | rank));
        for (int i = deck.Count - 1; i > 0; i--)
        {
            int j = m_sRandom.Next(i + 1);
            sbyte t = deck[i];
            deck[i] = deck[j];
            deck[j] = t;
        }
        return deck;
    }

    // ---------- start ----------

    int MinPlayers()
    {
        return m_iRoomType == 0 ? 3 : 4;
    }

    /// <summary>When every seated player is ready and there are enough of them, a round starts after m_fRoundStart.</summary>
    void CheckStart(ServerTable table)
    {
        List<ServerPlayer> players = table.Players();
        if (table.m_bPlaying || players.Count < MinPlayers() || players.Exists(delegate(ServerPlayer p) { return !p.m_bReady; })) return;
        int token = ++table.m_iStartToken;
        After(m_fRoundStart, delegate
        {
            if (token != table.m_iStartToken || table.m_bPlaying || !m_listTables.Contains(table)) return;
            List<ServerPlayer> now = table.Players();
            if (now.Count >= MinPlayers() && !now.Exists(delegate(ServerPlayer p) { return !p.m_bReady; })) StartRound(table);
        });
    }

    void StartRound(ServerTable table)
    {
        table.m_bPlaying = true;
        ServerRound r = new ServerRound();
        table.m_sRound = r;
        int first = table.Players()[m_sRandom.Next(table.Players().Count)].m_cSeat;
        for (int i = 0; i < 5; i++)
        {
            int seat = (first - i + 5) % 5;
            if (table.m_pSeats[seat] != null) r.m_listSeats.Add(seat);
        }
        List<sbyte> deck = ShuffledDeck();
        foreach (int seat in r.m_listSeats)
        {
            for (int i = 0; i < 5; i++) r.m_cCards[seat, i] = deck[seat * 5 + i];
        }
        table.m_strGameNum = "LR" + DateTime.Now.ToString("MMddHHmmss") + table.m_iID;
        foreach (ServerPlayer p in table.Players())
        {
            if (p.m_bBot || p.m_sSession == null) continue;
            SendGameuNumServerDef num = new SendGameuNumServerDef();
            num.cGameNum = table.m_strGameNum;
            num.iBasePoint = BasePoint;
            num.iMinPoint = BasePoint;
            num.iMaxPoint = m_iTakePoint[3];
            num.iMaxWinChips = MaxWinChips;
            num.iFirstPointLimit = FirstPointLimit;
            p.m_sSession.Send(55, num);
        }
        if (m_iRoomType == 0)
        {
            //the ante
            foreach (int seat in r.m_listSeats) PutIn(table, seat, BasePoint);
            Deal(table, 3, delegate { StartBetting(table); });
        }
        else
        {
            StartBankerRound(table);
        }
    }

    void PutIn(ServerTable table, int seat, int chips)
    {
        ServerRound r = table.m_sRound;
        ServerPlayer p = table.m_pSeats[seat];
        chips = Math.Min(chips, p.m_iChips);
        p.m_iChips -= chips;
        r.m_iTotal[seat] += chips;
        r.m_iRoundBet[seat] += chips;
        if (p.m_iChips == 0 && m_iRoomType == 0) r.m_bAllIn[seat] = true;
    }

    /// <summary>Deals up to the given card and waits for every client's deal ok (23).</summary>
    void Deal(ServerTable table, int bout, Action then)
    {
        ServerRound r = table.m_sRound;
        r.m_iBout = bout;
        foreach (ServerPlayer p in table.Players())
        {
            if (p.m_bBot || p.m_sSession == null) continue;
            DealCardsServerDef deal = new DealCardsServerDef();
            deal.cFirstDealPlayer = (sbyte)r.m_listSeats[0];
            deal.cCards = new sbyte[25];
            foreach (int seat in r.m_listSeats)
            {
                for (int i = 0; i < bout; i++) deal.cCards[seat * 5 + i] = r.m_cCards[seat, i];
            }
            deal.cBoutNum = (sbyte)bout;
            deal.cCardType = -1;
            if (bout == 5 && r.m_listSeats.Contains(p.m_cSeat))
            {
                sbyte[] max;
                deal.cCardType = (sbyte)NiuType(r.Hand(p.m_cSeat), out max);
                deal.cMaxCards = max;
            }
            p.m_sSession.Send(71, deal);
        }
        WaitForClients(table, then);
    }

    /// <summary>Waits for the 23 or 39 of every connected client dealt in, m_fTimeout at most.</summary>
    void WaitForClients(ServerTable table, Action then)
    {
        ServerRound r = table.m_sRound;
        r.m_listWaiting = table.Players().FindAll(delegate(ServerPlayer p) { return !p.m_bBot && p.m_sSession != null && r.m_listSeats.Contains(p.m_cSeat); });
        r.m_fnAfterWait = then;
        int token = ++r.m_iToken;
        if (r.m_listWaiting.Count == 0) After(m_fBotAct, delegate { if (token == r.m_iToken) Continue(r); });
        else After(m_fTimeout, delegate { if (token == r.m_iToken) Continue(r); });
    }

    void ClientDone(ServerPlayer p)
    {
        ServerRound r = p.m_sTable == null ? null : p.m_sTable.m_sRound;
        if (r == null || !r.m_listWaiting.Remove(p) || r.m_listWaiting.Count > 0) return;
        r.m_iToken++;
        Continue(r);
    }

    void Continue(ServerRound r)
    {
        Action then = r.m_fnAfterWait;
        r.m_fnAfterWait = null;
        r.m_listWaiting.Clear();
        if (then != null) then();
    }

    // ---------- betting (room type 0) ----------

    void StartBetting(ServerTable table)
    {
        ServerRound r = table.m_sRound;
        r.m_iMainPoint = 0;
        r.m_iRoundBet = new int[5];
        r.m_listToAct = r.m_listSeats.FindAll(delegate(int s) { return !r.m_bFolded[s] && !r.m_bAllIn[s]; });
        if (r.m_listToAct.Count < 2) r.m_listToAct.Clear();
        NextTurn(table);
    }

    void NextTurn(ServerTable table)
    {
        ServerRound r = table.m_sRound;
        r.m_listToAct.RemoveAll(delegate(int s) { return r.m_bFolded[s] || r.m_bAllIn[s]; });
        if (r.Live() == 1 || r.m_listToAct.Count == 0)
        {
            r.m_iTurn = -1;
            NextStage(table);
            return;
        }
        int seat = r.m_listToAct[0];
        r.m_listToAct.RemoveAt(0);
        r.m_iTurn = seat;
        ServerPlayer p = table.m_pSeats[seat];
        Broadcast(table, 72, Demand(r, p));
        int token = ++r.m_iToken;
        if (p.m_bBot) After(m_fBotAct, delegate { if (token == r.m_iToken) BotBet(table, seat); });
        else After(m_fTimeout, delegate { if (token == r.m_iToken) Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD, 0); });
    }

    /// <summary>It is this player's turn: the round's highest bet, and whether only fold or all-in is left.</summary>
    static PointDemandServerDef Demand(ServerRound r, ServerPlayer p)
    {
        PointDemandServerDef demand = new PointDemandServerDef();
        demand.cTableNumExtra = p.m_cSeat;
        demand.iMainPoint = r.m_iMainPoint;
        demand.cIfGameMoney = (sbyte)(p.m_iChips <= r.m_iMainPoint - r.m_iRoundBet[p.m_cSeat] ? 1 : 0);
        return demand;
    }

    /// <summary>The client's action (22) as ROUNDS.md reads it: the amount, raise flag and all-in flag.</summary>
    void PointDemand(ServerPlayer p, PointDemandReqDef req)
    {
        ServerTable table = p.m_sTable;
        if (m_iRoomType == 1)
        {
            PlayerMultiple(p, req.iDemandMultiple);
            return;
        }
        if (table == null || table.m_sRound == null || table.m_sRound.m_iTurn != p.m_cSeat) return;
        ServerRound r = table.m_sRound;
        int toCall = r.m_iMainPoint - r.m_iRoundBet[p.m_cSeat];
        if (req.iDemandPoint == -1) Act(table, p.m_cSeat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD, 0);
        else if (req.cIfShowHand == 1) Act(table, p.m_cSeat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_ALLIN, p.m_iChips);
        else if (req.cIfAddDemand == 1) Act(table, p.m_cSeat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_BIPIN, r.m_iMainPoint + req.iDemandPoint - r.m_iRoundBet[p.m_cSeat]);
        else if (req.iDemandPoint > 0 && r.m_iMainPoint == 0) Act(table, p.m_cSeat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_CHIPIN, req.iDemandPoint);
        else if (toCall > 0) Act(table, p.m_cSeat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLLOWBET, toCall);
        else Act(table, p.m_cSeat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_GIVEUP, 0);
    }

    /// <summary>A computer player's plain rule: call or pass with a fair hand, fold a poor one facing a bet, bet a strong full hand.</summary>
    void BotBet(ServerTable table, int seat)
    {
        ServerRound r = table.m_sRound;
        ServerPlayer p = table.m_pSeats[seat];
        int toCall = r.m_iMainPoint - r.m_iRoundBet[seat];
        int strength = Strength(r, seat);
        if (toCall <= 0)
        {
            if (r.m_iBout == 5 && strength >= 8 && p.m_iChips > 2 * BasePoint) Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_CHIPIN, 2 * BasePoint);
            else Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_GIVEUP, 0);
        }
        else if (toCall >= p.m_iChips)
        {
            if (strength >= 9) Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_ALLIN, p.m_iChips);
            else Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD, 0);
        }
        else if (strength >= 4 || toCall <= BasePoint) Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLLOWBET, toCall);
        else Act(table, seat, POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD, 0);
    }

    /// <summary>The niu type of a full hand; before that, the points of the cards dealt, mod 10.</summary>
    static int Strength(ServerRound r, int seat)
    {
        sbyte[] max;
        if (r.m_iBout == 5) return NiuType(r.Hand(seat), out max);
        int sum = 0;
        for (int i = 0; i < r.m_iBout; i++) sum += Point(r.m_cCards[seat, i]);
        return sum % 10 == 0 ? 10 : sum % 10;
    }

    void Act(ServerTable table, int seat, POKER_ROOM_OPT_TYPE eType, int chips)
    {
        ServerRound r = table.m_sRound;
        ServerPlayer p = table.m_pSeats[seat];
        r.m_iToken++;
        r.m_iTurn = -1;
        if (eType == POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD) r.m_bFolded[seat] = true;
        else chips = Math.Max(0, chips);
        if (eType != POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD && chips >= p.m_iChips && p.m_iChips > 0) eType = POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_ALLIN;
        if (eType != POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD) PutIn(table, seat, chips);
        if (r.m_iRoundBet[seat] > r.m_iMainPoint)
        {
            //after a raise everyone else acts again
            r.m_iMainPoint = r.m_iRoundBet[seat];
            r.m_listToAct.Clear();
            int i = r.m_listSeats.IndexOf(seat);
            for (int k = 1; k < r.m_listSeats.Count; k++) r.m_listToAct.Add(r.m_listSeats[(i + k) % r.m_listSeats.Count]);
        }
        PointDemandNoticeDef notice = new PointDemandNoticeDef();
        notice.cTableNumExtra = (sbyte)seat;
        notice.cDemandType = (sbyte)eType;
        notice.iDemandPoint = r.m_iMainPoint;
        notice.iChipInPoint = eType == POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD ? 0 : chips;
        notice.iTotalPoint = r.m_iTotal[seat];
        notice.iTableTotalPoint = Pot(r);
        notice.iSpareMoney = p.m_iChips;
        Broadcast(table, 54, notice);
        NextTurn(table);
    }

    static int Pot(ServerRound r)
    {
        int pot = 0;
        foreach (int t in r.m_iTotal) pot += t;
        return pot;
    }

    void NextStage(ServerTable table)
    {
        ServerRound r = table.m_sRound;
        if (r.Live() == 1)
        {
            //one player left: they choose whether to show their hand
            int winner = r.m_listSeats.Find(delegate(int s) { return !r.m_bFolded[s]; });
            SendBaseCards(table, winner, 1);
            ServerPlayer w = table.m_pSeats[winner];
            r.m_iWinnerShow = 2;
            if (w.m_bBot || w.m_sSession == null) After(m_fBotAct, delegate { Settle(table, 0); });
            else
            {
                r.m_listWaiting = new List<ServerPlayer>(new ServerPlayer[] { w });
                r.m_fnAfterWait = delegate { Settle(table, r.m_iWinnerShow == 1 ? (sbyte)1 : (sbyte)0); };
                int token = ++r.m_iToken;
                After(m_fTimeout, delegate { if (token == r.m_iToken) Continue(r); });
            }
        }
        else if (r.m_iBout < 5)
        {
            Deal(table, r.m_iBout + 1, delegate { StartBetting(table); });
        }
        else
        {
            SendBaseCards(table, r.m_listSeats[0], 0);
            WaitForClients(table, delegate { Settle(table, 0); });
        }
    }

    void SendBaseCards(ServerTable table, int first, sbyte cIfShowCards)
    {
        ServerRound r = table.m_sRound;
        BaseCardsServerDef baseCards = new BaseCardsServerDef();
        baseCards.cFirstBasePlayer = (sbyte)first;
        baseCards.cIfShowCards = cIfShowCards;
        baseCards.cCard = new sbyte[25];
        baseCards.cMaxCard = new sbyte[25];
        baseCards.cCardType = new sbyte[] { -1, -1, -1, -1, -1 };
        baseCards.cCardValue = new sbyte[5];
        foreach (int seat in r.m_listSeats)
        {
            sbyte[] max;
            baseCards.cCardType[seat] = (sbyte)NiuType(r.Hand(seat), out max);
            for (int i = 0; i < 5; i++)
            {
                baseCards.cCard[seat * 5 + i] = r.m_cCards[seat, i];
                baseCards.cMaxCard[seat * 5 + i] = max[i];
            }
            baseCards.cCardValue[seat] = (sbyte)(max[0] & 0x1F);
        }
        Broadcast(table, 73, baseCards);
    }

    void BaseCardOK(ServerPlayer p, int iBaseCards)
    {
        if (p.m_sTable != null && p.m_sTable.m_sRound != null && iBaseCards != 0) p.m_sTable.m_sRound.m_iWinnerShow = iBaseCards;
        ClientDone(p);
    }

    // ---------- result ----------

    /// <summary>Pays out the pot: each level of the bets goes to the best hand among those still in who reached it.</summary>
    int[] Winnings(ServerRound r)
    {
        int[] won = new int[5];
        List<int> levels = new List<int>();
        foreach (int s in r.m_listSeats)
        {
            if (!levels.Contains(r.m_iTotal[s])) levels.Add(r.m_iTotal[s]);
        }
        levels.Sort();
        int last = 0;
        foreach (int level in levels)
        {
            int pot = 0;
            List<int> best = new List<int>();
            foreach (int s in r.m_listSeats)
            {
                pot += Math.Max(0, Math.Min(r.m_iTotal[s], level) - last);
                if (r.m_bFolded[s] || r.m_iTotal[s] < level) continue;
                if (best.Count == 0 || CompareHands(r.Hand(s), r.Hand(best[0])) > 0) best = new List<int>(new int[] { s });
                else if (CompareHands(r.Hand(s), r.Hand(best[0])) == 0) best.Add(s);
            }
            if (best.Count == 0) best = r.m_listSeats.FindAll(delegate(int s) { return !r.m_bFolded[s]; });
            foreach (int s in best) won[s] += pot / best.Count;
            last = level;
        }
        return won;
    }

    void Settle(ServerTable table, sbyte cBaseCardsType)
    {
        ServerRound r = table.m_sRound;
        r.m_iToken++;
        int[] money = m_iRoomType == 0 ? Winnings(r) : new int[5];
        int[] amount = m_iRoomType == 0 ? new int[5] : BankerResults(table);
        GameResultServerDef res = new GameResultServerDef();
        res.iMoneyResult = new int[5];
        res.iAmountResult = new int[5];
        res.cCardType = new sbyte[] { -1, -1, -1, -1, -1 };
        res.cCardValue = new sbyte[5];
        res.cMaxCard = new sbyte[25];
        res.iSpareMoney = new int[5];
        res.cBaseCardsType = cBaseCardsType;
        foreach (int seat in r.m_listSeats)
        {
            ServerPlayer p = table.m_pSeats[seat];
            int net = m_iRoomType == 0 ? money[seat] - r.m_iTotal[seat] : amount[seat];
            p.m_iChips += m_iRoomType == 0 ? money[seat] : amount[seat];
            p.m_iMoney += net;
            if (net >= 0) p.m_iWinNum++;
            else p.m_iLostNum++;
            res.iMoneyResult[seat] = net;
            res.iAmountResult[seat] = amount[seat];
            sbyte[] max;
            res.cCardType[seat] = (sbyte)NiuType(r.Hand(seat), out max);
            for (int i = 0; i < 5; i++) res.cMaxCard[seat * 5 + i] = max[i];
            res.cCardValue[seat] = (sbyte)(max[0] & 0x1F);
        }
        foreach (ServerPlayer p in table.Players()) res.iSpareMoney[p.m_cSeat] = p.m_iChips;
        res.iTableMoney = Pot(r);
        foreach (ServerPlayer p in table.Players())
        {
            if (p.m_bBot || p.m_sSession == null) continue;
            //too few chips for the next hand: bankrupt; in 疯狂加注 chips that reach the 技术奖 target win the award
            res.cKickType = 0;
            res.iCentNum = 0;
            if (p.m_iChips < MinChips()) res.cKickType = (sbyte)NetComm.GameLogic.KickPlayerType.KPT_LACK_MONEY;
            else if (m_iRoomType == 0 && p.m_iChips >= MaxWinChips)
            {
                res.cKickType = (sbyte)NetComm.GameLogic.KickPlayerType.KPT_NEW_GUEST;
                res.iCentNum = JiShuAward;
                p.m_iIntegral += JiShuAward;
            }
            p.m_bNeedReadySync = true;
            p.m_sSession.Send(237, res);
        }
        table.m_bPlaying = false;
        table.m_sRound = null;
        foreach (ServerPlayer p in table.Players())
        {
            p.m_bReady = false;
            ServerPlayer player = p;
            if (p.m_bBot && p.m_iChips < MinChips() * 2) After(m_fBotAct, delegate { if (player.m_sTable == table && !table.m_bPlaying) Leave(player, 0); });
            else if (p.m_bBot) After(m_fBotReady + 8f, delegate { if (player.m_sTable == table) Ready(player); });
            else if (p.m_sSession == null) PlayerGone(p);
        }
        if (m_listTables.Contains(table)) After(m_fBotAct + 1f, delegate { FillTable(table); });
    }

    /// <summary>The chips a hand can cost at least: the ante, or in 看牌抢庄 the base point at the lowest multiples.</summary>
    int MinChips()
    {
        return m_iRoomType == 0 ? BasePoint : BasePoint * PlayerMultiples[0];
    }

    /// <summary>A computer player takes a free seat when the table is short of players.</summary>
    void FillTable(ServerTable table)
    {
        if (!m_listTables.Contains(table) || table.m_bPlaying || table.Players().Count >= MinPlayers()) return;
        AddBot(table);
        SendPlayerInfo(table);
        After(m_fBotJoin, delegate { FillTable(table); });
    }
}
