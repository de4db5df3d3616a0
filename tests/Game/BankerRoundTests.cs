using System;
using System.Text.RegularExpressions;
using UnityEngine;
using NetComm.GameLogic;
using Xunit;

public class GrabBankerRoundTests
{
    /// <summary>
    /// Finds the first log line holding message and then field, and returns the number after "=" or
    /// "=[". For an array that is only the first element, so "iMoneyResult=[-300,0" gives -300.
    /// With no match the group is empty and int.Parse throws.
    /// </summary>
    static int ServerValue(string log, string message, string field)
    {
        return int.Parse(Regex.Match(log, message + @"[^\n]* " + field + @"=\[?(-?\d+)").Groups[1].Value);
    }

    [Fact]
    public void ARoundFromTheBankerChoiceToTheResultSettlesAgainstTheBanker()
    {
        using (GameRun run = new GameRun(1, GameRun.Fast))
        {
            run.Sit();
            FunctionPanel panel = GameController.GetInstance().FunctionPanel;
            // Each frame this offers banker multiple 1 until the server has taken a "24" request,
            // and player multiple 8 until it has taken a "22", so each choice goes out once. The
            // loop ends at the "237" result.
            run.RunUntil(delegate
            {
                foreach (GetBanker b in panel.GetComponentsInChildren<GetBanker>())
                {
                    if (b.ibankTimes == 1 && !run.Log.Contains("<- 24 ")) GameRun.Click(b);
                }
                foreach (PlayerTimesBtn b in panel.GetComponentsInChildren<PlayerTimesBtn>())
                {
                    if (b.iPlayerTimes == 8 && !run.Log.Contains("<- 22 ")) GameRun.Click(b);
                }
                return run.Log.Contains("-> 237");
            });
            Assert.Contains("-> 56 PillageBankerNoticeDef cTableNumExtra=0 iPillageBankerMultiple=1", run.Log);
            int banker = ServerValue(run.Log, "-> 65 ", "cTableNumExtra");
            // The demand notice with multiple 8 is only expected when the banker is another seat,
            // since seat 0 is the player's own.
            if (banker != 0) Assert.Contains("-> 54 PointDemandNoticeDef cTableNumExtra=0 cDemandType=0 iDemandMultiple=8", run.Log);
            Assert.Equal(4, Regex.Matches(run.Log, "-> 53 MiPaiNoticeDef").Count);
            // The client's banker must match the server's seat once it is mapped to client seats.
            run.RunUntil(delegate { return GameInfo.GetInstance().m_TableItem.iBanker == TableItemBase.Server2ClientSeat(0, 5, (sbyte)banker); });

            int amount = ServerValue(run.Log, "-> 237 ", "iAmountResult");
            run.RunUntil(delegate { return GameInfo.GetInstance().m_SelfPlayerNode.iMoney == 20000 + amount; });
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void APlayerBackMidRoundFindsTheCardsAndBetsAndTheRoundGoesOn(int iRoomType)
    {
        using (GameRun run = new GameRun(iRoomType, delegate(ServerHost s) { GameRun.Fast(s); s.m_fTimeout = 3f; }))
        {
            run.Sit();
            //room 0: the 4th card is dealt after the player passed; room 1: the players' multiples are out
            run.RunUntil(delegate
            {
                if (GameInfo.GetInstance().ifPlayerBet) GameRun.Click(GameController.GetInstance().FunctionPanel.passBtn);
                return iRoomType == 0 ? run.Log.Contains("cBoutNum=4") : Regex.Matches(run.Log, "-> 54 ").Count == 3;
            });
            // The last deal in the log is the one the player held before dropping, and its card
            // list is kept to compare after the return.
            MatchCollection deals = Regex.Matches(run.Log, @"-> 71 DealCardsServerDef cFirstDealPlayer=\d cCards=\[([-\d,]+)\]");
            string cards = deals[deals.Count - 1].Groups[1].Value;
            run.Restart();
            run.RunUntil(delegate { return GameInfo.GetInstance().m_TableItem != null && GameInfo.GetInstance().m_TableItem.ifAgainLoginGanme; });

            Assert.Contains("-> 64 SendRoomInfoDef bIsAgainLogin=1", run.Log);
            int[] self = GameInfo.GetInstance().m_SelfPlayerNode.iSelfCards;
            // Only the first and fourth cards, indexes 0 and 3, are compared. For a dealt list
            // "12,-1,5,33" the player must hold 12 and 33.
            Assert.Equal(cards.Split(',')[0], self[0].ToString());
            Assert.Equal(cards.Split(',')[3], self[3].ToString());
            // Room 0 had bets on the table, 300 in all with 100 from the player. Room 1 has none
            // yet.
            Assert.Equal(iRoomType == 0 ? 300 : 0, GameInfo.GetInstance().m_TableItem.iTotalBetMoney);
            Assert.Equal(iRoomType == 0 ? 100 : 0, GameInfo.GetInstance().m_SelfPlayerNode.iTotalBetMoney);
            if (iRoomType == 1)
            {
                int banker = ServerValue(run.Log, "-> 65 ", "cTableNumExtra");
                Assert.Equal(TableItemBase.Server2ClientSeat(0, 5, (sbyte)banker), GameInfo.GetInstance().m_TableItem.iBanker);
            }
            run.RunUntil(delegate { return run.Log.Contains("-> 237 "); });
            // The round must still settle after the return, and this time the money is checked
            // against iMoneyResult.
            int net = ServerValue(run.Log, "-> 237 ", "iMoneyResult");
            run.RunUntil(delegate { return GameInfo.GetInstance().m_SelfPlayerNode.iMoney == 20000 + net; });
        }
    }
}
