// Stand-in for the PC platform plug-in and the lobby window it talks to. The command line is the one the host hands
// it (the Player's arguments; a test sets its own); MAC and OS names come from .NET; the window title and the
// messages to the lobby window are printed; SMS and phone answer "cannot"; billing answers unpaid.
using System;
using System.Net.NetworkInformation;
using Platform;
using UnityEngine;

public class PlatformAPIWrapper : IPlatformAPI
{
    /// <summary>The lobby's command line, as the lobby started this client.</summary>
    public static string CommandLine;

    /// <summary>Billing answers unpaid unless a test's own call sets this.</summary>
    public static bool AnswerPaid;

    /// <summary>SMS answers "cannot" unless a test's own call sets this.</summary>
    public static bool AllowSMS;

    string m_strCallBackGO;
    string m_strCallBackFunc;

    public static void FlashWindow()
    {
        Console.WriteLine("[lobby] FlashWindow");
    }

    public int GetPlatformId()
    {
        return 0;
    }

    public string GetMacAddress()
    {
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            string mac = nic.GetPhysicalAddress().ToString();
            if (mac.Length == 12 && mac != "000000000000") return mac;
        }
        return "000000000000";
    }

    public string GetIMSI()
    {
        return "";
    }

    public string GetCheckVersionOsTypeName()
    {
        return "PC";
    }

    public bool CanSendSMS()
    {
        return AllowSMS;
    }

    public bool OpenSendSMSView(string szContent, string szTarget)
    {
        Console.WriteLine("[platform] SMS to " + szTarget + ": " + szContent + (AllowSMS ? "" : " (cannot)"));
        CallBack(AllowSMS ? "0" : "1");
        return AllowSMS;
    }

    public void UniPay(string strXml, int iForTest)
    {
        CallBack(AnswerPaid ? "0" : "1");
    }

    public void SetCallBack(string strGO, string strFunc)
    {
        m_strCallBackGO = strGO;
        m_strCallBackFunc = strFunc;
    }

    void CallBack(string strResult)
    {
        GameObject go = m_strCallBackGO == null ? null : GameObject.Find(m_strCallBackGO);
        if (go != null) go.SendMessage(m_strCallBackFunc, strResult, SendMessageOptions.DontRequireReceiver);
    }

    public string GetPhoneNum()
    {
        return "";
    }

    public void OpenWebView(string strURL, string strTitleName, bool bLandscape)
    {
        Console.WriteLine("[platform] OpenWebView " + strURL);
    }

    public void SetWindowTitle(string strTitle)
    {
        Console.WriteLine("[window] title: " + strTitle);
    }

    public uint GetHWND()
    {
        return (uint)System.Diagnostics.Process.GetCurrentProcess().Id;
    }

    public void SendMsg(int hWnd, uint iMsg, uint wParam, uint lParam, bool bSync)
    {
        Console.WriteLine("[lobby] SendMsg hwnd=" + hWnd + " msg=0x" + iMsg.ToString("x") + " wParam=" + wParam + " lParam=" + lParam + (bSync ? " sync" : " async"));
    }

    public void HideKeyboard()
    {
    }

    public void AppStoreCharge(int iMoney, string szCardIdentifier)
    {
        CallBack(AnswerPaid ? "0|" + iMoney + "|" + szCardIdentifier : "1|" + iMoney + "|");
    }

    public string GetOsVersion()
    {
        return Environment.OSVersion.VersionString;
    }

    public string GetOsTypeName()
    {
        return "PC";
    }

    public string GetOsName()
    {
        return Environment.OSVersion.Platform.ToString();
    }

    public string ReadCmdline()
    {
        return CommandLine;
    }

    public void UpdateApkByUrl(string strPath)
    {
    }

    public void OpenBrowser(string szUrl)
    {
        Console.WriteLine("[platform] OpenBrowser " + szUrl);
    }

    public string GetNetMode()
    {
        return "WIFI";
    }

    public string GetNetWorkOperator()
    {
        return "";
    }

    public bool IsSDCardExist()
    {
        return false;
    }

    public string GetSDCardRootPath()
    {
        return "";
    }

    public void GameShare(string strTitle, string strSharedText, string strDownloadUrl, string strAppId, int iIconIndexPlus)
    {
    }

    public void HookWndProc()
    {
        Console.WriteLine("[window] HookWndProc");
    }

    public void UnHookWndProc()
    {
        Console.WriteLine("[window] UnHookWndProc");
    }
}
