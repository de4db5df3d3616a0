/*
 * Two packers split TCP message handling into layers: the upper one turns a message object into
 * bytes with XConvert and stamps the head, and the lower one cuts complete messages out of a
 * receive buffer by the length in that head. CTcpClient installs both alongside a cryptor. The
 * lower packer returns one message's bytes and type, while the upper packer's UnPack hands the
 * same bytes back unparsed, with the type read from their head.
 */
using System;
using System.Net;
using Utilities;

namespace NetComm
{
    //上层打包: 消息对象 <-> 字节, 填写消息头 (长度 << 12) | 类型 (网络字节序)
    public class CTcpUpperPacker : INetPacker
    {
        protected INetClient m_sClient;

        public object Pack(Object oriData, int iType)
        {
            byte[] pData = XConvert.ToByte(oriData);
            WriteHead(pData, iType);
            return pData;
        }

        public Object UnPack(Object oriData, int iLen, out int iType)
        {
            iType = ReadHead((byte[])oriData) & 0xFFF;
            return oriData;
        }

        public void SetNetClient(INetClient client)
        {
            m_sClient = client;
        }

        public static void WriteHead(byte[] pData, int iType)
        {
            // Uses the final array length, so the length counts the head itself; e.g. a 9-byte
            // message of type 0x123 becomes (9 << 12) | 0x123 = 0x9123 before the swap to network
            // order.
            int iHead = IPAddress.HostToNetworkOrder((pData.Length << 12) | (iType & 0xFFF));
            // Overwrites the first 4 bytes, where msgHeadInfo lies, so the array must hold at
            // least 4 bytes.
            Array.Copy(BitConverter.GetBytes(iHead), pData, 4);
        }

        public static int ReadHead(byte[] pData)
        {
            return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(pData, 0));
        }
    }

    //下层打包: 按消息头中的长度在字节流上分帧
    public class CTcpLowerPacker : INetPacker
    {
        protected INetClient m_sClient;

        //消息头里已有长度, 原样发出
        public object Pack(Object oriData, int iType)
        {
            return oriData;
        }

        //从流缓冲的前 iLen 字节取出一个完整消息, 不足一个消息时返回 null
        public Object UnPack(Object oriData, int iLen, out int iType)
        {
            byte[] pBuffer = (byte[])oriData;
            iType = 0;
            if (iLen < 4)
            {
                return null;
            }
            // The unsigned shift keeps a set top bit from turning the length negative.
            int iMsgLen = (int)((uint)CTcpUpperPacker.ReadHead(pBuffer) >> 12);
            if (iMsgLen < 4)
            {
                // A length below 4 cannot hold the head itself, so it is rejected rather than
                // yielding an empty or partial message.
                throw new Exception("bad message length " + iMsgLen);
            }
            if (iMsgLen > iLen)
            {
                // Null means a whole message has not arrived yet; the buffer is left untouched.
                return null;
            }
            byte[] pMsg = new byte[iMsgLen];
            Array.Copy(pBuffer, pMsg, iMsgLen);
            iType = CTcpUpperPacker.ReadHead(pMsg) & 0xFFF;
            return pMsg;
        }

        public void SetNetClient(INetClient client)
        {
            m_sClient = client;
        }
    }
}
