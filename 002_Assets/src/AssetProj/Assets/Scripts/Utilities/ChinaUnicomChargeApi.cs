/*
 * Runs an SMS-based top-up. charge sends an encrypted order request, the reply supplies the SMS
 * text and recipient, and once the listener accepts them the phone's SMS view is opened. From then
 * on Update polls the user's balance until it exceeds the balance given before the charge, and
 * reports success or, after the last poll, a timeout to the listener. Replies arrive through
 * HandleMsg, which is registered with the HTTP client in Awake, while Update pumps that client
 * each frame. The single instance lives on its own GameObject created by inst().
 */
using UnityEngine;
using System.Collections;
using System;
using NetComm;
using CHttpBaseMsg = NetComm.CHttpBaseMsg;
using Platform;

namespace Utilities
{
    public class ChinaUnicomChargeApi : MonoBehaviour, IMsgListener
    {
        /// <summary>
        /// Selects which stored URL goes to the HTTP client. setDebugUrl and setReleaseUrl apply
        /// their URL at once only when this mode matches it.
        /// </summary>
        protected bool m_bReleaseMode = true;
        protected string m_szDebugUrl = "http://interface-debug.example/MoblieHttpReq/HandleHttpReq.do?v=";
        protected string m_szReleaseUrl = "http://interface.example/MoblieHttpReq/HandleHttpReq.do?v=";
        /// <summary>
        /// Created in Awake. No host is set on it until setReleaseMode, setDebugUrl or
        /// setReleaseUrl is called.
        /// </summary>
        protected CHttpClient m_pHttpClient;
        protected static ChinaUnicomChargeApi m_pInst;

        protected string m_szUserName;

        /// <summary>
        /// Number of balance polls still to send. It is set to 12 when the SMS view opens, drops by
        /// one per poll and is forced to 0 by a network error; the timeout failure is only reported
        /// when a reply arrives with this at 0.
        /// </summary>
        protected int m_iCheckRefresh = 0;
        /// <summary>
        /// Real time of the last poll. It is reset to 0 when polling starts, so the first poll goes
        /// out on the next Update once the app has run for more than 5 seconds.
        /// </summary>
        protected float m_fLastCheckTime = 0f;
        /// <summary>
        /// Balance before the charge. A refreshed balance strictly greater than this counts as
        /// success.
        /// </summary>
        protected int m_iOldPokerPoint = 0;
        protected int m_iUserId = 0;

        protected IChinaUnicomChargeListener m_chargeListener;
        /// <summary>
        /// Allows only one balance request in flight: cleared when a poll is sent and set again
        /// when its reply arrives.
        /// </summary>
        protected bool m_bCheckReceived = true;

        public void charge(int iUserID, int iGameID, string userName, int chargeAmount, int iOldPokerPoint, int iChargeReason, int iClientVersion)
        {
            // The failure is reported from a coroutine 0.2 s later instead of here, so the
            // listener hears of it after charge has returned.
            if (!CPlatformAPI.sharedInst().CanSendSMS())
            {
                Logger.LogError("Can't not send sms!!!!");
                StartCoroutine(notifyCannotSendSms());
                return;
            }

            //以记仇方式开启加密传输
            CHttpDefCryptor cryptor = (CHttpDefCryptor)m_pHttpClient.GetCryptor();
            cryptor.EnableCrypt(true);
            cryptor.SetGameID(iGameID);
            // Kept for the later balance polls, which send m_iUserId, and for the success
            // comparison.
            m_iUserId = iUserID;
            m_szUserName = userName;
            m_iOldPokerPoint = iOldPokerPoint;
            CHttpBaseMsg.LianTongApiOrder data = new CHttpBaseMsg.LianTongApiOrder();
            data.iPlatForm = CPlatformAPI.sharedInst().GetPlatformId();
            data.infullAmount = chargeAmount;
            data.szUserName = m_szUserName;
            data.szIMSI = CPlatformAPI.sharedInst().GetIMSI();
            data.cMac = CPlatformAPI.sharedInst().GetMacAddress();
            // Joins the game ID and the last two digits of the reason, then a comma and the client
            // version: game 7, reason 1203 and version 15 give "73,15".
            data.cSource = "" + iGameID + ""+ iChargeReason % 100 + "," + iClientVersion;
            // HandleMsg routes the reply of type 41013 to the order handler.
            m_pHttpClient.Send(41013, data);
        }

