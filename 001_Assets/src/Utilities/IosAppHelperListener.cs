/*
 * Callbacks for account and payment outcomes: registration, random registration, login, charge
 * checks, app-store purchases, charging, version checks and phone registration by SMS. Most
 * operations report success and failure through a pair of methods. The failure method carries an
 * integer code and usually a message.
 */
using NetComm.CHttpBaseMsg;

namespace Utilities
{
    public interface IosAppHelperListener
    {
        void OnRegOk();
        void OnRegFailed(int iFailed, string strFailed);

        void OnRandRegOk(string userName, string passwd);
        void OnRandRegFailed(int iFailed, string strFailed);

        void OnLoginOk(UserLoginRes loginRes);
        void OnLoginFailed(int iFailed, string strFailed);

        /// <summary>
        /// OnCheckChargeOk and OnAppStoreOk return a bool, unlike the other callbacks, so the
        /// listener can hand a result back to the caller.
        /// </summary>
        bool OnCheckChargeOk();
        void OnCheckChargeFailed(int iFailed, string strFailed);

        bool OnAppStoreOk(int iRMB, int iGamePoint, string strReceipt);
        void OnAppStoreFailed(int iFailed, string strFailed);

        void OnChargeOk(int iRMB, int iGamePoint);
        void OnChargeFailed(int iFailed, string strFailed);

        void OnVersionDisabled(string strFailed);
        void OnForceUpdate(string strNotice, string strUpdateURL);
        void OnOptionUpdate(string strNotice, string strUpdateURL);
        void OnVersionOk();

        void OnPhoneRegSeqOk(string strSeq);
        void OnPhoneRegSeqFailed(int iFailed, string strFailed);

        void OnPhoneRegSmsSendOk();
        void OnPhoneRegSmsSendFailed(int iFailed);

        void OnPhoneRegOk(string strUserName, string strPasswd);
        void OnPhoneRegFailed(int iFailed, string strFailed);
    }
}
