/*
 * Contract for the device and operating-system services the game reaches through one interface.
 * These cover identifiers such as platform ID, MAC address, IMSI and phone number; SMS, payment
 * and store charging; web views, the browser and window handling; OS and network details; and SD
 * card access, sharing and window-procedure hooks.
 */
namespace Platform
{
    public interface IPlatformAPI
    {
        int    GetPlatformId();
        string GetMacAddress();
        string GetIMSI();
        string GetCheckVersionOsTypeName();
        
        bool        CanSendSMS();
        /// <summary>
        /// CanSendSMS lets a caller test for SMS support before asking to open the send view here.
        /// </summary>
        bool        OpenSendSMSView(string szContent, string szTarget);

        //ForTest: 0 for release, 1 for validate, 2 for test
        void        UniPay(string strXml, int iForTest);

        void        SetCallBack(string strGO, string strFunc);

        string      GetPhoneNum();
        void        OpenWebView(string strURL, string strTitleName, bool bLandscape);
        void        SetWindowTitle(string strTitle);
        uint        GetHWND();
        /// <summary>
        /// The bSync flag selects between synchronous and asynchronous sending of the window
        /// message.
        /// </summary>
        void        SendMsg(int hWnd, uint iMsg, uint wParam, uint lParam, bool bSync);
        void        HideKeyboard();

        void        AppStoreCharge(int iMoney, string szCardIdentifier);

        string      GetOsVersion();
        string      GetOsTypeName();
        string      GetOsName();
        string      ReadCmdline();

        void        UpdateApkByUrl(string strPath);
        void        OpenBrowser(string szUrl);

        string      GetNetMode();
        string      GetNetWorkOperator();

        bool        IsSDCardExist();
        string      GetSDCardRootPath();
        void        GameShare(string strTitle, string strSharedText, string strDownloadUrl, string strAppId, int iIconIndexPlus);

        /// <summary>
        /// HookWndProc and UnHookWndProc form a pair that installs and removes the window-procedure
        /// hook.
        /// </summary>
        void        HookWndProc();
        void        UnHookWndProc();
    }
}
