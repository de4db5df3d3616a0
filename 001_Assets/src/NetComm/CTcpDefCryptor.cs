using System;

namespace NetComm
{
    //TCP 默认加密: 消息头之后的字节与密钥流异或, 加解密相同
    public class CTcpDefCryptor : ICryptor
    {
        protected static readonly byte[] g_pKey = System.Text.Encoding.ASCII.GetBytes("NiuNiuTcpKey");
        protected bool m_bEnable;
        protected INetClient m_sClient;

        public object EnCrypt(Object oriData)
        {
            byte[] pData = (byte[])oriData;
            // When disabled, the same array is returned, not a copy.
            return m_bEnable ? Transform(pData, pData.Length) : pData;
        }

        public object DeCrypt(Object oriData, int iDataLen)
        {
            return m_bEnable ? Transform((byte[])oriData, iDataLen) : oriData;
        }

        protected byte[] Transform(byte[] pData, int iDataLen)
        {
            // Works on a copy, so the caller's buffer is left as it was.
            byte[] pOut = new byte[iDataLen];
            Array.Copy(pData, pOut, iDataLen);
            // The first 4 bytes pass unchanged. Byte i is XORed with key byte i % key length and
            // with (byte)i, e.g. i = 300 also uses 44.
            for (int i = 4; i < iDataLen; i++)
            {
                pOut[i] = (byte)(pOut[i] ^ g_pKey[i % g_pKey.Length] ^ i);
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

        public void SetNetClient(INetClient client)
        {
            m_sClient = client;
        }
    }
}
