/*
 * Loads the Loading scene with a command line of only three fields. It checks that the scene moves
 * to Game, shows the start-failure prompt and creates no GameLogicRunner.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameSceneWithAShortCommandLineShowsTheStartFailure()
    {
        EngineHost.Reset();
        Utilities.BootInfoUtils.SetPCBootInfo(new Utilities.PCCmdline());
        PlatformAPIWrapper.CommandLine = "1 127.0.0.1 10314";
        PlayerHost.RegisterScenes();
        EngineHost.LoadScene("Loading");
        EngineHost.Run(0.5f, 0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        PromptPanel prompt = GameObject.Find("PromptPanel").GetComponent<PromptPanel>();
        Assert.Equal("游戏启动失败,请从大厅进入!", prompt.msgLabel.text);
        Assert.Null(GameObject.Find("GameLogicRunner"));
    }
}
