/*
 * Scene singleton that intercepts the first application quit while game logic exists. It cancels
 * the quit, hooks the window procedure, sends an escape request, records the exit and the player's
 * money, and then quits for real 0.4 seconds later through ReadyQuit. The isOnApplicationQuit flag
 * lets that second quit pass through.
 */
using UnityEngine;
using Game;
using NetComm;
using Platform;

/// <summary>
/// 系统管理
/// </summary>
public class SystemController : MonoBehaviour {

    private static SystemController systemController;
    public static SystemController GetInstance() {
        return systemController;
    }

    void Awake() {
        systemController = this;
    }

    void Update() {

    }

    /// <summary>
    /// 退出系统
    /// </summary>
    void OnApplicationQuit() {

        if (isOnApplicationQuit || LRGameLogic.sharedInst() == null)
        {
            return;
        }
        Application.CancelQuit();
        CPlatformAPI.sharedInst().HookWndProc();
        NGUILogger.Log("!!!!!!!!!!!!!!!!!EscapeType.ET_CLOSE_CLIENT");
        LRGameLogic.sharedInst().SendEscapeReq(NetComm.GameLogic.EscapeType.ET_CLOSE_CLIENT);

        
        isOnApplicationQuit = true;

        LRGameRecorderAdapter.GetInstance().ClickExit();
        LRPlayerNode player = GameInfo.GetInstance().m_SelfPlayerNode;
        if (null != player)
        {
            PokerWin32Notifier.setMoneyChanged(player.iMoney, player.iIntegral);
        }
        // Invoke finds ReadyQuit by its name as a string, so renaming that method stops the
        // delayed quit.
        Invoke("ReadyQuit", 0.4f);
    }

    private void ReadyQuit()
    {
        CPlatformAPI.sharedInst().UnHookWndProc();
        Application.Quit();
    }

    public bool isOnApplicationQuit = false;
    void ApplicationCancelQuit() {
    }
}
