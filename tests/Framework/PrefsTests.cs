/*
 * Checks the key-value readers and writers. ResourcesPrefs reads Configs assets by file and key,
 * ConfFileReader reads sectioned files with a default, and FilePrefs writes "key = value" lines
 * and reads them back under another culture. LobbyPar writes an encoded line that decodes to the
 * same text. The second test starts the game from that lobby file and checks that the file is
 * deleted whether the start succeeds or fails.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Utilities;
using Xunit;

public class PrefsTests
{
    [Fact]
    public void ConfigsAndPrefsFilesGiveTheirValuesAndWriteThemBack()
    {
        Assert.Equal(1000, ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_2"));
        Assert.Equal(0.3f, ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time"));
        Assert.Equal("不要走，决战到天亮！", ResourcesPrefs.GetString("Configs/hurry", "hurry_1_4"));
        Assert.Equal(Vector3.zero, ResourcesPrefs.GetVector3("Configs/card_pos", "all_card_pos"));

        ConfFileReader ani = new ConfFileReader();
        ani.Load(((TextAsset)Resources.Load("Configs/player_ani")).bytes);
        Assert.Equal("player_idle_0,player_idle_1", ani.GetString("Player_0", "idle", ""));
        // No idle entry for Player_9, so the given default comes back.
        Assert.Equal("none", ani.GetString("Player_9", "idle", "none"));

        string file = Path.Combine(Path.GetTempPath(), "NiuNiuPrefs" + System.Guid.NewGuid().ToString("N") + ".txt");
        FilePrefs.SetVector3(file, "pos", new Vector3(1, 2.5f, 3));
        FilePrefs.SetInt(file, "count", 7);
        FilePrefs.SetString(file, "url", "http://a/b?v=1");
        FilePrefs.SetString(file, "name", "Li Lei");
        Assert.Equal(new Vector3(1, 2.5f, 3), FilePrefs.GetVector3(file, "pos"));
        Assert.Equal("http://a/b?v=1", FilePrefs.GetString(file, "url"));
        // Lines keep the order keys were first set, and the vector is written as 1,2.5,3 with dots
        // for decimals.
        Assert.Equal(new[] { "pos = 1,2.5,3", "count = 7", "url = http://a/b?v=1", "name = Li Lei" }, File.ReadAllLines(file));
        //the file read back as a new start reads it
        File.Copy(file, file + ".copy");
        Assert.Equal("Li Lei", FilePrefs.GetString(file + ".copy", "name"));
        Assert.Equal(7, FilePrefs.GetInt(file + ".copy", "count"));
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // German culture uses a comma for decimals; the vector must still round-trip.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            FilePrefs.SetVector3(file, "pos", new Vector3(1, 2.5f, 3));
            Assert.Equal(new Vector3(1, 2.5f, 3), FilePrefs.GetVector3(file, "pos"));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
        FilePrefs.DeleteKey(file, "count");
        // A deleted key reads as 0.
        Assert.Equal(0, FilePrefs.GetInt(file, "count"));

        string coded = Path.Combine(Path.GetTempPath(), "NiuNiuLobbyPar" + System.Guid.NewGuid().ToString("N") + ".dat");
        LobbyPar.WriteLobbyPar(coded, "1 127.0.0.1 10314 0 0 0 37522268 2222 0");
        // The stored line differs from the plain text, yet reads back the same through
        // ReadLobbyPar.
        Assert.NotEqual("1 127.0.0.1 10314 0 0 0 37522268 2222 0", File.ReadAllLines(coded)[0]);
        Assert.Equal("1 127.0.0.1 10314 0 0 0 37522268 2222 0", LobbyPar.ReadLobbyPar(coded));
    }

    [Fact]
    public void TheLobbysCodedFileStartsTheGameAndIsDeletedAndABadOneFailsTheStart()
    {
        // The run starts from the lobby file at GameRun.LobbyParPath, and the file is gone once
        // the chip panel is reached.
        using (GameRun run = new GameRun(0, null, true))
        {
            run.RunToChipPanel();
            Assert.False(File.Exists(GameRun.LobbyParPath));
        }

        // A line that cannot be decoded: the Loading scene must show the start-failed prompt and
        // still delete the file.
        File.WriteAllText(GameRun.LobbyParPath, "garbage\n");
        EngineHost.Reset();
        // Boot info and the command line are cleared so nothing but the lobby file can start the
        // game.
        BootInfoUtils.SetPCBootInfo(new PCCmdline());
        PlatformAPIWrapper.CommandLine = null;
        PlayerHost.RegisterScenes();
        EngineHost.LoadScene("Loading");
        EngineHost.Run(0.5f, 0.1f);
        Assert.Equal("游戏启动失败,请从大厅进入!", LobbyController.GetInstance().PromptPanel.msgLabel.text);
        Assert.False(File.Exists(GameRun.LobbyParPath));
    }
}
