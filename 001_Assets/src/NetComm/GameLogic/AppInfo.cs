/*
 * Holds session state for the whole process in static fields: the login token, user name and id,
 * client version and version type, game id, and values for the current table and room. Each
 * accessor reads or writes one field directly, with no checks. Strings start empty and numbers
 * start at zero until something sets them. ServerConnector.SendCentAuthenReq reads the user id,
 * token and client version, and LobbyLogicBase reads the game id when it builds its HTTP request
 * and offsets room type ids.
 */
using NetComm;
using NetComm.LobbyLogic;
using Platform;
using UIComm;
using Utilities;

using UnityEngine;

namespace NetComm.GameLogic
{
    public class AppInfo
    {       
        protected static string g_strToken = "";

        protected static string g_strUserName = "";

        protected static string g_strClientVer = "";

        /// <summary>
        /// LobbyLogicBase multiplies this by 10000 and adds it to each received room type id, so
        /// SetGameID must run before room info is fetched.
        /// </summary>
        protected static int g_iGameID;

        protected static int g_iUserID;

        /// <summary>
        /// These public fields have no accessors and are read and written directly from outside the
        /// class.
        /// </summary>
        public static int m_iVipType = 0;

        public static int m_iPlayNum = 0;

        public static int m_iMinPoint = 0;

        public static int m_iMaxPoint = 0;

        public static int m_iBasePoint = 0;

        public static int m_iMinTime = 0;

        public static int m_iMaxTime = 0;

        public static int m_iServerTime = 0;

        public static int m_iTableMoney = 0;

        public static bool m_bShowTableMoney = false;

        public static int g_iSitTableNum = 0;

        public static sbyte g_cTableNumExtra = 0;

        public static sbyte g_cVerType = 0;

        /// <summary>
        /// Reached only through GetActCoinNum and SetActCoinNum, unlike the public fields above.
        /// </summary>
        protected static int g_iActCoinNum = 0;

        public static void SetClientVer(string strVer)
        {
            g_strClientVer = strVer;
        }

        public static string GetClientVer()
        {
            return g_strClientVer;
        }

        public static void SetVerType(sbyte cVerType)
        {
            g_cVerType = cVerType;
        }

        public static sbyte GetVerType()
        {
            return g_cVerType;
        }

        public static void SetGameID(int iGameID)
        {
            g_iGameID = iGameID;
        }

        public static int GetGameID()
        {
            return g_iGameID;
        }

        public static int GetUserID()
        {
            return g_iUserID;
        }

        public static void SetUserID(int iUserID)
        {
            g_iUserID = iUserID;
        }

        public static void SetUserName(string strUserName)
        {
            g_strUserName = strUserName;
        }

        public static string GetUserName()
        {
            return g_strUserName;
        }

        public static void SetToken(string strToken)
        {
            g_strToken = strToken;
        }

        public static string GetToken()
        {
            return g_strToken;
        }

        public static int GetActCoinNum()
        {
            return g_iActCoinNum;
        }

        public static void SetActCoinNum(int iActNum)
        {
            g_iActCoinNum = iActNum;
        }
    }
}
