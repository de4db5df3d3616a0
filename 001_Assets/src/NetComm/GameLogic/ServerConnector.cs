/*
 * Runs the two-stage login connection. ConnectCentServer opens an encrypted socket to the central
 * server, and on success an authentication request of type 225 is sent. The reply of type 240
 * fills m_listServers, drops the central connection and starts connecting the game socket at a
 * random entry of that list. A failed attempt moves on to the next entry in rotation. Once one
 * succeeds, or all have failed, the game socket's listener is handed to m_sGameLogic along with
 * the outcome. m_bCentServer tells HandleConnectResult and HandleDisconnect which socket an event
 * belongs to.
 */
using System;
using System.Net;
using System.Collections.Generic;
using Utilities;
using NetComm;
using Platform;
using UIComm;
namespace NetComm.GameLogic
{
    //服务器连接器
    public class ServerConnector : IMsgListener
    {
        /// <summary>
        /// One entry of the game server list, built from the central server's reply.
        /// </summary>
        public class IPAndPort
        {
            public string ip;
            public ushort port;
        }

        /// <summary>
        /// Both sockets start with encryption on, no proxy, and this object as listener. The null
        /// proxy is what lets HandleConnectResult retry the central server once through an HTTP
        /// proxy.
        /// </summary>
        public ServerConnector()
        {
            //中心服务器
            m_sCentServerSocket = new Utilities.CTcpClient();
            ICryptor pCryptor = m_sCentServerSocket.GetCryptor();
            pCryptor.EnableCrypt(true);
            m_sCentServerSocket.SetProxyInfo(null);
            m_sCentServerSocket.SetListener(this);

            //服务器
            m_sServerSocket = new Utilities.CTcpClient();
            pCryptor = m_sServerSocket.GetCryptor();
            pCryptor.EnableCrypt(true);
            m_sServerSocket.SetProxyInfo(null);
            m_sServerSocket.SetListener(this);
        }

        /// <summary>
        /// The flag is set before Connect so the resulting connect status is routed to the
        /// central-server branch.
        /// </summary>
        public void ConnectCentServer(string ip, int port)
        {
            m_bCentServer = true;
            m_sCentServerSocket.Connect(ip, (ushort)port);
        }

        //连接指定的服务器
        public void ConnectServer(int iIndex)
        {
            // Resets the attempt counter so failover starts at iIndex; the modulo in _connect
            // wraps any index into the list.
            m_bCentServer = false;
            m_iCurIndex = 0;
            m_iStartIndex = iIndex;
            _connect();
        }

        private void _connect()
        {
            // Attempts rotate from the start index: with 3 servers and start 2, m_iCurIndex 0, 1,
            // 2 tries entries 2, 0, 1. The list must not be empty, or the modulo throws
            // DivideByZeroException.
            int serverIndex = ((m_iCurIndex + m_iStartIndex) % m_listServers.Count);
            m_sServerSocket.Connect(m_listServers[serverIndex].ip, m_listServers[serverIndex].port);
        }

        //发送中心服务器认证
        public void SendCentAuthenReq()
        {
            CTcpBaseMsg.AuthenReqDef pValue = new CTcpBaseMsg.AuthenReqDef();
            // Only the user id is converted to network byte order; the other fields go in as they
            // are.
            pValue.iUserID = IPAddress.HostToNetworkOrder(AppInfo.GetUserID());
            pValue.szUserToken = AppInfo.GetToken();
            pValue.szVersionNum = AppInfo.GetClientVer();
            pValue.cRoomNum = m_sGameLogic.GetRoomNum();
            pValue.iServerID = m_iPlayServerID;
            pValue.cNetFlag = 0;
            Logger.Log("SendAuthenMsg() cent " + m_iPlayServerID);
            // The requested server id is sent once and then cleared, so a later authentication
            // asks for a specific server only if SetPlayServerID is called again.
            m_iPlayServerID = 0;

            //断线重连, 发送当前服务器编号
            m_sCentServerSocket.Send(225, pValue);
        }

