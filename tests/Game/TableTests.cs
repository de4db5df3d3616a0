/*
 * Follows the player from the lobby's command line to a seat, checking the order of the server's
 * log and the chip panel. The first test checks the connection chain and the room info. The second
 * checks taking chips, sitting and readying. The third checks how computer players' seats, ready
 * marks and offline state reach the player panel.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SeatingTests
{
    [Fact]
    public void StartFromTheLobbyReachesTheGameServerAndItsRoomInfo()
    {
        using (GameRun run = new GameRun(0))
        {
            SelectChips chips = run.RunToChipPanel();
            // These messages must appear in this order, and 37522268 is the id passed on GameRun's
            // command line.
            Assert.Matches(new Regex(@"\[centre\] -> 240[^\n]*\n(.*\n)*\[game\] <- 225(.*\n)*\[game:37522268\] -> 232(.*\n)*\[game:37522268\] -> 64"), run.Log);
            Assert.Equal(100, NetComm.GameLogic.AppInfo.m_iBasePoint);
            // The four chip buttons must show the server's take amounts.
            Assert.Equal(new string[] { "2000", "5000", "10000", "20000" }, System.Array.ConvertAll(chips.moneyLabels, l => l.text));
        }
    }

    [Fact]
    public void ChipClickTakesTheChipsThenSitsAndReadiesAndAChipAboveTheMoneyStaysDisabled()
    {
        using (GameRun run = new GameRun(0))
        {
            SelectChips chips = run.RunToChipPanel();
            // A click on a disabled button must send nothing: after a second the server still has
            // no "40" request.
            Assert.False(chips.buttons[3].isEnabled);
            GameRun.Click(chips.buttons[3]);
            EngineHost.Run(1f, 0.1f);
            Assert.DoesNotContain("<- 40 ", run.Log);

            GameRun.Click(chips.buttons[1]);
            run.RunUntil(delegate { return GameInfo.GetInstance().m_SelfPlayerNode.cIfReady == 1; });
            // A single click must run taking chips, sitting and readying as one chain, in this
            // order.
            Assert.Matches(new Regex(@"<- 40 (.*\n)*.*-> 69(.*\n)*.*<- 226 (.*\n)*.*-> 233 SitDownResDef cResult=1 cTableNumExtra=0(.*\n)*.*<- 227 "), run.Log);
            Assert.Equal(5000, GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1);
            Assert.False(chips.gameObject.activeSelf);
        }
    }

    [Fact]
    public void PlayersStandAtTheirSeatsWithReadyMarksGoOfflineAndLeave()
    {
        // The computer players' offline, online and leave times are 2, 1 and 5 s.
        using (GameRun run = new GameRun(0, delegate(ServerHost s) { s.m_fBotOffline = 2f; s.m_fBotOnline = 1f; s.m_fBotLeave = 5f; }))
        {
            GameRun.Click(run.RunToChipPanel().buttons[0]);
            Transform panel = GameController.GetInstance().PlayerPanel.transform;
            run.RunUntil(delegate { return GameInfo.GetInstance().GetPlayerNode(3) != null && GameInfo.GetInstance().GetPlayerNode(3).cIfReady == 1; });
            Assert.Equal(2, panel.GetComponentsInChildren<Player>().Length);
            Assert.Equal(1, GameInfo.GetInstance().GetPlayerNode(2).cIfReady);
            Assert.Equal(1, GameInfo.GetInstance().m_SelfPlayerNode.cIfReady);
            // The player's seat must be 0, checked here as the seat number plus one.
            Assert.Equal(1, GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra + 1);

            run.RunUntil(delegate { return GameInfo.GetInstance().m_TableItem.m_bOffLine[3]; });
            run.RunUntil(delegate { return !GameInfo.GetInstance().m_TableItem.m_bOffLine[3]; });

            run.RunUntil(delegate { return GameInfo.GetInstance().GetPlayerNode(2) == null; });
            // One step lets the panel drop the departed player's figure before the count.
            EngineHost.Step(0.1f);
            Assert.Single(panel.GetComponentsInChildren<Player>());
            Assert.Equal(2, GameInfo.GetInstance().m_TableItem.m_iNowPlayerNum);
        }
    }
}
