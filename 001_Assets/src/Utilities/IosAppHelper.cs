/*
 * Drives account registration, login, App Store charging, phone-number registration and version
 * checks for a Unity GameObject, over an encrypting CHttpClient created in Awake and pumped every
 * frame in Update. Each public request method fills a CHttpBaseMsg structure and sends it under a
 * numeric message type. HandleMsg switches on that same type to reach the matching handler.
 * Handlers share one pattern: _checkNetIsOk turns transport failures into code -1, _checkResultOk
 * reads the leading result code, and the outcome goes to Listener when one is set. Multi-step
 * flows keep their state in fields between calls, and native platform callbacks return to this
 * GameObject by method name.
 */
using System;
using System.Collections;
using System.Text;
using NetComm;
using CHttpBaseMsg = NetComm.CHttpBaseMsg;
using Platform;
using UnityEngine;
namespace Utilities
{
    public class IosAppHelper : MonoBehaviour, IMsgListener
    {
        public CHttpClient HttpClient { get; set; }
        public IosAppHelperListener Listener { get; set; }
        public string UserName { get; set; }
        public int UserId { get; set; }
        public int ClientVersion { get; set; }
        public int AgentId { get; set; }
        /// <summary>
        /// The setter also pushes the id into the client's cryptor, so it can only be set after
        /// Awake has created HttpClient.
        /// </summary>
        public int GameId
        {
            get
            {
                return m_iGameId;
            }
            set
            {
                m_iGameId = value;
                CHttpDefCryptor httpCryptor = HttpClient.GetCryptor() as CHttpDefCryptor;
                httpCryptor.SetGameID(m_iGameId);
            }
        }

        /// <summary>
        /// Values from AppStoreCharge, kept across the charge-check reply, the store purchase
        /// callback and the final charge reply.
        /// </summary>
        int m_iTmpRMB;
        int m_iTmpGamePoint;
        int m_iTmpMoneyType;
        string m_strIdentifier;
        /// <summary>
        /// Registration sequence built by HttpHandleGetPhoneRegSeq and sent again with every phone
        /// registration attempt.
        /// </summary>
        string m_szPhoneRegSeq = "";
        string m_strPhoneNum;
        /// <summary>
        /// Pending reply from a phone registration attempt that neither succeeded nor hit the retry
        /// limit. CheckSendPhoneRegMsg waits for it to become non-null before each resend.
        /// </summary>
        CHttpBaseMsg.PhoneRegRes m_cTmpMsgRes;
        int m_iGameId;

        /// <summary>
        /// Creates the client before any request method or the GameId setter can use it, registers
        /// this object for its replies and turns encryption on.
        /// </summary>
        void Awake()
        {
            HttpClient = new CHttpClient();
            HttpClient.SetListener(this);

            CHttpDefCryptor httpCryptor = HttpClient.GetCryptor() as CHttpDefCryptor;
            httpCryptor.EnableCrypt(true);
        }

        void Update()
        {
            HttpClient.PumpMsg();
        }

        #region Register
        public void RandRegistAccount(string szUdid,string szSpreadName)
        {
            CHttpBaseMsg.RandRegMsg msg = new CHttpBaseMsg.RandRegMsg();
            msg.iMsgType = 26;
            msg.szMac = CPlatformAPI.sharedInst().GetMacAddress();
            msg.szUdid = szUdid;
            msg.iAgentId = AgentId;
            msg.cSpreadName = szSpreadName;

            HttpClient.Send(26, msg);
        }

        /// <summary>
        /// Failure codes follow the shared pattern: -1 with no text for a transport failure or
        /// empty reply, otherwise the server's non-zero result with its message text. On success,
        /// trailing zero characters are removed from the returned name and password.
        /// </summary>
        void HandleRandRegistRes(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnRandRegFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult != 0)
            {
                if (Listener != null)
                {
                    Listener.OnRandRegFailed(iResult, szMsgText);
                }
                return;
            }

