using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace NetComm
{
    //TCP 客户端: 后台线程连接与读取, 消息进队列, PumpMsg 在调用者线程上交给监听者;
    //连接结果与断线以类型 -1 的 NetErrorStatus 状态消息送达
    public class CTcpBaseClient : INetClient
    {
        /// <summary>
        /// Queue entry. iType -1 means oMsg holds a NetErrorStatus rather than a message.
        /// </summary>
        protected class MsgItem
        {
            public int iType;
            public object oMsg;
            public int iLen;
        }

        public const int CONNECT_TIMEOUT_MSEC = 5000;
        /// <summary>
        /// Shared by all instances, so ConnectDirect runs one connect at a time.
        /// </summary>
        protected static readonly object g_sConnectLock = new object();

        protected int m_iClientID;
        protected string m_strHost = "";
        protected ushort m_uPort;
        protected ProxyInfo m_sProxyInfo;
        protected IMsgListener m_sListener;
        protected INetPacker m_sUpperPacker;
        protected ICryptor m_sCryptor;
        protected INetPacker m_sLowerPacker;

        protected TcpClient m_sTcpClient;
        protected volatile bool m_bConnected;
        protected int m_iSession;       //每次连接/断开加一, 旧线程的消息作废
        /// <summary>
        /// While true, PumpMsg hands out only types listed in m_listNoLockType. Other entries stay
        /// queued in order.
        /// </summary>
        protected bool m_bLock;
        protected List<int> m_listNoLockType = new List<int>();
        /// <summary>
        /// Filled by the reader thread and drained by PumpMsg. Guarded by m_sLock.
        /// </summary>
        protected List<MsgItem> m_listMsg = new List<MsgItem>();
        protected readonly object m_sLock = new object();

        //直接连接(CAsyncTcpClient 的连接超时等待是全局的, 一次只连一个)
        public static TcpClient ConnectDirect(string strHost, int iPort, int iTimeoutMSec)
        {
            lock (g_sConnectLock)
            {
                return CAsyncTcpClient.Connect(strHost, iPort, iTimeoutMSec);
            }
        }

        public void SetClientID(int iID) { m_iClientID = iID; }
        public int GetClientID() { return m_iClientID; }
        public string GetHost() { return m_strHost; }
        public ushort GetPort() { return m_uPort; }
        public void SetProxyInfo(ProxyInfo proxyInfo) { m_sProxyInfo = proxyInfo; }
        public ProxyInfo GetProxyInfo() { return m_sProxyInfo; }
        public bool IsConnect() { return m_bConnected; }
        public void SetListener(IMsgListener listener) { m_sListener = listener; }
        public IMsgListener GetListener() { return m_sListener; }
        public INetPacker GetUpperPacker() { return m_sUpperPacker; }
        public ICryptor GetCryptor() { return m_sCryptor; }
        public INetPacker GetLowerPacker() { return m_sLowerPacker; }

        /// <summary>
        /// Also registers this client on the packer. A null argument throws.
        /// </summary>
        public void SetUpperPacker(INetPacker packager)
        {
            m_sUpperPacker = packager;
            packager.SetNetClient(this);
        }

        public void SetCryptor(ICryptor cryptor)
        {
            m_sCryptor = cryptor;
            cryptor.SetNetClient(this);
        }

        public void SetLowerPacker(INetPacker packager)
        {
            m_sLowerPacker = packager;
            packager.SetNetClient(this);
        }

        /// <summary>
        /// Returns at once. The outcome arrives later through PumpMsg as NES_CONNECT_OK or
        /// NES_CONNECT_FAILED. The session bump here silences the previous reader thread.
        /// </summary>
        public void Connect(string strHost, ushort uPort)
        {
            int iSession;
            lock (m_sLock)
            {
                CloseSocket();
                m_strHost = strHost;
                m_uPort = uPort;
                iSession = ++m_iSession;
            }
            // The proxy is captured now, so a later SetProxyInfo does not affect this attempt.
            ProxyInfo proxy = m_sProxyInfo;
            Thread thread = new Thread(delegate() { Run(iSession, strHost, uPort, proxy); });
            thread.IsBackground = true;
            thread.Start();
        }

        protected void Run(int iSession, string strHost, ushort uPort, ProxyInfo proxy)
        {
            TcpClient client;
            try
            {
                // Connects outside m_sLock, so callers are not held for up to 5000 ms.
                client = proxy == null ? ConnectDirect(strHost, uPort, CONNECT_TIMEOUT_MSEC)
                    : CNetProxy.Connect(proxy, strHost, uPort, CONNECT_TIMEOUT_MSEC);
            }
            catch (Exception e)
            {
                Utilities.Logger.Log("connect " + strHost + ":" + uPort + " failed: " + e.Message);
                PushStatus(iSession, NetErrorStatus.NES_CONNECT_FAILED);
                return;
            }
            lock (m_sLock)
            {
                // A newer Connect or DisConnect ran meanwhile, so this socket is closed without
                // any report.
                if (iSession != m_iSession)
                {
                    client.Close();
                    return;
                }
                m_sTcpClient = client;
                m_bConnected = true;
                Push(NetErrorStatus.NES_CONNECT_OK);
            }
            ReadLoop(iSession, client);
        }

        /// <summary>
        /// The buffer doubles when full (4096, then 8192, then 16384), so frames larger than the
        /// start size can still complete.
        /// </summary>
        protected void ReadLoop(int iSession, TcpClient client)
        {
            byte[] pBuffer = new byte[4096];
            int iLen = 0;
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    if (iLen == pBuffer.Length)
                    {
                        Array.Resize(ref pBuffer, pBuffer.Length * 2);
                    }
                    int iRead = stream.Read(pBuffer, iLen, pBuffer.Length - iLen);
                    if (iRead <= 0)
                    {
                        break;
                    }
                    iLen += iRead;
                    while (true)
                    {
                        int iType;
                        // The lower packer returns null until a whole frame is buffered.
                        // pFrame.Length is taken as the bytes consumed. The type queued comes from
                        // the upper packer.
                        byte[] pFrame = (byte[])m_sLowerPacker.UnPack(pBuffer, iLen, out iType);
                        if (pFrame == null)
                        {
                            break;
                        }
                        iLen -= pFrame.Length;
                        // Shift leftover bytes to the front, e.g. 100 held with a 60-byte frame
                        // leaves 40 at offset 0.
                        Array.Copy(pBuffer, pFrame.Length, pBuffer, 0, iLen);
                        byte[] pMsg = (byte[])m_sCryptor.DeCrypt(pFrame, pFrame.Length);
                        object oMsg = m_sUpperPacker.UnPack(pMsg, pMsg.Length, out iType);
                        lock (m_sLock)
                        {
                            // A stale thread stops without queuing. The socket was already closed
                            // by whoever advanced the session.
                            if (iSession != m_iSession)
                            {
                                return;
                            }
                            Push(iType, oMsg, pMsg.Length);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utilities.Logger.Log("tcp read: " + e.Message);
            }
            // Only the current session reports the remote disconnect. Bumping the session keeps
            // the disconnect from being reported twice.
            lock (m_sLock)
            {
                if (iSession != m_iSession)
                {
                    return;
                }
                CloseSocket();
                m_iSession++;
                Push(NetErrorStatus.NES_DISCONNECT_REMOTE);
            }
        }

        protected void PushStatus(int iSession, NetErrorStatus status)
        {
            lock (m_sLock)
            {
                if (iSession == m_iSession)
                {
                    Push(status);
                }
            }
        }

        protected void Push(NetErrorStatus status)
        {
            Push(-1, status, 0);
        }

        /// <summary>
        /// Caller must hold m_sLock.
        /// </summary>
        protected void Push(int iType, object oMsg, int iLen)
        {
            MsgItem item = new MsgItem();
            item.iType = iType;
            item.oMsg = oMsg;
            item.iLen = iLen;
            m_listMsg.Add(item);
        }

        /// <summary>
        /// Caller must hold m_sLock. The flag clears first so SendRaw refuses at once, and closing
        /// unblocks the reader's Read.
        /// </summary>
        protected void CloseSocket()
        {
            m_bConnected = false;
            if (m_sTcpClient != null)
            {
                m_sTcpClient.Close();
                m_sTcpClient = null;
            }
        }

        /// <summary>
        /// Always advances the session so an in-flight connect is discarded. The status is queued
        /// only if a connection existed. Queued messages stay until ClearMsg.
        /// </summary>
        public void DisConnect()
        {
            lock (m_sLock)
            {
                bool bWasConnected = m_bConnected;
                CloseSocket();
                m_iSession++;
                if (bWasConnected)
                {
                    Push(NetErrorStatus.NES_DISCONNECT_LOCALLY);
                }
            }
        }

        public void LockMsg(bool bLock)
        {
            lock (m_sLock)
            {
                m_bLock = bLock;
            }
        }

        public int GetLockStatus()
        {
            return m_bLock ? 1 : 0;
        }

        public void AddNoLockMsgType(int iType)
        {
            lock (m_sLock)
            {
                m_listNoLockType.Add(iType);
            }
        }

        public void ClearNoLockMsgType()
        {
            lock (m_sLock)
            {
                m_listNoLockType.Clear();
            }
        }

        public void ClearMsg()
        {
            lock (m_sLock)
            {
                m_listMsg.Clear();
            }
        }

        /// <summary>
        /// Returns the number of bytes written, or -1.
        /// </summary>
        public int Send(int type, object msg)
        {
            return SendRaw(type, m_sUpperPacker.Pack(msg, type));
        }

        //oriObj 为已打包的消息字节(含消息头), 只经过加密与下层打包
        public int SendRaw(int type, object oriObj)
        {
            // Packing and encryption run outside the try block, so their exceptions reach the
            // caller. The write itself is not under m_sLock.
            byte[] pData = (byte[])m_sLowerPacker.Pack(m_sCryptor.EnCrypt(oriObj), type);
            try
            {
                TcpClient client = m_sTcpClient;
                if (client == null || !m_bConnected)
                {
                    return -1;
                }
                client.GetStream().Write(pData, 0, pData.Length);
                return pData.Length;
            }
            catch (Exception e)
            {
                Utilities.Logger.Log("tcp send: " + e.Message);
                return -1;
            }
        }

        //放回队首, 下次 PumpMsg 再交出
        public void PutBackMsg(object msg)
        {
            byte[] pMsg = (byte[])msg;
            lock (m_sLock)
            {
                MsgItem item = new MsgItem();
                // Type is the low 12 bits of the head, e.g. 0x3105 becomes 0x105.
                item.iType = CTcpUpperPacker.ReadHead(pMsg) & 0xFFF;
                item.oMsg = pMsg;
                item.iLen = pMsg.Length;
                m_listMsg.Insert(0, item);
                // Stops the running PumpMsg so the same message is not handed straight back in
                // that pump.
                m_bPutBack = true;
            }
        }

        protected bool m_bPutBack;

        /// <summary>
        /// Delivers in queue order on the caller's thread. Status entries have type -1, so while
        /// locked they also wait unless -1 is in the no-lock list.
        /// </summary>
        public void PumpMsg()
        {
            lock (m_sLock)
            {
                // Cleared here so a put-back from an earlier pump does not end this one.
                m_bPutBack = false;
            }
            while (true)
            {
                MsgItem item = null;
                IMsgListener listener;
                lock (m_sLock)
                {
                    if (m_bPutBack)
                    {
                        return;
                    }
                    foreach (MsgItem it in m_listMsg)
                    {
                        if (!m_bLock || m_listNoLockType.Contains(it.iType))
                        {
                            item = it;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        return;
                    }
                    m_listMsg.Remove(item);
                    listener = m_sListener;
                }
                if (listener != null)
                {
                    // Called outside the lock so the reader thread is not held while the handler
                    // runs. The return value is ignored.
                    listener.HandleMsg(m_iClientID, item.iType, item.oMsg, item.iLen);
                }
            }
        }
    }
}