        //处理消息(主要处理状态消息)
        public bool HandleMsg(int iClientID, int iMsgType, object oMsgContent, int iMsgLen)
        {
            // Type -1 carries a NetErrorStatus and is a connection status change. Other types
            // arrive as byte arrays, and any type not handled here returns false.
            if (iMsgType == -1)
            {
                HandleStatus((NetErrorStatus)oMsgContent);
            }
            else
            {
                byte[] pMsg;
                switch (iMsgType)
                {
                // Type 240 is the central server's server list reply.
                case 240:
                    pMsg = (byte[])(oMsgContent);
                    HandleServerListMsg(pMsg, iMsgLen);
                    break;
                default:
                    return false;
                }
            }

            return true;
        }

        virtual public void HandleServerListMsg(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            CTcpBaseMsg.CenterServerResDef pValue =
                XConvert.ToObject<CTcpBaseMsg.CenterServerResDef>(pMsg, ref iOffset);

            // A negative count means the servers are closed and zero means they are full; both
            // show a message and leave the central connection open.
            if (pValue.iNum < 0)
            {
                CMsgBox.sharedInst().Show("服务器已关闭!");
                return;
            }

            if (pValue.iNum == 0)
            {
                CMsgBox.sharedInst().Show("服务器满员, 请稍候再试!");
                return;
            }

            // The old list is replaced, not appended to, so entries from an earlier reply are
            // dropped.
            ClearServers();
            for (int i = 0; i < pValue.iNum; i++)
            {
                CTcpBaseMsg.ServerInfoDef pServer =
                    XConvert.ToObject<CTcpBaseMsg.ServerInfoDef>(pMsg, ref iOffset);
                AddServer(pServer);
            }

            Logger.Log("HandleServerListMsg: server count=" + pValue.iNum);

            // Closes the central connection, blocks the calling thread for 50 ms, and discards any
            // messages still queued on the game socket before connecting it.
            m_sCentServerSocket.DisConnect();
            System.Threading.Thread.Sleep(50);
            m_sServerSocket.ClearMsg();
            // UnityEngine.Random.Range with int bounds excludes the maximum, so with iNum = 4 the
            // start index is 0 to 3, matching the list just filled.
            ConnectServer( UnityEngine.Random.Range(0, pValue.iNum));
        }

        //连接结果
        virtual public void HandleConnectResult(bool bOk)
        {
            // Central branch: success sends authentication; failure retries through a proxy once.
            if (m_bCentServer)
            {
                if (bOk)
                {
                    SendCentAuthenReq();
                }
                else
                {
                    // A missing proxy means this was a direct attempt. The retry reconnects to the
                    // same host and port through an HTTP proxy on port 80. If the proxy attempt
                    // also fails, the proxy is already set, so only the message is shown.
                    if (m_sCentServerSocket.GetProxyInfo() == null)
                    {
                        ProxyInfo proxy = new ProxyInfo();
                        proxy.mProxyType = CNetProxy.ProxyType.PROXY_HTTP;
                        proxy.mProxyHost = GetProxyHost();
                        proxy.mProxyPort = 80;
                        proxy.mProxyUser = "";
                        proxy.mProxyPass = "";

                        m_sCentServerSocket.DisConnect();
                        m_sCentServerSocket.SetProxyInfo(proxy);

                        Logger.LogDebug("Connect cent: use proxy " + proxy.mProxyHost + ":" + proxy.mProxyPort);
                        m_sCentServerSocket.Connect(m_sCentServerSocket.GetHost(), m_sCentServerSocket.GetPort());
                    }
                    else
                    {
                        CMsgBox.sharedInst().Show("中心服务器连接失败, 请检查网络!");
                    }
                }
            }
            else
            {
                if (bOk)
                {
                    // From here on, the game socket's messages go to m_sGameLogic instead of
                    // HandleMsg, so SetGameLogic must have been called before ConnectServer.
                    m_sServerSocket.SetListener(m_sGameLogic);
                    m_sGameLogic.HandleStatus(m_sServerSocket.GetClientID(), NetErrorStatus.NES_CONNECT_OK);
                }
                else if (m_iCurIndex < m_listServers.Count - 1)
                {
                    // Failover: with 3 servers, failures at m_iCurIndex 0 and 1 lead to further
                    // tries, and a failure at 2 falls through to the failed report below.
                    m_iCurIndex++;
                    m_sServerSocket.DisConnect();
                    _connect();
                }
                else
                {
                    // After every server has failed, game logic still receives the socket along
                    // with NES_CONNECT_FAILED.
                    m_sServerSocket.SetListener(m_sGameLogic);
                    m_sGameLogic.HandleStatus(m_sServerSocket.GetClientID(), NetErrorStatus.NES_CONNECT_FAILED);
                }
            }
        }

