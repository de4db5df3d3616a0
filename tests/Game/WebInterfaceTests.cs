using System;
using System.Collections.Generic;
using System.Reflection;
using Game;
using NetComm.CHttpBaseMsg;
using NetComm.LobbyLogic;
using UnityEngine;
using Utilities;
using Xunit;

public class WebInterfaceTests
{
    /// <summary>What the account service and the Unicom charge tell their listeners, one line a call.</summary>
    class Calls : IosAppHelperListener, IChinaUnicomChargeListener
    {
        /// <summary>
        /// Has compares entries whole, so an expected line must carry the same codes and texts the
        /// callback adds.
        /// </summary>
        public readonly List<string> list = new List<string>();
        void Add(string call) { lock (list) list.Add(call); }
        public bool Has(string call) { lock (list) return list.Contains(call); }

        public void OnRegOk() { Add("RegOk"); }
        public void OnRegFailed(int iFailed, string strFailed) { Add("RegFailed " + iFailed + " " + strFailed); }
        public void OnRandRegOk(string userName, string passwd) { Add("RandRegOk " + userName + " " + passwd); }
        public void OnRandRegFailed(int iFailed, string strFailed) { Add("RandRegFailed " + iFailed); }
        public void OnLoginOk(UserLoginRes loginRes) { Add("LoginOk"); }
        public void OnLoginFailed(int iFailed, string strFailed) { Add("LoginFailed " + iFailed + " " + strFailed); }
        /// <summary>
        /// The callbacks that return bool record the call and answer true.
        /// </summary>
        public bool OnCheckChargeOk() { Add("CheckChargeOk"); return true; }
        public void OnCheckChargeFailed(int iFailed, string strFailed) { Add("CheckChargeFailed " + iFailed); }
        public bool OnAppStoreOk(int iRMB, int iGamePoint, string strReceipt) { Add("AppStoreOk"); return true; }
        public void OnAppStoreFailed(int iFailed, string strFailed) { Add("AppStoreFailed " + iFailed); }
        public void OnChargeOk(int iRMB, int iGamePoint) { Add("ChargeOk"); }
        public void OnChargeFailed(int iFailed, string strFailed) { Add("ChargeFailed " + iFailed); }
        public void OnVersionDisabled(string strFailed) { Add("VersionDisabled " + strFailed); }
        public void OnForceUpdate(string strNotice, string strUpdateURL) { Add("ForceUpdate " + strNotice); }
        public void OnOptionUpdate(string strNotice, string strUpdateURL) { Add("OptionUpdate " + strNotice); }
        public void OnVersionOk() { Add("VersionOk"); }
        public void OnPhoneRegSeqOk(string strSeq) { Add("PhoneRegSeqOk"); }
        public void OnPhoneRegSeqFailed(int iFailed, string strFailed) { Add("PhoneRegSeqFailed " + iFailed); }
        public void OnPhoneRegSmsSendOk() { Add("PhoneRegSmsSendOk"); }
        public void OnPhoneRegSmsSendFailed(int iFailed) { Add("PhoneRegSmsSendFailed " + iFailed); }
        public void OnPhoneRegOk(string strUserName, string strPasswd) { Add("PhoneRegOk"); }
        public void OnPhoneRegFailed(int iFailed, string strFailed) { Add("PhoneRegFailed " + iFailed + " " + strFailed); }
        /// <summary>
        /// The charge error is recorded by its enum name, as in "ChargeFailed
        /// ERROR_CANNOT_SEND_SMS".
        /// </summary>
        public void notifyChargeFailed(ChinaUnicomChargeError errorInfo, string errorString) { Add("ChargeFailed " + errorInfo); }
        public bool notifyOrderStepSucceed(string phoneNum, string phoneContent) { Add("Order " + phoneNum); return true; }
        public void notifyChargeSucceed(GameRefreshUserDataRes msg) { Add("ChargeSucceed " + msg.iMoney); }
    }

