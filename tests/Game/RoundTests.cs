using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CrazyRaiseRoundTests
{
    static bool ResultShown()
    {
        ResultPanel result = GameController.GetInstance().ResultPanel;
        return result.countdownLabel.text != "" && result.continueGameBtn.gameObject.activeInHierarchy;
    }

    [Fact]
    public void ARoundPlayedByClicksEndsWithTheMoneyChangeAndContinueStartsTheNext()
    {
        using (GameRun run = new GameRun(0, GameRun.Fast))
        {
            run.Sit();
            FunctionPanel panel = GameController.GetInstance().FunctionPanel;
            string selfResult = null;
            run.RunUntil(delegate
            {
                if (GameInfo.GetInstance().ifPlayerBet)
                {
                    //call, or pass when nobody bet
                    GameRun.Click(panel.callBtn.gameObject.activeInHierarchy ? panel.callBtn : panel.passBtn);
                }
                foreach (ResultNum num in panel.GetComponentsInChildren<ResultNum>())
                {
                    //the player's own result is in the big labels
                    if (num.bigRedLabel.text != "") selfResult = num.bigRedLabel.text;
                    if (num.bigYellowLabel.text != "") selfResult = num.bigYellowLabel.text;
                }
                return ResultShown();
            });
            Assert.Contains("cDemandType=4", run.Log);
            int net = int.Parse(Regex.Match(run.Log, @"-> 237 GameResultServerDef cResultType=0 iMoneyResult=\[(-?\d+)").Groups[1].Value);
            Assert.Equal((net >= 0 ? "+" : "") + net, selfResult);
            Assert.Equal(20000 + net, GameInfo.GetInstance().m_SelfPlayerNode.iMoney);

            GameRun.Click(GameController.GetInstance().ResultPanel.continueGameBtn);
            run.RunUntil(delegate { return Regex.Matches(run.Log, "-> 55 ").Count == 2; });
        }
    }

    [Fact]
    public void ThePlayerWhoWaitsIsFoldedByTheBetClock()
    {
        using (GameRun run = new GameRun(0, GameRun.Fast))
        {
            run.Sit();
            //the bet clock folds: the client marks itself and the server broadcasts the fold
            run.RunUntil(delegate
            {
                return GameInfo.GetInstance().m_SelfPlayerNode.ifAbandon == 1
                    && Regex.IsMatch(run.Log, @"<- 22 PointDemandReqDef iDemandMultiple=0 iDemandPoint=-1 (.*\n)*.*-> 54 PointDemandNoticeDef cTableNumExtra=0 cDemandType=5");
            });
        }
    }

    [Fact]
    public void APlayerLeftWithTooFewChipsIsToldOfTheBankruptcyAndChoosesChipsAgain()
    {
        using (GameRun run = new GameRun(0, delegate(ServerHost s) { GameRun.Fast(s); s.m_iTakePoint = new int[] { 150, 5000, 10000, 20000 }; }))
        {
            run.Sit();
            FunctionPanel panel = GameController.GetInstance().FunctionPanel;
            PromptPanel prompt = LobbyController.GetInstance().PromptPanel;
            run.RunUntil(delegate
            {
                if (GameInfo.GetInstance().ifPlayerBet) GameRun.Click(panel.giveUpBtn);
                return prompt.msgLabel.text.Contains("破产");
            });
            Assert.Matches("cKickType=1", run.Log);
            Assert.Equal("您已破产,请重新带入筹码。", prompt.msgLabel.text);

            GameRun.Click(prompt.determineBtn);
            run.RunUntil(delegate { return GameObject.Find("selectChip(Clone)") != null && run.Log.Contains("-> 210 EscapeNoticeLiteDef iUserID=1552628738 cType=2"); });
        }
    }
}