        //断线
        virtual public void HandleDisconnect(bool bCloseByRemote)
        {
            // Only central-server disconnects are reported here; the game socket's disconnects are
            // ignored in this class.
            if (m_bCentServer)
            {
                CMsgBox.sharedInst().Show("中心服务器网络断开, 请检查网络!");
            }
        }

        //状态改变
        public void HandleStatus(NetErrorStatus status)
        {
            // Maps each status to a connect or disconnect handler; any other status is ignored.
            switch (status)
            {
            case NetErrorStatus.NES_CONNECT_OK:
                HandleConnectResult(true);
                break;

            case NetErrorStatus.NES_CONNECT_FAILED:
                HandleConnectResult(false);
                break;

            case NetErrorStatus.NES_DISCONNECT_LOCALLY:
                HandleDisconnect(false);
                break;

            case NetErrorStatus.NES_DISCONNECT_REMOTE:
                HandleDisconnect(true);
                break;
            default:
                break;
            }
        }

        //获取DNS解析后的PROXY地址
        public static string GetProxyHost()
        {
            // Returns an empty string if the DNS lookup throws or finds no address; the exception
            // is only logged. Only the first address is used.
            string host = "";

            try
            {
                System.Net.IPHostEntry ipHostInfo = System.Net.Dns.GetHostEntry("proxy.example");
                if (ipHostInfo != null && ipHostInfo.AddressList.Length > 0) {
                    host = ipHostInfo.AddressList[0].ToString();
                }
            }
            catch (Exception e) {
                Logger.Log(e.Message ?? "");
            }

            return host;
        }

        //清空服务器地址列表
        public void ClearServers()
        {
            m_listServers.Clear();
        }

        //添加服务器
        public void AddServer(CTcpBaseMsg.ServerInfoDef sinfo)
        {
            
            // The integer goes to IPAddress(long) without any byte swap, so it must already be in
            // the byte order that constructor expects.
            System.Net.IPAddress ip = new System.Net.IPAddress(sinfo.iIP);
            
            AddServer(ip.ToString(), sinfo.sPort);
        }

        //添加服务器
        public void AddServer(string ip, ushort port)
        {
            IPAndPort sIpPort = new IPAndPort();
            sIpPort.port = port;
            sIpPort.ip = ip;
            m_listServers.Add(sIpPort);
        }

        //设置游戏逻辑
        public void SetGameLogic(GameLogicBase logic)
        {
            m_sGameLogic = logic;
        }

        //设置要连接的服务器ID(即试图断线重连到原来的服务器)
        public void SetPlayServerID(int iServerID)
        {
            // SendCentAuthenReq reads this once and resets it to zero.
            m_iPlayServerID = iServerID;
        }

        public CTcpClient CentServerSocket
        {
            get { return m_sCentServerSocket; }
        }
        public CTcpClient ServerSocket
        {
            get { return m_sServerSocket; }
        }

        //中心服务器连接
        protected CTcpClient m_sCentServerSocket;

        //服务器连接
        protected CTcpClient m_sServerSocket;

        //所有服务器列表
        protected List<IPAndPort> m_listServers = new List<IPAndPort>();

        /// <summary>
        /// Becomes the game socket's listener once the connection succeeds or every server has
        /// failed.
        /// </summary>
        protected GameLogicBase m_sGameLogic;
      
        //当前是不是中心服务器的连接
        protected bool m_bCentServer;

        //要连接的服务器ID
        protected int m_iPlayServerID;

        //当前连接服务器索引
        protected int m_iCurIndex;

        //开始尝试连接的服务器索引
        protected int m_iStartIndex;
    }
}
