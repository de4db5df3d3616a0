/*
 * Sends notifications from the game to the lobby window through CPlatformAPI.SendMsg. Each
 * notification has its own message number and up to two uint parameters. The lobby window handle
 * is read from boot info and cached in a static field.
 */
using UnityEngine;
using System.Net;
using Utilities;
using Platform;

public class PokerWin32Notifier
{
    /// <summary>
    /// A value of zero or below means the handle has not been fetched yet.
    /// </summary>
    protected static int g_hWnd = 0;

    public static void setTokenInvalid()
    {
        CPlatformAPI.sharedInst().SendMsg(getHwnd(), 1533u, 0, 0, false);
    }

    public static void setBootOk()
    {
        // 通知大厅，登录器启动完毕
        Debug.Log("setBootOk: " + CPlatformAPI.sharedInst().GetHWND());
        CPlatformAPI.sharedInst().SendMsg(getHwnd(), 1135u, CPlatformAPI.sharedInst().GetHWND(), 0, true);
    }

    public static void setPokerMoneyChanged(int iPokerMoney)
    {
        // 扑克币更新后通知大厅
        CPlatformAPI.sharedInst().SendMsg(getHwnd(), 1287u, (uint)iPokerMoney, 0, true);
    }

    //Wallet or Integral changed
    public static void setMoneyChanged(int iMoney, int iIntegral)
    {
        CPlatformAPI.sharedInst().SendMsg(getHwnd(), 1281u, (uint)iMoney, (uint)iIntegral, true);
    }

    public static void setOtherGame(int iServerID, int iCenterServerID)
    {
        // Both server IDs are converted from network to host byte order before being sent.
        CPlatformAPI.sharedInst().SendMsg(getHwnd(), 1529u, (uint)IPAddress.NetworkToHostOrder(iServerID), (uint)IPAddress.NetworkToHostOrder(iCenterServerID), false);
    }

    protected static int getHwnd()
    {
        // If boot info yields zero or less, the lookup repeats on the next call.
        if (g_hWnd <= 0)
        {
            g_hWnd = BootInfoUtils.GetPCBootInfo().iLobbyHWnd;
        }

        return g_hWnd;
    }
}
