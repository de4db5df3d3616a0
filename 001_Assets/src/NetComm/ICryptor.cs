/*
 * Contract to encrypt and decrypt message objects, switch encryption on or off, and attach a
 * network client.
 */
using System;

namespace NetComm
{
    public interface ICryptor
    {
        object EnCrypt(Object oriData);
        object DeCrypt(Object oriData, int iDataLen);

        bool IsCryptEnable();
        void EnableCrypt(bool bEnable);

        void SetNetClient(INetClient client);
    }
}
