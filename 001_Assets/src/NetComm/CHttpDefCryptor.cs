using System;

namespace NetComm
{
    //HTTP 默认加密: 按游戏id生成的密钥流异或, 加解密相同
    public class CHttpDefCryptor : ICryptor
    {
        protected bool m_bEnable;
        protected int m_iGameID;
        protected INetClient m_sClient;

        public object EnCrypt(Object oriData)
        {
            byte[] pData = (byte[])oriData;
            // XOR with the same key stream undoes itself, so encrypting is the same operation as
            // decrypting.
            return DeCrypt(pData, pData.Length);
        }

        public object DeCrypt(Object oriData, int iDataLen)
        {
            // Always returns a copy of the first iDataLen bytes, even when encryption is off.
            byte[] pOut = new byte[iDataLen];
            Array.Copy((byte[])oriData, pOut, iDataLen);
            if (m_bEnable)
            {
                // int times uint is computed as long, so GetBytes yields 8 bytes, of which only
                // the first four are used.
                byte[] pKey = BitConverter.GetBytes(m_iGameID * 2654435761u + 0x5A5A5A5Au);
                for (int i = 0; i < iDataLen; i++)
                {
                    // Mixing in i*7 keeps the output from repeating every 4 bytes, and the cast
                    // keeps the low byte. For i=5 the byte is XORed with pKey[1] and 35.
                    pOut[i] = (byte)(pOut[i] ^ pKey[i % 4] ^ (i * 7));
                }
            }
            return pOut;
        }

        public bool IsCryptEnable()
        {
            return m_bEnable;
        }

        public void EnableCrypt(bool bEnable)
        {
            m_bEnable = bEnable;
        }

        public void SetGameID(int iGameID)
        {
            m_iGameID = iGameID;
        }

        public int GetGameID()
        {
            return m_iGameID;
        }

        public void SetNetClient(INetClient client)
        {
            m_sClient = client;
        }
    }
}
