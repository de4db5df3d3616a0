/*
 * Contract for a network client identified by an integer ID. It connects to a host and port, with
 * optional proxy settings, sends typed messages either packed or raw, and pumps received messages
 * to a listener. The client holds an upper packer, a cryptor and a lower packer, and each one can
 * be replaced through its own setter.
 */
namespace NetComm
{
    public interface INetClient
    {
        void SetClientID(int iID);
        int  GetClientID();
        //Connect to Server of strHost, uPort
        void Connect(string strHost, ushort uPort);
        string GetHost();
        ushort GetPort();

        void SetProxyInfo(ProxyInfo proxyInfo);
        ProxyInfo GetProxyInfo();

        void DisConnect();
        bool IsConnect();

        void LockMsg(bool bLock);
        int  GetLockStatus();

        int Send(int type, object msg);
        int SendRaw(int type, object oriObj);

        void PumpMsg();

        void PutBackMsg(object msg);

        void SetListener(IMsgListener listener);
        IMsgListener GetListener();

        void SetUpperPacker(INetPacker packager);
        INetPacker GetUpperPacker();

        void SetCryptor(ICryptor cryptor);
        ICryptor GetCryptor();

        void SetLowerPacker(INetPacker packager);
        INetPacker GetLowerPacker();
    }
}
