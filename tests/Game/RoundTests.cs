/*
 * Plays rounds of room type 0, through button clicks and through direct calls on the chip
 * controller. ResultShown is the end mark the first test polls, and Worth sums the chips under one
 * named object. The tests cover a full round and its continue, the chip stacks, the bet clock
 * folding a player who waits, and a bankruptcy that sends the player back to the chip panel.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CrazyRaiseRoundTests
{
    /// <summary>
    /// The result only counts as shown when its countdown has text and the continue button is
    /// active in the hierarchy.
    /// </summary>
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
                // The result numbers are scanned every frame, and a later non-empty big label
                // overwrites an earlier one.
                foreach (ResultNum num in panel.GetComponentsInChildren<ResultNum>())
                {
                    //the player's own result is in the big labels
                    if (num.bigRedLabel.text != "") selfResult = num.bigRedLabel.text;
                    if (num.bigYellowLabel.text != "") selfResult = num.bigYellowLabel.text;
                }
                return ResultShown();
            });
            Assert.Contains("cDemandType=4", run.Log);
            // net is the first entry of iMoneyResult. The expected label adds "+" only to zero or
            // more, so 300 gives "+300", -200 gives "-200" and 0 gives "+0".
            int net = int.Parse(Regex.Match(run.Log, @"-> 237 GameResultServerDef cResultType=0 iMoneyResult=\[(-?\d+)").Groups[1].Value);
            Assert.Equal((net >= 0 ? "+" : "") + net, selfResult);
            Assert.Equal(20000 + net, GameInfo.GetInstance().m_SelfPlayerNode.iMoney);
            //the bet button's amount shows again once it is raised from nothing
            ButtonSprite bet = panel.betBtn.GetComponent<ButtonSprite>();
            // Going from 0 to 100 must bring the amount label back.
            bet.updateNum(0);
            bet.changeNum(100);
            Assert.True(bet.numLabel.gameObject.activeSelf);

            GameRun.Click(GameController.GetInstance().ResultPanel.continueGameBtn);
            // A second "55" message marks the start of the next round.
            run.RunUntil(delegate { return Regex.Matches(run.Log, "-> 55 ").Count == 2; });
        }
    }

    static int Worth(string name)
    {
        int worth = 0;
        // GameObject.Find returns the first object of that name, and its Chip children are summed
        // by chipValue.
        foreach (Chip chip in GameObject.Find(name).GetComponentsInChildren<Chip>()) worth += chip.chipValue;
        return worth;
    }

    [Fact]
    public void WinChipsMakeUpTheWinAClearedTableStartsAfreshAndPassedChipsComeBack()
    {
        using (GameRun run = new GameRun(0, GameRun.Quiet))
        {
            run.Sit();
            run.RunUntil(delegate { return GameObject.Find("All_Chip") != null; });
            ChipController chips = GameObject.Find("All_Chip").GetComponent<ChipController>();
            //only 100s on the table: a win of 1000 is made of 100s alone
            chips.PutLoseChips(2, 500);
            chips.GetWinChips(3, 1000);
            Assert.Equal(1000, Worth("win_chip_3"));

            //the cleared table's chips are gone and its stacks start again from the bottom
            chips.clearAllBetChips();
            // One step lets the cleared chips go before new ones are put down.
            EngineHost.Step(0.1f);
            chips.PutLoseChips(2, 100);
            chips.GetWinChips(4, 1000);
            Assert.Equal(1000, Worth("win_chip_4"));
            EngineHost.Run(0.6f, 0.1f);
            // After 0.6 s of movement, the bottom chip's height must match the configured first
            // total-bet position to three decimal places.
            Assert.Equal(ResourcesPrefs.GetVector3("Configs/chip_pos", "total_bet_chip_pos_0").y, GameObject.Find("all_bet_money").GetComponentInChildren<Chip>().transform.position.y, 3);

            //chips put forward come back when passed, after the stacks were laid out again
            LRPlayerNode self = GameInfo.GetInstance().m_SelfPlayerNode;
            int money = self.iBuffB1;
            // iMainPoint is set to the player's iBuffB1 before chips are put forward, and after
            // PassBet iBuffB1 must be back at that value.
            self.iMainPoint = money;
            chips.AddCallBetChip();
            chips.AddPlayerChip();
            EngineHost.Step(0.1f);
            chips.PassBet();
            Assert.Equal(money, self.iBuffB1);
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
                // No button is clicked, so only the clock can fold. The regex needs the server to
                // take a "22" request with multiple 0 and point -1, and only later send the type 5
                // demand notice for seat 0.
                return GameInfo.GetInstance().m_SelfPlayerNode.ifAbandon == 1
                    && Regex.IsMatch(run.Log, @"<- 22 PointDemandReqDef iDemandMultiple=0 iDemandPoint=-1 (.*\n)*.*-> 54 PointDemandNoticeDef cTableNumExtra=0 cDemandType=5");
            });
        }
    }

    [Fact]
    public void APlayerLeftWithTooFewChipsIsToldOfTheBankruptcyAndChoosesChipsAgain()
    {
        // The first chip button takes only 150 here, and the player gives up at every bet until
        // the prompt reports the bankruptcy.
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
            // Confirming must reopen the chip panel while the server sends the escape notice with
            // cType=2.
            run.RunUntil(delegate { return GameObject.Find("selectChip(Clone)") != null && run.Log.Contains("-> 210 EscapeNoticeLiteDef iUserID=1552628738 cType=2"); });
        }
    }
}