        /// <summary>
        /// Only opens the phone's SMS composer with the server's text and recipient filled in. It
        /// neither sends nor starts polling itself.
        /// </summary>
        public void StartStep3(string phoneNum, string phoneContent, int iOldPokerPoint)
        {
            CPlatformAPI.sharedInst().OpenSendSMSView(phoneContent, phoneNum);
            m_iOldPokerPoint = iOldPokerPoint;
        }

        //-------------接口实现--------------
        public IChinaUnicomChargeListener getListener()
        {
            return m_chargeListener;
        }

        public void setListener(IChinaUnicomChargeListener listener)
        {
            m_chargeListener = listener;
        }

        public CHttpClient getHttpClient()
        {
            return m_pHttpClient;
        }

        public void setHttpClient(CHttpClient client)
        {
            m_pHttpClient = client;
        }

        public void setReleaseMode(bool bRelease)
        {
            m_bReleaseMode = bRelease;
            if (m_bReleaseMode)
            {
                m_pHttpClient.SetMainHost(getReleaseUrl());
            }
            else
            {
                m_pHttpClient.SetMainHost(getDebugUrl());
            }
        }

        public void setDebugUrl(string url)
        {
            m_szDebugUrl = url;
            if (!m_bReleaseMode)
            {
                m_pHttpClient.SetMainHost(url);
            }
        }

        public string getDebugUrl()
        {
            return m_szDebugUrl;
        }

        public void setReleaseUrl(string url)
        {
            m_szReleaseUrl = url;
            if (m_bReleaseMode)
            {
                m_pHttpClient.SetMainHost(url);
            }
        }
        
        public string getReleaseUrl()
        {
            return m_szReleaseUrl;
        }

        public static ChinaUnicomChargeApi inst()
        {
            // AddComponent runs Awake right away on the new active object, so the returned
            // instance already has its HTTP client.
            if (m_pInst == null)
            {
                GameObject obj = new GameObject("ChinaUnicomChargeApi");
                m_pInst = obj.AddComponent<ChinaUnicomChargeApi>();
            }
            return m_pInst;
        }

        void Awake()
        {
            m_pHttpClient = new CHttpClient();
            m_pHttpClient.SetListener(this);
        }

        // just for receive msg.
        void Update()
        {
            if (m_pHttpClient != null)
            {
                m_pHttpClient.PumpMsg();
            }

            checkRefreshMoney();
        }

        /// <summary>
        /// Replies of type 41013 (order) and 21 (balance refresh) are handled and return true. Any
        /// other type returns false.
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
                case 41013:
                    HandleChinaUnicomVacOrder(request);
                    return true;
                case 21:
                    HandleRefreshUserData(request);
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Ends one poll. A network error stops polling and fails the charge. A higher balance
        /// means success. Otherwise failure is reported only when no polls remain, so earlier
        /// unchanged balances stay silent and the next poll follows.
        /// </summary>
        private void HandleRefreshUserData(CHttpRequest request)
        {
            m_bCheckReceived = true;
            if (request.GetError() != null)
            {
                m_iCheckRefresh = 0;
                notifyFailed(ChinaUnicomChargeError.ERROR_HTTP_NET_FAILED, "网络连接异常, 充值失败!");
            }
            else
            {
                CHttpBaseMsg.GameRefreshUserDataRes res = XConvert.ToObject<CHttpBaseMsg.GameRefreshUserDataRes>(request.GetResBytes());
                if (res.iMoney > m_iOldPokerPoint)
                {
                    notifySucceed(res);
                }
                else
                {
                    //刷新失败
                    if (m_iCheckRefresh == 0)
                    {
                        notifyFailed(ChinaUnicomChargeError.ERROR_REFRESH_TIME_OUT, "订单交易延迟,请重试或联系客服:021-55501234");
                    }
                }
            }
        }