            CHttpBaseMsg.RandRegRes msg = XConvert.ToObject<CHttpBaseMsg.RandRegRes>(bytes);
            msg.szUserName = StringUtils.EraseZeroTail(msg.szUserName);
            msg.szPasswd = StringUtils.EraseZeroTail(msg.szPasswd);

            if (Listener != null)
            {
                Listener.OnRandRegOk(msg.szUserName, msg.szPasswd);
            }
        }

        /// <summary>
        /// Stores the name in UserName so that a later Login uses it. The password goes out as
        /// passed, whereas Login sends its MD5 form.
        /// </summary>
        public void RegistAccount(string szUserName, string szPasswd, string szSpreadName)
        {
            UserName = szUserName;

            CHttpBaseMsg.OrdinaryRegMsg msg = new CHttpBaseMsg.OrdinaryRegMsg();
            msg.iMsgType = 40966;
            msg.szUserName = UserName;
            msg.szPassword = szPasswd;
            msg.szMac = CPlatformAPI.sharedInst().GetMacAddress();
            msg.szOsName = CPlatformAPI.sharedInst().GetCheckVersionOsTypeName().ToLower();
            msg.iVersionNum = ClientVersion;
            msg.iAgentId = AgentId;
            HttpClient.Send(40966, msg);
        }

        void HandleRegistRes(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnRegFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult != 0)
            {
                if (Listener != null)
                {
                    Listener.OnRegFailed(iResult, szMsgText);
                }
                return;
            }

