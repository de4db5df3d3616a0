/*
 * Wraps one encrypted TCP client and routes what it delivers. HandleMsg sends status notices (type
 * -1) to the overridable connect and disconnect hooks, and sends every other message to
 * HandleAllStack, which subclasses override. LoopLogic must be called repeatedly: each call pumps
 * queued messages and, while connected, sends a keep-alive once more than the interval has passed
 * since the last one. The game logic passed in is only stored and handed back.
 */
using Utilities;
using UnityEngine;

namespace NetComm.GameLogic
{
    public class AllStackBase : IMsgListener
    {
        //-------------------------
        /// <summary>
        /// 包括大厅/游戏类
        /// </summary>
        //-------------------------

        public AllStackBase(GameLogicBase gameLogic)
        {
            m_sTcpClient = null;
            m_iKeepAliveInterval = 30;
            m_iLastKeepAliveTM = 0;

            m_pGameLogic = gameLogic;
            m_sTcpClient = new CTcpClient();
            m_sTcpClient.GetCryptor().EnableCrypt(true);
            // Registering this object as listener is what routes the client's messages and status
            // changes into HandleMsg.
            m_sTcpClient.SetListener(this);
        }

		public virtual void HandleConnectResult( bool bOk )
		{
            Utilities.Logger.Log("AllStackBase::HandleConnectResulte " + bOk);
        }

		public virtual void HandleDisconnect( bool bCloseByRemote )
		{
            Utilities.Logger.Log("AllStackBase::HandleDisconnect remote=" + bCloseByRemote);
        }

		public void SendKeepAlive()
		{
            NetComm.CTcpBaseMsg.KeepAliveDef writeMsg = new CTcpBaseMsg.KeepAliveDef();

            m_sTcpClient.Send(224, writeMsg);
        }

	    public bool HandleMsg(int iClientID, int iMsgType, object pMsg, int iMsgLen)
	    {
	        // Type -1 carries a NetErrorStatus instead of a byte array, so it must be checked
	        // before the byte-array cast below.
	        if (iMsgType == -1)
	        {
                HandleStatus(iClientID, (NetErrorStatus)pMsg);
                return true;
	        }

            return HandleAllStack(iMsgType, (byte[])pMsg, iMsgLen);
	    }

		public void HandleStatus( int iClientID, NetErrorStatus status )
		{
            // Statuses other than these four are ignored.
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
            }
        }

        public virtual bool HandleAllStack(int iMsgType, byte[] pMsg, int iMsgLen)
        {
            Utilities.Logger.Log("recv unknown msg with type=" + iMsgType);
            return false;
        }

        public GameLogicBase GetGameLogic()
        {
            return m_pGameLogic;
        }

        public CTcpClient GetTcpClient()
        {
            return m_sTcpClient;
        }

        public virtual void LoopLogic()
        {
            if (m_sTcpClient != null)
            {
                m_sTcpClient.PumpMsg();
            }

            //正在连接/连接后上层30秒没活动脚本发心跳包
            if (m_sTcpClient.IsConnect() &&
                Time.realtimeSinceStartup - m_iLastKeepAliveTM > m_iKeepAliveInterval)
            {
                SendKeepAlive();
                // The stamp is truncated to whole seconds, e.g. a send at 95.7 stores 95, so with
                // the 30 second interval the next keep-alive goes out once real time passes 125;
                // the initial 0 means the first one waits until 30 seconds after startup.
                m_iLastKeepAliveTM = (int)Time.realtimeSinceStartup;
            }
            
        }

        protected CTcpClient m_sTcpClient;
        protected GameLogicBase m_pGameLogic;

        /// <summary>
        /// Real-time seconds, truncated, of the last keep-alive sent; starts at 0.
        /// </summary>
        protected int m_iLastKeepAliveTM;
        /// <summary>
        /// Seconds between keep-alives; 30 unless changed.
        /// </summary>
        protected int m_iKeepAliveInterval;
    
    }
}