    static void Web(ServerHost s)
    {
        // The HTTP port is given 0, as GameRun gives its other ports. Rounds wait 600 s, so the
        // table stays still during the web calls.
        s.m_iHttpPort = 0;
        s.m_fRoundStart = 600f;
    }

    /// <summary>The lobby's account helper in the Game scene, talking to the stand-in's web interface.</summary>
    static IosAppHelper NewHelper(GameRun run, Calls calls)
    {
        // Waits for the chip panel so the Game scene is running before the helper is added to it.
        run.RunToChipPanel();
        IosAppHelper helper = new GameObject("IosAppHelper").AddComponent<IosAppHelper>();
        helper.HttpClient.SetMainHost(run.server.InterfaceUrl);
        helper.Listener = calls;
        return helper;
    }

    [Theory]
    [InlineData(true, "")]
    [InlineData(false, "该游戏暂未开放房间")]
    public void TheRoomListFillsRoomInfoAndStartsAGameLogicRunnerOrShowsItsError(bool bServesTheGame, string strError)
    {
        // One above the app's own game ID makes the server serve another game, which leads to the
        // error.
        int iGameID = NetComm.GameLogic.AppInfo.GetGameID() + (bServesTheGame ? 0 : 1);
        using (GameRun run = new GameRun(0, delegate(ServerHost s) { Web(s); s.m_iGameID = iGameID; }))
        {
            run.RunToChipPanel();
            //the lobby's config points the interface at this server
            ResourcesPrefs.GetString("Configs/url", "interface");
            // The GetString call just above puts the url config into the private list cache that
            // reflection reads here, so its interface entry can be overwritten.
            Dictionary<string, Dictionary<string, string>> configs = (Dictionary<string, Dictionary<string, string>>)typeof(ResourcesPrefs).GetField("list", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            configs["Configs/url"]["interface"] = run.server.InterfaceUrl;
            // The LobbyLogicRunner added here is what is expected to fetch the room list from the
            // overwritten interface.
            new GameObject("LobbyLogicRunner").AddComponent<LobbyLogicRunner>();
            if (strError != "")
            {
                run.RunUntil(delegate { return LobbyController.GetInstance().PromptPanel.msgLabel.text == strError; });
                return;
            }
            run.RunUntil(delegate { return GameObject.Find("GameLogicRunner") != null && GameObject.Find("GameLogicRunner").GetComponent<DontDestroyOnLoad>() != null; });
            Assert.Equal(run.server.m_iCentrePort, RoomInfo.GetServerInfoByID(1).iGameServerPort);
            // Room type IDs are 5 plus ten thousand times the game ID, so game 3 would give 30005.
            Assert.Equal(5 + iGameID * 10000, RoomInfo.GetRoomTypeList()[0].iRoomTypeID);
            Assert.Equal(5, RoomInfo.GetIfFreeRoom());
            // The first and last index differ once the centre has taken a second "225", after the
            // player's own connection.
            run.RunUntil(delegate { return run.Log.IndexOf("[centre] <- 225") != run.Log.LastIndexOf("[centre] <- 225"); });
        }
    }

    [Fact]
    public void AnAccountRegistersLogsInAndIsRefusedAWrongPasswordAndTheVersionCheckAnswers()
    {
        using (GameRun run = new GameRun(0, Web))
        {
            Calls calls = new Calls();
            IosAppHelper helper = NewHelper(run, calls);
            helper.GameId = 0;
            helper.ClientVersion = 1401;

            // Registering the same name twice must fail the second time with code 2.
            helper.RegistAccount("tester", "secret", "");
            run.RunUntil(delegate { return calls.Has("RegOk"); });
            helper.RegistAccount("tester", "other", "");
            run.RunUntil(delegate { return calls.Has("RegFailed 2 该用户名已被注册"); });
            helper.UserName = "tester";
            helper.Login("secret");
            // Login must both reach the listener and leave a 40974 request in the web log.
            run.RunUntil(delegate { return calls.Has("LoginOk") && run.Log.Contains("[web] <- 40974"); });
            helper.Login("wrong");
            run.RunUntil(delegate { return calls.Has("LoginFailed 4 密码错误"); });

            // Version 1401 passes, 1350 gets the optional update and 1200 the forced one. After
            // the notice command, the check reports the notice text as disabled.
            helper.CheckUpdate();
            run.RunUntil(delegate { return calls.Has("VersionOk"); });
            helper.ClientVersion = 1350;
            helper.CheckUpdate();
            run.RunUntil(delegate { return calls.Has("OptionUpdate 有新版本, 是否更新?"); });
            helper.ClientVersion = 1200;
            helper.CheckUpdate();
            run.RunUntil(delegate { return calls.Has("ForceUpdate 您的版本过旧, 请更新到最新版本"); });
            run.server.Command("notice 维护中");
            helper.CheckUpdate();
            run.RunUntil(delegate { return calls.Has("VersionDisabled 维护中"); });
        }
    }

    [Fact]
    public void PhoneRegistrationStopsWithoutSmsAndWithSmsPollsUntilItFails()
    {
        using (GameRun run = new GameRun(0, Web))
        {
            Calls calls = new Calls();
            IosAppHelper helper = NewHelper(run, calls);
            helper.PhoneRegistAccount("13800000000");
            // Without SMS the request stops at code 3, and no 40977 poll reaches the server.
            run.RunUntil(delegate { return calls.Has("PhoneRegSmsSendFailed 3"); });
            Assert.DoesNotContain("[web] <- 40977", run.Log);

            PlatformAPIWrapper.AllowSMS = true;
            try
            {
                helper.PhoneRegistAccount("13800000000");
                run.RunUntil(delegate { return calls.Has("PhoneRegFailed 2 抱歉, 注册失败!"); });
                Assert.True(calls.Has("PhoneRegSmsSendOk"));
                // Splitting by the marker gives one more part than there are occurrences, so this
                // counts eight 40977 polls before the failure.
                Assert.Equal(8, run.Log.Split(new string[] { "[web] <- 40977 " }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                PlatformAPIWrapper.AllowSMS = false;
            }
        }
    }

    [Fact]
    public void TheUnicomChargeFailsWithoutSmsAndWithSmsComesBackUnpaid()
    {
        using (GameRun run = new GameRun(0, Web))
        {
            Calls calls = new Calls();
            IosAppHelper helper = NewHelper(run, calls);
            helper.RegistAccount("payer", "secret", "");
            run.RunUntil(delegate { return calls.Has("RegOk"); });

            // inst returns the shared API, so its URL and listener are set here before use.
            ChinaUnicomChargeApi api = ChinaUnicomChargeApi.inst();
            api.setReleaseUrl(run.server.InterfaceUrl);
            api.setListener(calls);
            try
            {
                // Without SMS the charge must fail, and no 41013 request may reach the server.
                api.charge(38000001, 0, "payer", 10, 20000, 1, 1401);
                run.RunUntil(delegate { return calls.Has("ChargeFailed ERROR_CANNOT_SEND_SMS"); });
                Assert.DoesNotContain("[web] <- 41013", run.Log);

                PlatformAPIWrapper.AllowSMS = true;
                api.charge(38000001, 0, "payer", 10, 20000, 1, 1401);
                // With SMS the order step must hand back ServerHost.ChargeNumber. Refreshing then
                // times out after twelve "21" requests.
                run.RunUntil(delegate { return calls.Has("Order " + ServerHost.ChargeNumber); });
                run.RunUntil(delegate { return calls.Has("ChargeFailed ERROR_REFRESH_TIME_OUT"); });
                Assert.Equal(12, run.Log.Split(new string[] { "[web] <- 21 " }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                PlatformAPIWrapper.AllowSMS = false;
            }
        }
    }
}