            if (Listener != null)
            {
                Listener.OnRegOk();
            }
        }
        #endregion

        #region Login
        /// <summary>
        /// UserName must already be set, by RegistAccount, by a successful phone registration or by
        /// the caller. The password is sent as StrToMD5 of the text.
        /// </summary>
        public void Login(string szPasswd)
        {
            CHttpBaseMsg.UserLoginMsg msg = new CHttpBaseMsg.UserLoginMsg();
            msg.szUserName = UserName;
            msg.szPassword = StringUtils.StrToMD5(szPasswd);
            msg.szMac = CPlatformAPI.sharedInst().GetMacAddress();
            msg.szOsName = CPlatformAPI.sharedInst().GetCheckVersionOsTypeName().ToLower();
            msg.iSpecialReqFlag = 0;
            msg.iVersionNum = ClientVersion;

            HttpClient.Send(40965, msg);
        }

        void HandleLoginRes(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnLoginFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult != 0)
            {
                if (Listener != null)
                {
                    Listener.OnLoginFailed(iResult, szMsgText);
                }
                return;
            }

            CHttpBaseMsg.UserLoginRes msg = XConvert.ToObject<CHttpBaseMsg.UserLoginRes>(bytes);
            if (Listener != null)
            {
                Listener.OnLoginOk(msg);
            }
            
            // The login log is sent only after a successful login, after the listener callback,
            // and whether or not a listener exists.
            SendLoginLogMsg();
        }

        /// <summary>
        /// UserId is never filled in by this class, so the caller must set it before login for the
        /// log to carry the right id. The resolution is formatted as width "x" height, for example
        /// "1280x720".
        /// </summary>
        void SendLoginLogMsg()
        {
            CHttpBaseMsg.LobbyLoginLogMsg msg = new CHttpBaseMsg.LobbyLoginLogMsg();

            msg.iUserID = UserId;
            msg.szUserName = UserName;
            msg.szMac = CPlatformAPI.sharedInst().GetMacAddress();
            msg.szConnMode = CPlatformAPI.sharedInst().GetNetMode();
            msg.szOsName = CPlatformAPI.sharedInst().GetCheckVersionOsTypeName().ToLower();
            msg.szResolution = Screen.width + "x" + Screen.height;
            msg.szOSVersion = CPlatformAPI.sharedInst().GetOsVersion();
            msg.iVersionNum = ClientVersion;
            msg.iLoginType = 0;
            msg.iAgentID = AgentId;

            HttpClient.Send(40974, msg);
        }
        #endregion

        /// <summary>
        /// Fails when the request carries an error or returned no bytes; bytes holds the reply only
        /// when no error was reported.
        /// </summary>
        private bool _checkNetIsOk(CHttpRequest request, out byte[] bytes)
        {
            bytes = null;
            if (request.GetError() != null)
            {
                return false;
            }

            bytes = request.GetResBytes();
            if (bytes.Length <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The first four bytes are read as an int in the machine's byte order, so replies must be
        /// at least four bytes long. Zero means success and leaves szMsgText null. Any other value
        /// re-reads the whole reply as CHttpErrorRes to obtain the message text.
        /// </summary>
        private int _checkResultOk(byte[] bytes, out string szMsgText)
        {
            szMsgText = null;

            int iResult = BitConverter.ToInt32(bytes, 0);
            if (iResult != 0)
            {
                CHttpErrorRes tmpRes = XConvert.ToObject<CHttpErrorRes>(bytes);
                szMsgText = tmpRes.szMsgText;
            }

            return iResult;
        }

        #region Charge
        /// <summary>
        /// Starts a three-step purchase: a server check, then the App Store purchase, then a charge
        /// report carrying the receipt. The amounts and identifier are kept in fields because the
        /// later steps run from callbacks that do not receive them.
        /// </summary>
        public void AppStoreCharge(int iRMB, int iGamePoint, int iMoneyType, string strIdentifier)
        {
            CHttpBaseMsg.ChargeCheckMsgDef msg = new CHttpBaseMsg.ChargeCheckMsgDef();
            msg.szUserName = UserName;
            msg.iUserID = UserId;
            msg.iAppendAmount = iRMB;

            m_iTmpRMB = iRMB;
            m_iTmpGamePoint = iGamePoint;
            m_iTmpMoneyType = iMoneyType;
            m_strIdentifier = strIdentifier;

            msg.iClientVerNum = 1401;
            HttpClient.Send(40981, msg);
        }

        void HttpHandleCheckChargeMoneyMsg(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnCheckChargeFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult != 0)
            {
                if (Listener != null)
                {
                    Listener.OnCheckChargeFailed(iResult, szMsgText);
                }
                return;
            }

            // The listener can stop the purchase by returning false. The native callback is bound
            // by GameObject name and method name, so OnAppStorePayResult must keep its name.
            if (Listener != null && Listener.OnCheckChargeOk())
            {
                CPlatformAPI.sharedInst().SetCallBack(gameObject.name, "OnAppStorePayResult");
                CPlatformAPI.sharedInst().AppStoreCharge(m_iTmpRMB, m_strIdentifier);
            }
        }

        /// <summary>
        /// Expects a '|'-separated result: field 0 is the code, field 1 the failure message and
        /// field 2 the receipt. For example, "0||R" leads to a charge report carrying receipt R. An
        /// unparsable code becomes 0 through TryParse.
        /// </summary>
        void OnAppStorePayResult(string strResult)
        {
            int iResult;
            string[] parts = strResult.Split('|');
            int.TryParse(parts[0], out iResult);
            if (iResult == 0)
            {
                if (Listener != null && Listener.OnAppStoreOk(m_iTmpRMB, m_iTmpGamePoint, parts[2]))
                {
                    HttpSendChargeMoneyMsg(m_iTmpRMB, m_iTmpMoneyType, parts[2]);
                }
            }
            else
            {
                if (Listener != null)
                {
                    Listener.OnAppStoreFailed(iResult, parts[1]);
                }
            }
        }

        /// <summary>
        /// Sends the serialized message followed directly by the receipt encoded as UTF-8.
        /// iIOSDataLen is set from the receipt's character count.
        /// </summary>
        void HttpSendChargeMoneyMsg(int iRMB, int iMoneyType, string strReceiptData)
        {
            CHttpBaseMsg.ChargeCommonMsgDef msg = new CHttpBaseMsg.ChargeCommonMsgDef();
            msg.iMsgType = 40979;
            msg.iAppendAmount = iRMB;

            Logger.Log("ChargeMoney: " + iRMB);

            msg.iUserID = UserId;
            msg.szUserName = UserName;
            msg.iIOSDataLen = strReceiptData.Length;
            msg.iMoneyType = iMoneyType;
            msg.iAppendType = (int)CHttpBaseMsg.enMoneyChangeReson.E_MCR_IAP;
            msg.iPlatformType = (int)CHttpBaseMsg.ePlatform.ePlatform_IOS;

            byte[] msgBytes = XConvert.ToByte(msg);
            byte[] receiptBytes = Encoding.UTF8.GetBytes(strReceiptData);
            byte[] data = new byte[msgBytes.Length + receiptBytes.Length];
            Array.Copy(msgBytes, 0, data, 0, msgBytes.Length);
            Array.Copy(receiptBytes, 0, data, msgBytes.Length, receiptBytes.Length);
            HttpClient.SendRaw(40979, data);
        }

        void HttpHandleChargeMoneyMsg(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnChargeFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult != 0)
            {
                if (Listener != null)
                {
                    Listener.OnChargeFailed(iResult, szMsgText);
                }
                return;
            }

            // Reports the amounts kept by AppStoreCharge, not values taken from the reply.
            if (Listener != null)
            {
                Listener.OnChargeOk(m_iTmpRMB, m_iTmpGamePoint);
            }
        }
        #endregion

        #region Phone Number Register
        /// <summary>
        /// Only requests a registration sequence; the phone number is kept for the SMS step that
        /// follows a successful reply.
        /// </summary>
        public void PhoneRegistAccount(string strPhoneNum)
        {
            CHttpBaseMsg.GetPhoneRegSeqMsg msg = new CHttpBaseMsg.GetPhoneRegSeqMsg();
            msg.iMsgType = 40976;
            msg.iUserID = 0;
            m_strPhoneNum = strPhoneNum;
            HttpClient.Send(40976, msg);
        }

        void HttpHandleGetPhoneRegSeq(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegSeqFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult != 0)
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegSeqFailed(iResult, szMsgText);
                }
                return;
            }

            CHttpBaseMsg.GetPhoneRegSeqRes msg = XConvert.ToObject<CHttpBaseMsg.GetPhoneRegSeqRes>(bytes);
            msg.szValue = StringUtils.EraseZeroTail(msg.szValue);
            string[] key =
            {
            "0","1","2","3","4","5","6","7","8","9",
            "A","B","C","D","E","F","G","H","I","J","K",
            "L","M","N","O","P","Q","R","S","T","U","V",
            "W","X","Y","Z"
            };
            // Short values are padded to 18 characters with random digits and capital letters, two
            // in front and the rest after. A 10-character value gets 2 + 10 + 6 = 18. Values of 16
            // or more characters are used unchanged.
            if (msg.szValue.Length < 16)
            {
                string strNew = "";
                strNew += key[UnityEngine.Random.Range(0, key.Length)];
                strNew += key[UnityEngine.Random.Range(0, key.Length)];
                strNew += msg.szValue;
                for (int i = 0; i < (18 - msg.szValue.Length - 2); ++i)
                {
                    strNew += key[UnityEngine.Random.Range(0, key.Length)];
                }

                m_szPhoneRegSeq = strNew;
            }
            else
            {
                m_szPhoneRegSeq = msg.szValue;
            }

            // The SMS step starts only when a listener is set. The message text is a fixed prefix
            // plus the sequence, it goes to the number given to PhoneRegistAccount, and the result
            // comes back by name to OnSendRegSMSFinished.
            if (Listener != null)
            {
                Listener.OnPhoneRegSeqOk(m_szPhoneRegSeq);
                CPlatformAPI.sharedInst().SetCallBack(gameObject.name, "OnSendRegSMSFinished");
                CPlatformAPI.sharedInst().OpenSendSMSView("nsjzc" + m_szPhoneRegSeq, m_strPhoneNum);
            }
        }

        /// <summary>
        /// "0" means sent, "1" means cancelled by the user, and anything else is a send failure. On
        /// success any running polling coroutine is stopped before a new one starts, so only one
        /// coroutine sends registration attempts.
        /// </summary>
        void OnSendRegSMSFinished(string strResult)
        {
            if (strResult == "0")
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegSmsSendOk();
                }

                StopCoroutine("CheckSendPhoneRegMsg");
                StartCoroutine("CheckSendPhoneRegMsg");
            }
            else if (strResult == "1")
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegSmsSendFailed((int)CKeyWordsConstant.ePhoneRegCode.eSR_ClientCanceled);
                }
            }
            else
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegSmsSendFailed((int)CKeyWordsConstant.ePhoneRegCode.eSR_SendSMSFaild);
                }
            }
        }

        /// <summary>
        /// Sends one registration attempt, then up to seven more, each only after a pending reply
        /// has arrived and 8 seconds have passed, for at most eight attempts. Only replies stored
        /// in m_cTmpMsgRes move it forward. When the eighth attempt also gets a pending reply, the
        /// listener receives the delayed-SMS failure code with a fixed message.
        /// </summary>
        IEnumerator CheckSendPhoneRegMsg()
        {
            m_cTmpMsgRes = null;
            // The number is read from the platform here, not taken from m_strPhoneNum.
            HttpSendPhoneNumRegMsg(CPlatformAPI.sharedInst().GetPhoneNum());

            for (int i = 0; i < 7; ++i)
            {
                while (m_cTmpMsgRes == null)
                {
                    yield return 0;
                }

                yield return new WaitForSeconds(8f);

                m_cTmpMsgRes = null;
                HttpSendPhoneNumRegMsg(CPlatformAPI.sharedInst().GetPhoneNum());
            }

            while (m_cTmpMsgRes == null)
            {
                yield return 0;
            }

            m_cTmpMsgRes = null;
            if (Listener != null)
            {
                Listener.OnPhoneRegFailed((int)CKeyWordsConstant.ePhoneRegCode.ePR_SMSSendResDelay, "抱歉, 注册失败!");
            }
        }

        void HttpSendPhoneNumRegMsg(string szPhoneNum)
        {

            CHttpBaseMsg.PhoneRegMsg msg = new CHttpBaseMsg.PhoneRegMsg();
            msg.szPhoneNum = szPhoneNum;
            msg.szMac = CPlatformAPI.sharedInst().GetMacAddress();
            msg.szPhoneRegSeq = m_szPhoneRegSeq;

            HttpClient.Send(40977, msg);
        }

        /// <summary>
        /// The retry-limit result is only reported to the listener. Any other result is decoded as
        /// PhoneRegRes: success replaces UserName and reports the credentials, and anything else is
        /// stored for CheckSendPhoneRegMsg.
        /// </summary>
        void HttpHandlePhoneNumRegMsg(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegFailed(-1, null);
                }
                return;
            }

            int iResult;
            string szMsgText;
            iResult = _checkResultOk(bytes, out szMsgText);
            if (iResult == (int)CKeyWordsConstant.ePhoneRegCode.ePR_UserTryRegTooManyTimes)
            {
                if (Listener != null)
                {
                    Listener.OnPhoneRegFailed(iResult, szMsgText);
                    return;
                }
            }
            else
            {
                CHttpBaseMsg.PhoneRegRes msg = XConvert.ToObject<CHttpBaseMsg.PhoneRegRes>(bytes);
                if (iResult == (int)CKeyWordsConstant.ePhoneRegCode.ePR_UserRegOk)
                {
                    UserName = StringUtils.EraseZeroTail(msg.szUserName);
                    msg.szPasswd = StringUtils.EraseZeroTail(msg.szPasswd);
                    if (Listener != null)
                    {
                        Listener.OnPhoneRegOk(UserName, msg.szPasswd);
                    }
                }
                else
                {
                    m_cTmpMsgRes = msg;
                }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// GameId fills both game id fields, so it should be set before this call.
        /// </summary>
        public void CheckUpdate()
        {
            CHttpBaseMsg.EnterGameMsg msg = new CHttpBaseMsg.EnterGameMsg();
            msg.iEnterGameID = GameId;
            msg.iVersionGameID = GameId;
            msg.iCheckVersionNum = ClientVersion;
            msg.szOsName = CPlatformAPI.sharedInst().GetOsName();
            msg.iFlag = 1;
            HttpClient.Send(40963, msg);
        }

        void HttpHandleGetVersion(CHttpRequest request)
        {
            byte[] bytes;
            if (!_checkNetIsOk(request, out bytes))
            {
                if (Listener != null)
                {
                    Listener.OnVersionDisabled(null);
                }
                return;
            }

            // Only the result code at offset 0 decides the outcome. In text mode, 256 bytes from
            // offset 12 are decoded as UTF-8 and trailing zeros are removed.
            int iResult = BitConverter.ToInt32(bytes, 0);
            BitConverter.ToInt32(bytes, 1);
            BitConverter.ToInt32(bytes, 2);

            // Nothing below runs without a listener, including decoding the full reply.
            if (Listener != null)
            {
                if (iResult == (int)CHttpBaseMsg.Result.ResultOK)
                {
                    Listener.OnVersionOk();
                    return;
                }
                else if (iResult == (int)CHttpBaseMsg.Result.ResultAppUnrun)
                {
                    Listener.OnVersionDisabled("游戏暂未开放, 谢谢关注!");
                    return;
                }
                else if (iResult == (int)CHttpBaseMsg.Result.ResultTextMode)
                {
                    string szMsg = System.Text.Encoding.UTF8.GetString(bytes, 12, 256);
                    szMsg = StringUtils.EraseZeroTail(szMsg);

                    Listener.OnVersionDisabled(szMsg);
                    return;
                }

                CHttpBaseMsg.EnterGameRes msg = XConvert.ToObject<CHttpBaseMsg.EnterGameRes>(bytes);
                msg.szMsgText = StringUtils.EraseZeroTail(msg.szMsgText);
                msg.szUpdateURL = StringUtils.EraseZeroTail(msg.szUpdateURL);

                // An optional update becomes a forced one when the server sets the UpdateNetwork
                // flag and the device reports network mode "WIFI".
                if ((msg.iSpecialFlag & (int)CHttpBaseMsg.SpecialFlag.UpdateNetwork) != 0
                    && msg.iResult == (int)CHttpBaseMsg.Result.GotoUpdateOption
                    && CPlatformAPI.sharedInst().GetNetMode() == "WIFI")
                {
                    msg.iResult = (int)CHttpBaseMsg.Result.GotoUpdateForce;
                }

                if (msg.iResult == (int)CHttpBaseMsg.Result.GotoUpdateForce)
                {
                    Listener.OnForceUpdate(msg.szMsgText, msg.szUpdateURL);
                }
                else
                {
                    Listener.OnOptionUpdate(msg.szMsgText, msg.szUpdateURL);
                }
            }
        }
        #endregion

        /// <summary>
        /// Casts the content to CHttpRequest and routes it by the message type used when sending.
        /// Returns false for types this class does not handle and true otherwise.
        /// </summary>
        public bool HandleMsg(int iClientID, int iMsgType, System.Object oMsgContent, int iMsgLen)
        {
            CHttpRequest request = null;
            if (oMsgContent != null)
            {
                request = (CHttpRequest)oMsgContent;
            }

            switch (iMsgType)
            {
                case 26:
                    HandleRandRegistRes(request);
                    break;

                case 40966:
                    HandleRegistRes(request);
                    break;

                case 40965:
                    HandleLoginRes(request);
                    break;

                case 40981:
                    HttpHandleCheckChargeMoneyMsg(request);
                    break;

                case 40979:
                    HttpHandleChargeMoneyMsg(request);
                    break;

                case 40976:
                    HttpHandleGetPhoneRegSeq(request);
                    break;

                case 40977:
                    HttpHandlePhoneNumRegMsg(request);
                    break;

                case 40963:
                    HttpHandleGetVersion(request);
                    break;

                default:
                    return false;
            }

            return true;
        }
    }
}
