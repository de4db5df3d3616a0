/*
 * Holds the boot login details in static fields and fills them from a launch string whose format
 * depends on the platform. On desktop, ParseCmdline splits the string on spaces into nine tokens.
 * On Android it decodes a hex string into a login struct, and on iOS it splits "name:password".
 * SetPCBootInfo and SetAndroidBootInfo keep the user ID and token equal in both stored objects and
 * pass them to AppInfo. The iOS values are only stored.
 */
using System;
using NetComm;
using CHttpBaseMsg = NetComm.CHttpBaseMsg;
using NetComm.GameLogic;
using UnityEngine;

namespace Utilities
{
    public class BootInfoUtils
    {
        protected static CHttpBaseMsg.UserLoginDataDef g_sLoginData = new CHttpBaseMsg.UserLoginDataDef();
        protected static PCCmdline g_sPCCmdline = new PCCmdline();
        protected static IosCmdline g_sIosCmdline = new IosCmdline();

        public static PCCmdline GetPCBootInfo()
        {
            return g_sPCCmdline;
        }
        static public void SetPCBootInfo(PCCmdline cmdline)
        {
            g_sPCCmdline = cmdline;
            // Copying the ID and token means GetAndroidBootInfo returns the same identity no
            // matter which platform path booted.
            g_sLoginData.iUserID = g_sPCCmdline.iUserID;
            g_sLoginData.szUserToken = g_sPCCmdline.strUserToken;
            AppInfo.SetUserID(g_sPCCmdline.iUserID);
            AppInfo.SetToken(g_sPCCmdline.strUserToken);
        }
        public static IosCmdline GetIosCmdline()
        {
            return g_sIosCmdline;
        }
        public static CHttpBaseMsg.UserLoginDataDef GetAndroidBootInfo()
        {
            return g_sLoginData;
        }

        public static void SetAndroidBootInfo(CHttpBaseMsg.UserLoginDataDef cmdline)
        {
            g_sLoginData = cmdline;
            // This mirrors SetPCBootInfo, so both stored objects agree on ID and token after
            // either setter runs.
            g_sPCCmdline.iUserID = g_sLoginData.iUserID;
            g_sPCCmdline.strUserToken = g_sLoginData.szUserToken;
            AppInfo.SetUserID(g_sPCCmdline.iUserID);
            AppInfo.SetToken(g_sPCCmdline.strUserToken);
        }

        public static void ParseCmdline(string strCmdline)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer
                || Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.OSXPlayer)
            {
                string[] strParams = strCmdline.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Any token count other than nine returns silently and keeps earlier values. Token
                // 0 is never read. A non-numeric numeric token makes int.Parse throw.
                if (strParams.Length != 9)
                    return;
                g_sPCCmdline.strIP = strParams[1];
                g_sPCCmdline.iPort = int.Parse(strParams[2]);
                g_sPCCmdline.iCentServerID = int.Parse(strParams[3]);
                g_sPCCmdline.iSubServerID = int.Parse(strParams[4]);
                g_sPCCmdline.iNetType = int.Parse(strParams[5]);
                g_sPCCmdline.iUserID = int.Parse(strParams[6]);
                g_sPCCmdline.strUserToken = strParams[7];
                g_sPCCmdline.iLobbyHWnd = int.Parse(strParams[8]);
                // The same object is passed back in, so this call mainly syncs the login data and
                // AppInfo.
                SetPCBootInfo(g_sPCCmdline);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // The four string fields go through EraseZeroTail before SetAndroidBootInfo shares
                // the ID and token.
                g_sLoginData = StringUtils.HexString2Struct<CHttpBaseMsg.UserLoginDataDef>(strCmdline);
                g_sLoginData.szUserToken = StringUtils.EraseZeroTail(g_sLoginData.szUserToken);
                g_sLoginData.szUserName = StringUtils.EraseZeroTail(g_sLoginData.szUserName);
                g_sLoginData.szNickName = StringUtils.EraseZeroTail(g_sLoginData.szNickName);
                g_sLoginData.szPasswd = StringUtils.EraseZeroTail(g_sLoginData.szPasswd);
                SetAndroidBootInfo(g_sLoginData);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // An empty string leaves earlier iOS values in place.
                if (!string.IsNullOrEmpty(strCmdline))
                {
                    // Without a colon, index 1 is out of range and throws. Parts after a second
                    // colon are ignored.
                    string[] strParams = strCmdline.Split(new char[1] { ':' });
                    g_sIosCmdline.szUserName = strParams[0];
                    g_sIosCmdline.szPasswd = strParams[1];
                }
            }
        }
        
    }

    public class IosCmdline
    {
        public string szUserName;
        public string szPasswd;
    }

    public class PCCmdline
    {
        /// <summary>
        /// These fields are filled from space-separated tokens 1 to 8, in order.
        /// </summary>
        public string strIP;
        public int iPort;
        public int iCentServerID;
        public int iSubServerID;
        public int iNetType;
        public int iUserID;							// User ID
        public string strUserToken;					// User Token
        public int iLobbyHWnd;						// Lobby HWnd
    }

}
