/*
 * Checks what server notices do in the Game scene: chat phrases and their voices, a prop update
 * and the quality setting across a restart, kicks, bull messages and quitting. Most tests run
 * Quiet so no round starts, sit the player and wait for seat 0. They then send text commands
 * through ServerHost.Command and poll the effects with RunUntil.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class NoticeTests
{
    [Fact]
    public void APhraseSentComesBackAsTheBubbleAndAnothersIsShownWithItsVoice()
    {
        // Quiet holds the round back, and m_fBotChat is set so that computer players send phrases
        // as well.
        using (GameRun run = new GameRun(0, delegate(ServerHost s) { GameRun.Quiet(s); s.m_fBotChat = 0.3f; }))
        {
            run.Sit();
            GameObject item = null;
            // The phrase item named "004" must exist and the player must sit at 0 before the
            // click. The delegate keeps the found object in item.
            run.RunUntil(delegate { return (item = GameObject.Find("004")) != null && GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra == 0; });
            GameRun.Click(item.transform);
            // The server must both take phrase 4 and send it back for seat 0.
            run.RunUntil(delegate { return run.Log.Contains("-> 248 UrgeCardDef cWordID=4 cTableNumExtra=0"); });
            Assert.Contains("<- 248 UrgeCardDef cWordID=4", run.Log);

            FunctionPanel panel = GameController.GetInstance().FunctionPanel;
            run.RunUntil(delegate { return Array.Exists(panel.GetComponentsInChildren<PlayerHurry>(), h => h.hurryLabel.text == "不要走，决战到天亮！"); });
            Match bot = null;
            // Waits for a computer player's phrase, with an ID from 1 to 13 and from seat 1 or 2,
            // and keeps the match. For cWordID=7 the text comes from key hurry_1_7, and a voice
            // clip must end in _urcard_0_7.
            run.RunUntil(delegate { return (bot = Regex.Match(run.Log, @"-> 248 UrgeCardDef cWordID=([1-9]|1[0-3]) cTableNumExtra=[12]")).Success; });
            string text = ResourcesPrefs.GetString("Configs/hurry", "hurry_1_" + bot.Groups[1].Value);
            run.RunUntil(delegate { return Array.Exists(panel.GetComponentsInChildren<PlayerHurry>(), h => h.hurryLabel.text == text); });
            AudioSource[] voices = SoundFactory.GetInstance().GetComponents<AudioSource>();
            Assert.Contains(voices, a => a.clip != null && a.clip.name.EndsWith("_urcard_0_" + bot.Groups[1].Value));
        }
    }

    [Fact]
    public void TheQualityIsKeptAcrossStartsAndAPropUpdateReachesTheBag()
    {
        // persistentDataPath points at a new GUID-named temp directory, so this run does not start
        // from files another run left.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "NiuNiuTests" + System.Guid.NewGuid().ToString("N"));
        using (GameRun run = new GameRun(0, GameRun.Quiet))
        {
            run.RunToChipPanel();
            LobbyController.GetInstance().Setting();
            GameRun.Click(LobbyController.GetInstance().SettingPanel.lowBtn);
            // The low button must store 6 under 3ddn_Quality.
            Assert.Equal(6, PlayerPrefs.GetInt("3ddn_Quality"));

            run.server.Command("prop 1 77 3");
            run.RunUntil(delegate { return LobbyController.GetInstance().BagPanel.props[2].numLabel.text == "3"; });
            Assert.Equal(3, PropProperty.GetPropNum(77));

            // Restart resets the engine and GameInfo, so the low mark shown afterwards proves the
            // setting outlived the restart.
            run.Restart();
            run.RunToChipPanel();
            LobbyController.GetInstance().Setting();
            Assert.True(LobbyController.GetInstance().SettingPanel.sprQualityLow.gameObject.activeSelf);
            Assert.False(LobbyController.GetInstance().SettingPanel.sprQualityHigh.gameObject.activeSelf);
        }
    }

    [Theory]
    [InlineData(4, "您被管理员踢出!")]
    [InlineData(77, "帐号异常:77")]
    public void AKickShowsItsReasonAndItsClockQuitsAfterAJackpotNotice(int iCode, string strText)
    {
        using (GameRun run = new GameRun(0, GameRun.Quiet))
        {
            run.Sit();
            run.RunUntil(delegate { return GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra == 0; });
            // The jackpot must reach the table first. The kick must then show its code's text, and
            // the prompt must end in a quit. For code 77 the expected text carries the code
            // itself.
            run.server.Command("jackpot 500");
            run.RunUntil(delegate { return GameInfo.GetInstance().m_TableItem.ifGetJackPot; });
            Assert.Equal(500, GameInfo.GetInstance().m_TableItem.iBigPileJackAllNum);

            run.server.Command("kick " + iCode);
            PromptPanel prompt = LobbyController.GetInstance().PromptPanel;
            run.RunUntil(delegate { return prompt.msgLabel.text == strText; });
            run.RunUntil(delegate { return EngineHost.HasQuit; });
        }
    }

    [Fact]
    public void BullNoticesShowOneAfterTheOther()
    {
        using (GameRun run = new GameRun(0, GameRun.Quiet))
        {
            run.Sit();
            run.RunUntil(delegate { return GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra == 0; });
            run.server.Command("bull 第一条");
            run.server.Command("bull 第二条");
            // The second text is only awaited after the first was seen, so the two must show in
            // the order they were sent.
            foreach (string text in new[] { "第一条", "第二条" })
            {
                run.RunUntil(delegate
                {
                    GameObject bull = GameObject.Find("objPrefabBull(Clone)");
                    return bull != null && bull.GetComponent<Bull>().bullContentLabel.text == text;
                });
            }
        }
    }

    [Fact]
    public void QuittingSendsTheEscapeTellsTheLobbyTheMoneyAndQuits()
    {
        using (GameRun run = new GameRun(0, GameRun.Quiet))
        {
            run.Sit();
            run.RunUntil(delegate { return GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra == 0; });
            // Console output goes to a writer to catch what the player tells the lobby. It is
            // restored in finally, even if the wait times out.
            TextWriter console = Console.Out;
            StringWriter lobby = new StringWriter();
            Console.SetOut(lobby);
            try
            {
                Application.Quit();
                run.RunUntil(delegate { return EngineHost.HasQuit; });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("<- 228 EscapeReqDef cType=10", run.Log);
            // The lobby line must carry the player's 20000 as wParam.
            Assert.Contains("msg=0x501 wParam=20000", lobby.ToString());
        }
    }
}
