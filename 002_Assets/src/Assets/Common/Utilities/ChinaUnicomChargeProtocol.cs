/*
 * Declares the contracts of a charge flow. A listener hears of failure, of an intermediate order
 * step carrying a phone number and content, and of success with refreshed user data. An HTTP
 * sender sends messages and dispatches replies to handlers keyed by integer message type.
 */
using System;
using System.Security.Cryptography;

namespace Utilities
{
    public delegate void FunHttpHandler(object msgRes);

    public interface IChinaUnicomChargeListener
    {
        void notifyChargeFailed(ChinaUnicomChargeError errorInfo, string errorString);
        bool notifyOrderStepSucceed(string phoneNum, string phoneContent);
        void notifyChargeSucceed(NetComm.CHttpBaseMsg.GameRefreshUserDataRes msg);
    }

    public interface IHttpSender
    {
        void send(Int32 iMsgType, object oMsgContent);
        /// <summary>
        /// Handlers are registered per message type, and dropHandler takes the same type and
        /// delegate to remove one.
        /// </summary>
        void addHandler(Int32 iMsgType, FunHttpHandler handler);
        void dropHandler(Int32 iMsgType, FunHttpHandler handler);
    }

    public enum ChinaUnicomChargeError
    {
        /// <summary>
        /// Zero means success, and each other value names the stage that failed.
        /// </summary>
        OK = 0,
        ERROR_CANNOT_SEND_SMS = 1,
        ERROR_HTTP_NET_FAILED = 2,
        ERROR_STEP2_RETURN_CODE = 3,
        ERROR_REFRESH_TIME_OUT = 4,
    }
}
