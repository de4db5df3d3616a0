using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>The Player's scenes in the stepped engine against the servers stand-in, started here on free ports.</summary>
class GameRun : IDisposable
{
    public readonly ServerHost server;
    /// <summary>
    /// The server writes into this writer. Log reads it under a lock on the writer.
    /// </summary>
    readonly StringWriter m_sLog = new StringWriter();
    readonly bool m_bLobbyPar;

    /// <summary>bLobbyPar: the lobby hands its command line over in the coded LobbyPar.dat instead.</summary>
    public GameRun(int iRoomType, Action<ServerHost> setup = null, bool bLobbyPar = false)
    {
        m_bLobbyPar = bLobbyPar;
        server = new ServerHost(0, 0, iRoomType);
        server.m_sLog = m_sLog;
        // Setup runs before Start, so its timings apply from the first message.
        if (setup != null) setup(server);
        server.Start();
        // The player starts only after the server, so the command line carries the port that is
        // really bound.
        StartPlayer();
    }

    /// <summary>A new player process: a fresh engine and a new GameInfo (the game's own singleton).</summary>
    void StartPlayer()
    {
        EngineHost.Reset();
        // Clears the private static field so GetInstance builds a new GameInfo. If that field is
        // renamed, GetField returns null and this line throws.
        typeof(GameInfo).GetField("gameInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Utilities.BootInfoUtils.SetPCBootInfo(new Utilities.PCCmdline());
        // 37522268 is the user id that tags the "[game:37522268]" lines of the log.
        PlatformAPIWrapper.CommandLine = "1 127.0.0.1 " + server.m_iCentrePort + " 0 0 0 37522268 2222 0";
        if (m_bLobbyPar)
        {
            LobbyPar.WriteLobbyPar(LobbyParPath, PlatformAPIWrapper.CommandLine);
            // The command line is cleared after the file is written, so the player can only get it
            // from the file.
            PlatformAPIWrapper.CommandLine = null;
        }
        PlayerHost.RegisterScenes();
        EngineHost.LoadScene("Loading");
    }

    /// <summary>The client drops its game socket mid-round; the Player starts again with the same command line.</summary>
    public void Restart()
    {
        Game.LRGameLogic.sharedInst().CloseServer();
        // Waits for the server to log the close, so the old connection is gone before the new
        // player logs in.
        RunUntil(delegate { return Log.Contains("[game:37522268] closed"); });
        StartPlayer();
    }

    public static string LobbyParPath
    {
        get { return Application.dataPath + "/../LobbyPar.dat"; }
    }

    /// <summary>A round starts soon after everyone is ready and computer players act at once and stay.</summary>
    public static void Fast(ServerHost s)
    {
        s.m_fRoundStart = 0.3f;
        s.m_fBotAct = 0.1f;
        // 600 s is far beyond RunUntil's 20 s limit, so bots never leave or go offline during a
        // test.
        s.m_fBotLeave = 600f;
        s.m_fBotOffline = 600f;
    }

    /// <summary>The table stays as it is: no round starts and computer players stay.</summary>
    public static void Quiet(ServerHost s)
    {
        s.m_fRoundStart = 600f;
        s.m_fBotLeave = 600f;
        s.m_fBotOffline = 600f;
    }

    /// <summary>What the server printed: one line a message taken or sent.</summary>
    public string Log
    {
        get { lock (m_sLog) return m_sLog.ToString(); }
    }

    /// <summary>Steps frames of 0.1 s until the condition holds; fails after twenty seconds of real time.</summary>
    public void RunUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            // The limit is real time, not engine time. The exception carries the whole server log.
            if (watch.Elapsed.TotalSeconds > 20) throw new TimeoutException("server log:\n" + Log);
            EngineHost.Step(0.1f);
            // Yields to other threads between frames.
            Thread.Sleep(5);
        }
    }

    /// <summary>Runs to the chip panel the room info opens.</summary>
    public SelectChips RunToChipPanel()
    {
        RunUntil(delegate { return GameObject.Find("selectChip(Clone)") != null; });
        return GameObject.Find("selectChip(Clone)").GetComponent<SelectChips>();
    }

    /// <summary>Presses and releases a button, as the Player's click does.</summary>
    public static void Click(Component button)
    {
        // Press, release, then click, in that order. A message with no handler is skipped instead
        // of reported.
        button.gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        button.gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        button.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Takes the first chip button's chips, which sits the player.</summary>
    public void Sit()
    {
        Click(RunToChipPanel().buttons[0]);
    }

    public void Dispose()
    {
        // The server stops before the engine is reset.
        server.Stop();
        EngineHost.Reset();
    }
}
