/*
 * Sends Windows messages to the lobby window whose handle comes from the PC boot info; each method
 * does nothing unless running as the Windows player.
 */
using NetComm;
using Platform;
using UnityEngine;
namespace Utilities
{
    public class Win32Msg
    {
        public static void RetrieveHwndToLobby()
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                CPlatformAPI.sharedInst().SendMsg(BootInfoUtils.GetPCBootInfo().iLobbyHWnd,
                    1135u,
                    CPlatformAPI.sharedInst().GetHWND(), 0, true);
            }
        }

        public static void RetrieveExpToLobby(float fExpTime)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // Scaled by 10000 and truncated to an unsigned integer: 1.5 becomes 15000, and any
                // digits past the fourth decimal are dropped.
                uint iTime = (uint)(fExpTime * 10000);
                CPlatformAPI.sharedInst().SendMsg(BootInfoUtils.GetPCBootInfo().iLobbyHWnd, 1530u, iTime, 0, false);
            }
        }

        public static void RetrieveGameInfoToLobby(int iServerID, int iCentServerID)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                CPlatformAPI.sharedInst().SendMsg(BootInfoUtils.GetPCBootInfo().iLobbyHWnd, 1529u, (uint)iServerID, (uint)iCentServerID, false);
            }
        }
    }
}
