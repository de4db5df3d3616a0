/*
 * A single shared facade over a platform-specific IPlatformAPI implementation. Every interface
 * method forwards its arguments and result unchanged to m_sPlatformAPI. That field starts null and
 * is set by ImpPlatformAPI, so any call made before then throws NullReferenceException. sharedInst
 * builds the instance on first use, and the protected constructor both stores itself in the static
 * field and refuses a second instance. LobbyLogicBase reads GetOsTypeName through it.
 */
using System;

using NetComm;

using UnityEngine;
namespace Platform
{
    public class CPlatformAPI : IPlatformAPI
    {
        /// <summary>
        /// Set by the constructor, not by sharedInst; sharedInst only triggers construction.
        /// </summary>
        protected static CPlatformAPI g_sPlatformAPI = null;
        /// <summary>
        /// Target of every forwarded call; it is null until ImpPlatformAPI supplies one.
        /// </summary>
        protected IPlatformAPI m_sPlatformAPI;

        public int GetPlatformId()
        {
            return m_sPlatformAPI.GetPlatformId();
        }

        public string GetMacAddress()
        {
            return m_sPlatformAPI.GetMacAddress();
        }

        public string GetIMSI()
        {
            return m_sPlatformAPI.GetIMSI();
        }

        public string GetCheckVersionOsTypeName()
        {
            return m_sPlatformAPI.GetCheckVersionOsTypeName();
        }

        public bool CanSendSMS()
        {
            return m_sPlatformAPI.CanSendSMS();
        }

        public bool OpenSendSMSView(string szContent, string szTarget)
        {
            return m_sPlatformAPI.OpenSendSMSView(szContent, szTarget);
        }

        public void UniPay(string strXml, int iForTest)
        {
            m_sPlatformAPI.UniPay(strXml, iForTest);
        }

        /**设置支付回调**/
        public void SetCallBack(string strGO, string strFunc)
        {
            // Both strings reach the implementation unchanged.
            m_sPlatformAPI.SetCallBack(strGO, strFunc);
        }

        public string GetPhoneNum()
        {
            return m_sPlatformAPI.GetPhoneNum();
        }

        public void OpenWebView(string strURL, string strTitleName, bool bLandscape)
        {
            m_sPlatformAPI.OpenWebView(strURL, strTitleName, bLandscape);
        }

        public void SetWindowTitle(string strTitle)
        {
            m_sPlatformAPI.SetWindowTitle(strTitle);
        }

        public uint GetHWND()
        {
            return m_sPlatformAPI.GetHWND();
        }

        public void SendMsg(int hWnd, uint iMsg, uint wParam, uint lParam, bool bSync)
        {
            m_sPlatformAPI.SendMsg(hWnd, iMsg, wParam, lParam, bSync);
        }

        public void HideKeyboard()
        {
            m_sPlatformAPI.HideKeyboard();
        }

        public void AppStoreCharge(int iMoney, string szCardIdentifier)
        {
            m_sPlatformAPI.AppStoreCharge(iMoney, szCardIdentifier);
        }

        public string GetOsVersion()
        {
            return m_sPlatformAPI.GetOsVersion();
        }

        public string GetOsTypeName()
        {
            return m_sPlatformAPI.GetOsTypeName();
        }

        public string GetOsName()
        {
            return m_sPlatformAPI.GetOsName();
        }

        public string ReadCmdline()
        {
            return m_sPlatformAPI.ReadCmdline();
        }

        public void UpdateApkByUrl(string strPath)
        {
            m_sPlatformAPI.UpdateApkByUrl(strPath);
        }

        public void OpenBrowser(string szUrl)
        {
            m_sPlatformAPI.OpenBrowser(szUrl);
        }

        public string GetNetMode()
        {
            return m_sPlatformAPI.GetNetMode();
        }

        public string GetNetWorkOperator()
        {
            return m_sPlatformAPI.GetNetWorkOperator();
        }

        public bool IsSDCardExist()
        {
            return m_sPlatformAPI.IsSDCardExist();
        }

        public string GetSDCardRootPath()
        {
            return m_sPlatformAPI.GetSDCardRootPath();
        }

        public void GameShare(string strTitle, string strSharedText, string strDownloadUrl, string strAppId, int iIconIndexPlus)
        {
            m_sPlatformAPI.GameShare(strTitle, strSharedText, strDownloadUrl, strAppId, iIconIndexPlus);
        }

        public void HookWndProc()
        {
            m_sPlatformAPI.HookWndProc();
        }

        public void UnHookWndProc()
        {
            m_sPlatformAPI.UnHookWndProc();
        }

        /// <summary>
        /// Replaces the implementation with no null check; it can be called again to swap
        /// implementations.
        /// </summary>
        public void ImpPlatformAPI(IPlatformAPI platformAPI)
        {
            m_sPlatformAPI = platformAPI;
        }

        public static CPlatformAPI sharedInst()
        {
            if (g_sPlatformAPI == null)
            {
                // The new object is discarded here, since the constructor has already stored it in
                // g_sPlatformAPI.
                new CPlatformAPI();
            }
            return g_sPlatformAPI;
        }

        protected CPlatformAPI()
        {
            m_sPlatformAPI = null;

            // A second construction, such as from a subclass after sharedInst has run, throws
            // instead of replacing the instance.
            if (g_sPlatformAPI == null)
            {
                g_sPlatformAPI = this;
            }
            else
            {
                throw new Exception("CPlatformAPI is singleton");
            }
        }


    }


}