        /// <summary>
        /// The reply starts with a header read from offset 0, which leaves index just past it. On
        /// success it is followed by iMsgLen bytes of SMS text and then iToLen bytes of phone
        /// number; on failure iFailLen bytes of error text follow the header instead.
        /// </summary>
        private void HandleChinaUnicomVacOrder(CHttpRequest request)
        {
            if (request.GetError() != null)
            {
                notifyFailed(ChinaUnicomChargeError.ERROR_HTTP_NET_FAILED, "网络连接异常, 充值失败!");
                return;
            }

            int index = 0;
            CHttpBaseMsg.LianTongApiOrderRes data = XConvert.ToObject<CHttpBaseMsg.LianTongApiOrderRes>(request.GetResBytes(), ref index);
            // Success needs both iRt == 1 and iType == 0. Any other pair is treated as a failure
            // carrying the error text.
            if (data.iRt == 1 && data.iType == 0)
            {
                string szPhoneContent = StringUtils.GetStringUtf8NoBom(request.GetResBytes(), index, data.iMsgLen);
                string szPhoneNum = StringUtils.GetStringUtf8NoBom(request.GetResBytes(), index + data.iMsgLen, data.iToLen);

                //协议成功,则回调出来显示弹出框, 让玩家进行下一步操作
                if (m_chargeListener != null && m_chargeListener.notifyOrderStepSucceed(szPhoneNum, szPhoneContent))
                {
                    //发送短信.
                    StartStep3(szPhoneNum, szPhoneContent, m_iOldPokerPoint);
                    // Starts up to 12 balance polls, at least 5 seconds apart, driven from Update.
                    m_iCheckRefresh = 12;
                    m_fLastCheckTime = 0;
                }
            }
            else
            {
                //协议失败
                string errMsg = StringUtils.GetStringUtf8NoBom(request.GetResBytes(), index, (int)data.iFailLen);
                notifyFailed(ChinaUnicomChargeError.ERROR_STEP2_RETURN_CODE, errMsg);
            }
        }

        private void checkRefreshMoney()
        {
            // Runs every frame, but sends only when polls remain, more than 5 real seconds have
            // passed and the previous reply has arrived. With 12 polls, the first and last are at
            // least 55 seconds apart.
            if (m_iCheckRefresh > 0
                && Time.realtimeSinceStartup - m_fLastCheckTime > 5
                && m_bCheckReceived)
            {
                m_fLastCheckTime = Time.realtimeSinceStartup;
                m_bCheckReceived = false;
                m_iCheckRefresh--;
                CHttpBaseMsg.GameRefreshUserDataMsg data = new CHttpBaseMsg.GameRefreshUserDataMsg();
                data.iUserId = m_iUserId;
                m_pHttpClient.Send(21, data);
            }
        }

        IEnumerator notifyCannotSendSms()
        {
            yield return new WaitForSeconds(0.2f);
            notifyFailed(ChinaUnicomChargeError.ERROR_CANNOT_SEND_SMS, "您的手机不能发送短信, 充值失败!");
        }

        /// <summary>
        /// With no listener set, failures and successes go unreported.
        /// </summary>
        protected void notifyFailed(ChinaUnicomChargeError errType, string errString)
        {
            if (m_chargeListener != null)
            {
                m_chargeListener.notifyChargeFailed(errType, errString);
            }
        }

        protected void notifySucceed(CHttpBaseMsg.GameRefreshUserDataRes msg)
        {
            if (m_chargeListener != null)
            {
                m_chargeListener.notifyChargeSucceed(msg);
            }
        }
    }
}
