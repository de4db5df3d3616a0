/*
 * Game-room client base that a concrete game subclasses to turn server TCP messages into table,
 * seat, prop and connection state, raising overridable Call* hooks for the game's own UI.
 * Initialise must run first: it builds the player nodes, the table, the server connector and the
 * secondary stack, and the connector is handed this object. LoopLogic, driven each frame, pumps
 * both connector sockets, so received messages reach HandleMsg, which routes by message type to
 * the Handle* methods. A successful connect sends authentication, a successful reply opens the
 * secondary TCP client, and sit-down and ready requests follow. Seat data lives in m_sPlayerNode,
 * indexed by server seat, and in the table item, indexed by client slot, where slot 1 is always
 * the local player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Net;
using NetComm.CTcpBaseMsg;
using NetComm.CHttpBaseMsg;
using NetComm;
using Utilities;
using UIComm;

using NetComm.LobbyLogic;




namespace NetComm.GameLogic
{
	/// <summary>
	/// Base listener that a game subclass extends, overriding the Gen* factories, the abstract
	/// members and the Call* hooks.
	/// </summary>
	public abstract class GameLogicBase : IMsgListener
	{
		/// <summary>
		/// Size of m_sPlayerNode; loops run to GetMaxPlayers() and index this array, so a
		/// subclass's player count must not exceed it.
		/// </summary>
		public const int MAX_PLAYERS = 10;
		
		/// <summary>
		/// Table view indexed by client slot; slot 1 holds the local player, and seat conversions
		/// are made relative to that node's cTableNumExtra.
		/// </summary>
		protected TableItemBase m_sTableItem;
		/// <summary>
		/// Working player buffer indexed by server seat number; HandlePlayerInfo refills it and
		/// hands it to the table item to be mapped onto client slots.
		/// </summary>
		protected PlayerNodeBase[] m_sPlayerNode;
		/// <summary>
		/// Connector holding the game-server socket and the central-server socket; it is rebuilt by
		/// Initialise.
		/// </summary>
		protected ServerConnector m_sConnector;
		/// <summary>
		/// Optional secondary stack whose TCP client connects to the game server's port plus one
		/// once authentication succeeds; null checks guard every use.
		/// </summary>
		protected AllStackBase   m_sAllStack;
		
		protected byte m_iRoomNum;
		
		/// <summary>
		/// Game progress flag: SendSitdownReq sets 1 and a successful sit-down reply sets 2.
		/// </summary>
		protected int   m_iGameStatus;
		
		/// <summary>
		/// Whole seconds since startup at the last keep-alive; 0 makes the first keep-alive fire as
		/// soon as more than one interval has elapsed.
		/// </summary>
		protected int m_iLastKeepAliveTM;
		/// <summary>
		/// Keep-alive period in seconds, compared against Time.realtimeSinceStartup in LoopLogic.
		/// </summary>
		protected int m_iKeepAliveInterval;
		
		/// <summary>
		/// Props the user owns, keyed by prop ID; filled by HandlePropInfo and changed by
		/// HandleUpdatePropInfo.
		/// </summary>
		protected Dictionary<int, PropInfoMDef> m_mapProps;
		
		/// <summary>
		/// Server version as received in HandleServerOtherInfo, with no byte-order conversion.
		/// </summary>
		protected int m_iServerVer;
			
		/// <summary>
		/// Leaves the player nodes, table item and stack null; Initialise must be called before any
		/// handler runs.
		/// </summary>
		public GameLogicBase()
		{
			m_sConnector = null;
			
			m_iRoomNum = 1;
			
			m_iKeepAliveInterval = 30;
			m_iLastKeepAliveTM = 0;
			
			m_mapProps = new Dictionary<int, PropInfoMDef>();
		}
		
		/// <summary>
		/// Reads by client slot from the table item, not from m_sPlayerNode, which is indexed by
		/// server seat.
		/// </summary>
		public PlayerNodeBase GetPlayerNode(int iIndex) {  return m_sTableItem.GetPlayerNode(iIndex);  }
		
		public TableItemBase GetTableItem()  {  return m_sTableItem;  }

        public byte GetRoomNum() {  return m_iRoomNum;  }

        public static int GetUserExpLevel(int iExp)
        {
            return iExp;
        }
		
		//1为已入座，但还未进入牌桌
        public int GetGameStatus() { return m_iGameStatus; }
        public void SetGameStatus(int iStatus) { m_iGameStatus = iStatus; }
		
		
		/// <summary>
		/// Returns null rather than throwing when the user does not own the prop.
		/// </summary>
		public PropInfoMDef GetPropInfo(int iPropID)
		{
			if(m_mapProps.ContainsKey(iPropID))
				return m_mapProps[iPropID];
			
			return null;
		}
				
		public abstract void HandleAgainLoginRes(byte[] pMsg, int iLen);

		public abstract int GetMaxPlayers();

		/// <summary>
		/// Decides, when the account is found in another room, whether to reconnect there;
		/// returning false leaves the connection closed.
		/// </summary>
		public abstract bool CallWillEnterOtherRoom(int iIfFreeRoom, int iCentServerID, int iPlayerServerID);
		
		// 每个游戏各自继承的虚函数

        public virtual void HandleConnectResult(bool bOk)
        {
            // On success the socket's no-lock type list is reset from the subclass list before
            // authenticating, so types from an earlier session do not linger.
            if (bOk)
            {
                // Clearing first matters because Initialise may reuse behaviour across reconnects
                // and AddNoLockMsgType only appends.
                m_sConnector.ServerSocket.ClearNoLockMsgType();
                int[] iNoLockType = GetNoLockMsgType();
                if (iNoLockType != null)
                {
                    foreach (int j in iNoLockType)
                        m_sConnector.ServerSocket.AddNoLockMsgType(j);
                }

                //连接成功发送验证信息
                SendAuthenMsg();
            }
            else
            {
                // A failed connect still calls DisConnect so the socket is left closed before the
                // error box appears.
                m_sConnector.ServerSocket.DisConnect();
                CMsgBox.sharedInst().Show("服务器连接失败, 请检查网络!");
            }
        }

        //代理sock 断线
        public virtual void HandleDisconnect(bool bCloseByRemote)
        {
            // Losing the game-server socket also drops the secondary TCP client; only a remote
            // close shows a message, since a local close is expected.
            if (m_sAllStack != null)
            {
                m_sAllStack.GetTcpClient().DisConnect();
            }
            if (bCloseByRemote)
            {
                CMsgBox.sharedInst().Show("服务器连接断开, 请检查网络!");
            }
        }
		
		
		
        //判断错误ID是否不带提示
        public virtual bool NeedPrompt(int iErrorId)
        {
            return true;
        }
		
        //HandleAuthenRes
        public virtual void HandleAuthenRes(byte[] pMsg, int iLen)
        {
            // The reply is decoded from offset 0; cResult 0 means success and every other value is
            // a failure code.
            int iOffset = 0;
            AuthenResDef msgRes = XConvert.ToObject<AuthenResDef>(pMsg, ref iOffset);

			
			// When the subclass suppresses prompts for this code, only success and code 17 still
			// act, with no message box; all others are silent.
			if(NeedPrompt(msgRes.cResult))
            {            
	            switch(msgRes.cResult)
	            {
	                case 0:  //成功
	                    {
	                        CallAuthenOK(msgRes);
						}
	                    break;
	
	                case 1:  //登录人数已满
	                    {
	                        CMsgBox.sharedInst().Show("对不起，服务器已满员，请选择其他房间游戏。");
						}
	                    break;
	
	                case 2:  //账号被卡在其他游戏中
	                    {
	                        CMsgBox.sharedInst().Show("对不起，您的账号被卡在其他游戏中，请联系客服。");
	                    }
	                    break;
	
	                case 5:  //波克点不足，无法进入游戏房间
	                    {
	                        CMsgBox.sharedInst().Show("波克点不足，请前往大厅充值。");
	                    }
	                    break;
	
	                case 6:  //旧版本
	                    {
	                        CMsgBox.sharedInst().Show("版本不正确，请重新登录或联系客服。");
	                    }
	                    break;
	
	                case 7:  //服务器维护
	                    {
	                        CMsgBox.sharedInst().Show("游戏正在维护中...");
	                    }
	                    break;
	                case 8:
	                    {
	                        CMsgBox.sharedInst().Show("您的账号目前波克点已超过系统的上限值，请联系客服！");
	                    }
	                    break;
	
	                case 9:
	                    {
	                        CMsgBox.sharedInst().Show("该房间已被关闭,是否进入其他房间继续游戏?");
	                    }
	                    break;
	
	                case 10:
	                    {
	                        CMsgBox.sharedInst().Show("银行波克点为负数，请将波克点存入银行后重新游戏。");
	                    }
	                    break;
	                case 13:
	                    {
	                        CMsgBox.sharedInst().Show("对不起，登录繁忙，请稍后再入！如果多次不能进入请联系客服。");
	                    }
	                    break;
	
	                case 14:
	                    {
	                        CMsgBox.sharedInst().Show("您的帐号在其它地方登录。");
	                    }
	                    break;
	                // Code 17 shows no box of its own; CheckAccountLocked decides whether to move
	                // to the room the account is held in.
	                case 17:
	                    {
	                        CheckAccountLocked(msgRes);
	                    }
	                    break;
	
	                case 22:  					//账户被冻结
	                    {
	                        CMsgBox.sharedInst().Show("您的账号已被冻结，请联系客服。");
	                    }
	                    break;
	                case 30:
	                    {
	                        CMsgBox.sharedInst().Show("对不起，游戏维护中，请稍后再入！");
	                    }
	                    break;

                    case 35:
                        {
                            CMsgBox.sharedInst().Show("对不起，您的帐号已被手机冻结。");
                        }
                        break;

                    case 36://网吧账号IP不对
                        {
                            CMsgBox.sharedInst().Show("很抱歉，您的IP地址不符合网吧快速赛的要求。请选择其他房间游戏。");
                        }
                        break;

                    case 38://用户密码不正确
                        {
                            CMsgBox.sharedInst().Show("您的安全口令不正确，请重新登录！");
                        }
                        break;

                    case 40:
                        {
                            CMsgBox.sharedInst().Show("您的帐号正在游戏中，重入时版本不能兼容！");
                        }
                        break;

	                default:
	                    {
	                        CMsgBox.sharedInst().Show("未知错误编号:[A" + msgRes.cResult + "]，请联系客服。");
	                    }
	                    break;
	
	            }
			}
			else 
			{
	            // Same actions as above for 0 and 17, minus the message boxes for failure codes.
	            switch(msgRes.cResult)
	            {
	                case 0:
	                {
	                    CallAuthenOK(msgRes);
	                }
	                break;
	                case 17:
	                {
	                    CheckAccountLocked(msgRes);
					}
	                break;
	            }
			}
            
            // Runs for every nonzero code, including 17, after any message box or redirect has
            // been started.
            if (msgRes.cResult != 0)
                CallAuthenFailed(msgRes);
        }
		
		
		public virtual void CallAuthenFailed(AuthenResDef msgRes)
		{
			
		}
		
        public virtual void CallAuthenOK(AuthenResDef msgRes)
        {
            // All numeric reply fields arrive in network byte order and are converted before being
            // stored in AppInfo.
            AppInfo.m_iPlayNum = IPAddress.NetworkToHostOrder(msgRes.iPlayNum);
            AppInfo.m_iMinPoint = IPAddress.NetworkToHostOrder(msgRes.iMinPoint);
            AppInfo.m_iMaxPoint = IPAddress.NetworkToHostOrder(msgRes.iMaxPoint);
            AppInfo.m_iBasePoint = IPAddress.NetworkToHostOrder(msgRes.iBasePoint);
            AppInfo.m_iMinTime = IPAddress.NetworkToHostOrder(msgRes.iMinTime);
            AppInfo.m_iMaxTime = IPAddress.NetworkToHostOrder(msgRes.iMaxTime);
            AppInfo.m_iServerTime = IPAddress.NetworkToHostOrder(msgRes.iServerTime);
            AppInfo.m_iTableMoney = IPAddress.NetworkToHostOrder(msgRes.iCompeteInfo);

			
            // The reply's own player record is copied into server-seat buffer 0 and placed at
            // client slot 1, the local player's slot.
            m_sPlayerNode[0].CopyFrom(msgRes.PlayerInfo);

            //临时自己先出现在0号位, 等PlayerInfoRes后才会更新
            m_sTableItem.SetPlayerNode(1, m_sPlayerNode[0]);
            // Marking the seat as unknown makes HandlePlayerInfo snapshot this slot as empty, so
            // the first full seat list reports the local player as entering.
            m_sPlayerNode[0].cTableNumExtra = -1;
            // The secondary stack, when present, connects through the same proxy to the same host,
            // one port above the game-server port.
            if (m_sAllStack != null)
            {
                CTcpClient tcpClient = m_sAllStack.GetTcpClient();
                tcpClient.SetProxyInfo(m_sConnector.ServerSocket.GetProxyInfo());
                // Example: a game server on port 8000 puts this client on port 8001; the cast to
                // ushort wraps 65535 + 1 to 0.
                tcpClient.Connect(m_sConnector.ServerSocket.GetHost(), (ushort)(m_sConnector.ServerSocket.GetPort() + 1));
            }
        }
		
		public virtual void CheckAccountLocked(AuthenResDef msgRes)
		{
            // The game-server socket is closed and, after a short pause, its queued messages are
            // cleared, so stale traffic is not handled after a redirect.
            m_sConnector.ServerSocket.DisConnect();
			
			//先需要断开，才可清空以前的数据...
			System.Threading.Thread.Sleep(50);
			
			m_sConnector.ServerSocket.ClearMsg();

            //有cid则为大厅状态  无cid为游戏房间状态
            int iCentServerId = IPAddress.NetworkToHostOrder(msgRes.iCenterServerID);
            int iPlayServerID = IPAddress.NetworkToHostOrder(msgRes.iServerID);
            // A center-server ID unknown to RoomInfo means the account is held in another game,
            // not another room of this one.
            HttpServerInfoDef pInfo = RoomInfo.GetServerInfoByID(iCentServerId);
            if (pInfo == null)
            {
                //在其他游戏
                CallAccountInOtherGame(iCentServerId, iPlayServerID);
                return;
            }
            
            else
            {
                int iIfFree = RoomInfo.GetIfFreeRoomByServerId(iCentServerId);

                // The subclass confirms the move; only then is the play-server ID saved and the
                // center server at the listed address and port connected.
                if (CallWillEnterOtherRoom(iIfFree, iCentServerId, msgRes.iServerID))
                {
                    //记录进入房间ID
                    m_sConnector.SetPlayServerID(msgRes.iServerID);
					
                    // The server's IP integer is passed to IPAddress as stored, and its dotted
                    // string form is used for the connect.
                    IPAddress serverIp = new IPAddress(pInfo.iGameServerIP);
                    m_sConnector.ConnectCentServer(serverIp.ToString(), pInfo.iGameServerPort);
                }
            }
		}
		
		public virtual void HandleSitDownRes(byte[] pMsg, int iLen)
		{
            int iOffset = 0;
            SitDownResDef msgRes = XConvert.ToObject<SitDownResDef>(pMsg, ref iOffset);
			// Unlike authentication, sit-down success is result 1; any other value shows the code
			// prefixed with S and leaves the status unchanged.
			if(msgRes.cResult != 1) //失败
			{
					CMsgBox.sharedInst().Show("入座异常!编号:[S"+msgRes.cResult+"]，请联系客服。");
					return;
			}
			
            // The server seat is saved globally, the status moves to 2, and a ready request is
            // sent at once with no extra user step.
            AppInfo.g_cTableNumExtra = msgRes.cTableNumExtra;
            SetGameStatus(2);
			
            SendReadyReq();
		}
		
		
        public virtual void HandleLotteryBringNotice(byte[] pMsg, int iLen)
        {
            ActivityMsgNoticeClientDef msgRes = XConvert.ToObject<ActivityMsgNoticeClientDef>(pMsg);

            // Types 1 and 4 replace the activity-coin count with the received value and fire the
            // hook with bInit true.
            if (msgRes.iType == 1 || msgRes.iType == 4)		//进入彩金场 和 重新获得彩金 不是登录
            {
                AppInfo.SetActCoinNum(msgRes.iGetNum);
                CallActCoinAdded(msgRes.iGetNum,true);
            }
            else if (msgRes.iType == 3 || msgRes.iType == 5)	//服务器消息均显示
            {
            	// Types 3 and 5 add to the count; with 10 held and iGetNum 5 the new count is 15.
            	// Any other type changes nothing and fires no hook.
            	AppInfo.SetActCoinNum( msgRes.iGetNum + AppInfo.GetActCoinNum());
                CallActCoinAdded(msgRes.iGetNum,false);
            }        
        }

        public virtual void CallActCoinAdded(int iGetNum, bool bInit)
        {
        }

        public virtual void HandleReadyNotice(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            ReadyNoticeDef msgRes = XConvert.ToObject<ReadyNoticeDef>(pMsg, ref iOffset);
			
			// Server seats are converted to client slots relative to the local player's seat in
			// slot 1, using the game's player count.
			int index = TableItemBase.Server2ClientSeat(m_sTableItem.GetPlayerNode(1).cTableNumExtra, GetMaxPlayers(), msgRes.cTableNumExtra);
            PlayerNodeBase node = m_sTableItem.GetPlayerNode(index);
            if (node != null)
            {
                node.cIfReady = 1;
                // The ready count rises only for an occupied slot, but CallReadyOK fires for the
                // slot either way.
                m_sTableItem.m_iReadyPlayerNum++;
            }

            CallReadyOK(index);
        }

        public virtual void HandlePropInfo(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            // The header gives iNum records that follow back to back from the same offset; each
            // decode advances iOffset to the next.
            UserPropInfoResRadiusDef msgRes = XConvert.ToObject<UserPropInfoResRadiusDef>(pMsg, ref iOffset);
            for (int i = 0; i < msgRes.iNum; i++)
            {
                PropInfoMDef propInfo = XConvert.ToObject<PropInfoMDef>(pMsg, ref iOffset);
                // A duplicate prop ID is logged and skipped, so the first record for an ID wins.
                if (m_mapProps.ContainsKey(propInfo.iPropID))
                {
                    Logger.Log("prop id conflict, id(" + propInfo.iPropID + ").");
                    continue;
                }

                m_mapProps.Add(propInfo.iPropID, propInfo);
            }
            CallPropInfoSucceed();
        }

        public virtual void HandleUpdatePropInfo(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            ClientUpdateUserPropDef msgRes = XConvert.ToObject<ClientUpdateUserPropDef>(pMsg, ref iOffset);
            // Type 1 adds a prop or merges into an existing one; type 2 consumes a count; type 3
            // removes the prop outright.
            if (msgRes.iType == 1)
            {
                if (!m_mapProps.ContainsKey(msgRes.propInfo.iPropID))
                    m_mapProps.Add(msgRes.propInfo.iPropID, msgRes.propInfo);
                else
                {
                    // Merging adds the quantity but overwrites the used count and last time with
                    // the server's values.
                    m_mapProps[msgRes.propInfo.iPropID].iPropNum += msgRes.propInfo.iPropNum;
                    m_mapProps[msgRes.propInfo.iPropID].iPropUsed = msgRes.propInfo.iPropUsed;
                    m_mapProps[msgRes.propInfo.iPropID].iLastTime = msgRes.propInfo.iLastTime;
                }
            }
            else if (msgRes.iType == 2)
            {
                if (m_mapProps.ContainsKey(msgRes.propInfo.iPropID))
                {
                    PropInfoMDef propInfo = m_mapProps[msgRes.propInfo.iPropID];
                    // Example: holding 5 and consuming 2 leaves 3 with refreshed times; consuming
                    // 5 or more removes the entry.
                    propInfo.iPropNum -= msgRes.propInfo.iPropNum;
                    if (propInfo.iPropNum <= 0)
                        m_mapProps.Remove(propInfo.iPropID);
                    else
                    {
                        propInfo.iLastTime = msgRes.propInfo.iLastTime;
                        propInfo.iPropUsed = msgRes.propInfo.iPropUsed;
                    }
                }
            }
            else if (msgRes.iType == 3)
            {
                if (m_mapProps.ContainsKey(msgRes.propInfo.iPropID))
                    m_mapProps.Remove(msgRes.propInfo.iPropID);
            }
            // The change hook fires for every update type, including unknown types and props that
            // were not held.
            CallPropInfoChanged(msgRes.propInfo.iPropID);
        }

        public virtual void HandlePlayerInfo(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            PlayerInfoNoticeDef msgRes = XConvert.ToObject<PlayerInfoNoticeDef>(pMsg, ref iOffset);
			
            int iMax = GetMaxPlayers();
			
            //保存下旧数据
            int[] iOldUserIds = new int[iMax];
            // User IDs per client slot are snapshotted before the refresh; a slot with a negative
            // seat counts as empty (ID 0).
            for (int i = 0; i < iMax; i++)
            {
                PlayerNodeBase node = m_sTableItem.GetPlayerNode(i);
                if (node == null || node.cTableNumExtra < 0)
                    iOldUserIds[i] = 0;
                else
                    iOldUserIds[i] = node.iUserID;
            }
			
            for (int i = 0; i < iMax; i++)
            {
                // The whole server-seat buffer is cleared, so seats absent from this message end
                // up empty.
                m_sPlayerNode[i].Clear();
            }

            Debug.Log("player num:  " + msgRes.cPlayerNum);
            int num = 0;
            m_sTableItem.m_iReadyPlayerNum = 0;
            for (int i = 0; i < msgRes.cPlayerNum; i++)
            {
                PlayerInfoResExtraDef playerInfo = XConvert.ToObject<PlayerInfoResExtraDef>(pMsg, ref iOffset);
				
				if(playerInfo.cTableNumExtra == -1)  //玩家没入座
					continue;
				
                // Each seated record is written into the buffer at its server seat number;
                // unseated records (seat -1) are skipped.
                m_sPlayerNode[playerInfo.cTableNumExtra].CopyFrom(playerInfo);
                if (playerInfo.cIfReady == 1)
                    m_sTableItem.m_iReadyPlayerNum++;
                num++;
            }

            m_sTableItem.m_iNowPlayerNum = num;
            m_sTableItem.ClearPlayerNetStatus();

            // The table item rebuilds its client slots from the server-seat buffer, after net
            // status is cleared and the counts are set.
            m_sTableItem.FillPlayerNode(GetMaxPlayers(), m_sPlayerNode);
			
            //对比新老数据
            int[] iNewUserIds = new int[iMax];
            // Client slots are read again after the refresh so old and new occupants can be
            // compared slot by slot.
            for (int i = 0; i < iMax; i++)
            {
                PlayerNodeBase node = m_sTableItem.GetPlayerNode(i);
                if (node == null)
                    iNewUserIds[i] = 0;
                else
                    iNewUserIds[i] = node.iUserID;
            }
			int iMySelfUserId = AppInfo.GetUserID();

            // Changes involving the local player are reported first, so the game sees its own
            // arrival or departure before other players'.
            for (int i = 0; i < iMax; i++)
            {
                if (iOldUserIds[i] != iNewUserIds[i])
                {
					// A slot that went from empty to a user reports entry, from a user to empty
					// reports leaving, and a swap reports leave then enter; new occupants already
					// ready also raise CallReadyOK.
					if((iOldUserIds[i] == iMySelfUserId) || (iNewUserIds[i] == iMySelfUserId))
					{
	                    if (iOldUserIds[i] == 0)
	                    {
	                        CallPlayerChanged(i, true);
	                        if(GetPlayerNode(i)!= null && GetPlayerNode(i).cIfReady  != 0)
	                            CallReadyOK(i);
	                    }
	                    else if (iNewUserIds[i] == 0)
	                        CallPlayerChanged(i, false);
	                    else
	                    {
	                        CallPlayerChanged(i, false);
	                        CallPlayerChanged(i, true);
	                        if(GetPlayerNode(i)!= null && GetPlayerNode(i).cIfReady  != 0)
	                            CallReadyOK(i);
	                    }					
					}		
                }
            }

            // Second pass reports the same kinds of change for slots where neither the old nor the
            // new occupant is the local player.
            for (int i = 0; i < iMax; i++)
            {
                if (iOldUserIds[i] != iNewUserIds[i])
                {
					if((iOldUserIds[i] != iMySelfUserId) && (iNewUserIds[i] != iMySelfUserId))
					{
	                    if (iOldUserIds[i] == 0)
	                    {
	                        CallPlayerChanged(i, true);
	                        if(GetPlayerNode(i)!= null && GetPlayerNode(i).cIfReady  != 0)
	                            CallReadyOK(i);
	                    }
	                    else if (iNewUserIds[i] == 0)
	                        CallPlayerChanged(i, false);
	                    else
	                    {
	                        CallPlayerChanged(i, false);
	                        CallPlayerChanged(i, true);
	                        if(GetPlayerNode(i) != null && GetPlayerNode(i).cIfReady  != 0)
	                            CallReadyOK(i);
	                    }		
					}
                }
            }

        }

        public virtual void HandleAginLoginNotice(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            LoginAgainNoticeDef msgRes = XConvert.ToObject<LoginAgainNoticeDef>(pMsg, ref iOffset);
			
			// Another player's reconnect clears that client slot's offline flag and type, then
			// fires both the reconnect and online-status hooks.
			int index = TableItemBase.Server2ClientSeat(m_sTableItem.GetPlayerNode(1).cTableNumExtra, GetMaxPlayers(), msgRes.cTableNumExtra);
            m_sTableItem.m_bOffLine[index] = false;
            m_sTableItem.m_cOffLineType[index] = 0;

            CallOtherAgainLoginNotice(index);
			CallOnlineStatusChanged(index);
        }

        public virtual void HandleWaitLoginNotice(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            WaitLoginAgianNoticeDef msgRes = XConvert.ToObject<WaitLoginAgianNoticeDef>(pMsg, ref iOffset);
			
			int index = TableItemBase.Server2ClientSeat(m_sTableItem.GetPlayerNode(1).cTableNumExtra, GetMaxPlayers(), msgRes.cTableNumExtra);
            // The slot is marked offline with the server's disconnect type; only the status hook
            // fires, with no reconnect notice.
            m_sTableItem.m_bOffLine[index] = true;
            m_sTableItem.m_cOffLineType[index] = msgRes.cDisconnectType;
			
			CallOnlineStatusChanged(index);
        }

        public virtual void HandleEscapeNotice(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            EscapeNoticeLiteDef msgRes = XConvert.ToObject<EscapeNoticeLiteDef>(pMsg, ref iOffset);
            // The user ID arrives in network byte order; a user not found on the table (index -1)
            // is ignored.
            int iUserId = IPAddress.NetworkToHostOrder(msgRes.iUserID);
            int index = m_sTableItem.GetIndexByID(iUserId);
            if (index == -1)
                return;
			
			// Client slot 1 is the local player, so this branch clears the whole table and players
			// before telling the game.
			if(index == 1)  //退出
			{
				//清楚自己的状态
                m_sTableItem.Clear();
				m_sTableItem.ClearPlayers();
                CallPlayerChanged(index, false);

                EscapeType eEscapeType = (EscapeType)msgRes.cType;
                switch (eEscapeType)
                {
                    case EscapeType.ET_CLOSE_CLIENT:
                        if (Application.platform == RuntimePlatform.WindowsPlayer)
                        {
                            // For a closed client on the Windows player, a float of experience is
                            // read right after the decoded struct and handed to the lobby.
                            float fAddExp = BitConverter.ToSingle(pMsg, iOffset);
                            Logger.Log("Escape Exp: " + fAddExp);
                            Win32Msg.RetrieveExpToLobby(fAddExp);
                        }
                        break;
                }
                CallSelfEscapeNotice(eEscapeType);
			}
			else
			{
				//移除退出该玩家
	            GetPlayerNode(index).Clear();
	            m_sTableItem.SetPlayerNode(index, null);

                //重新计算入座人数和准备人数
	            m_sTableItem.m_iReadyPlayerNum = 0;
	            m_sTableItem.m_iNowPlayerNum = 0;
	            // After the leaver's slot is emptied, seated and ready counts are recounted from
	            // all client slots rather than decremented.
	            for (int i = 0; i < GetMaxPlayers(); i++)
	            {
	                PlayerNodeBase node = GetPlayerNode(i);
	                if (node != null)
	                {
	                    m_sTableItem.m_iNowPlayerNum++;
	                    if (node.cIfReady == 1)
	                        m_sTableItem.m_iReadyPlayerNum++;
	                }
	            }
				
	            CallPlayerChanged(index, false);	
			}  
        }

        public virtual void HandleServerOtherInfo(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            ServerOrtherInfoDef msgRes = XConvert.ToObject<ServerOrtherInfoDef>(pMsg, ref iOffset);
			m_iServerVer = msgRes.iServerVer;
        }
        
		public virtual void HandleGameResultMsg(byte[] pMsg, int iLen)
		{
			
		}

        public virtual void SendAuthenMsg()
        {
            AuthenReqDef msgReq = new AuthenReqDef();
            // The user ID is sent in network byte order; the room number, server ID and net flag
            // are fixed at 1, 0 and 0.
            msgReq.iUserID = IPAddress.HostToNetworkOrder(AppInfo.GetUserID());
            msgReq.szUserToken = AppInfo.GetToken();
            msgReq.szVersionNum = AppInfo.GetClientVer();
            msgReq.cNowVerType = AppInfo.GetVerType();
            msgReq.cRoomNum = 1;
            msgReq.iServerID = 0;
            msgReq.cNetFlag = 0;
            // Login type marks the platform: 2 for Android, 1 for iPhone and 0 for everything
            // else.
            if (Application.platform == RuntimePlatform.Android)
                msgReq.cLoginType = 2;
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                msgReq.cLoginType = 1;
            else
                msgReq.cLoginType = 0;

            Logger.LogDebug("SendAuthenMsg() " + AppInfo.GetUserID());
            m_sConnector.ServerSocket.Send(225, msgReq);
        }


        public void SendSitdownReq(int iType)
        {
            // The status is set to 1 before the request goes out, so it reads as seated but not
            // yet at the table while the reply is pending.
            SetGameStatus(1);

            SitDownReqDef msgReq = new SitDownReqDef();
            msgReq.iSitType = iType;

            Logger.LogDebug("SendSitdownReq(): type=" + iType);
            m_sConnector.ServerSocket.Send(226, msgReq);
        }

        public void SendReadyReq()
        {
            ReadyReqDef msgReq = new ReadyReqDef();

            Logger.LogDebug("SendReadyReq()");
            m_sConnector.ServerSocket.Send(227, msgReq);
        }

        public void SendEscapeReq(EscapeType eReqCode)
        {
            EscapeReqDef msgReq = new EscapeReqDef();
            msgReq.cType = (sbyte)eReqCode;
            m_sConnector.ServerSocket.Send(228, msgReq);
        }

        public void SendKeepAlive()
        {
            KeepAliveDef msgReq = new KeepAliveDef();
            m_sConnector.ServerSocket.Send(224, msgReq);
        }

        public virtual TableItemBase GenNewTableItem()
        {
            return new TableItemBase();
        }

        public virtual PlayerNodeBase GenNewPlayerNode()
        {
            return new PlayerNodeBase();
        }

        public virtual ServerConnector GenServerConnector()
        {
            return new ServerConnector();
        }

        public virtual int[] GetNoLockMsgType()
        {
            return null;
        }

        public virtual AllStackBase GenAllStack()
        {
            return new AllStackBase(this);
        }

        /// <summary>
        /// Default for types HandleMsg does not route: logs the type in hex and reports the message
        /// as unhandled.
        /// </summary>
        public virtual bool HandleOtherMsg(int iMsgType, object pMsg, int iMsgLen)
        {
            Logger.Log("unknown msg recved, type(" + iMsgType.ToString("X2") + ").");
            return false;
        }

        public virtual void CallSitdownOK()
        {

        }

        public virtual void CallReadyOK(int iClientIndex)
        {

        }

        public virtual void CallPlayerChanged(int iClientIndex, bool bEnter)
        {

        }


        public virtual void CallSelfEscapeNotice(EscapeType eEscapeType)
        {

        }
		
		
		public virtual void CallPropInfoSucceed()
		{
		}
		
		public virtual void CallPropInfoChanged(int iPropID)
		{
		}
		
		public virtual void CallOtherAgainLoginNotice(int iClientIndex)
		{
		}
		
		public virtual void CallOnlineStatusChanged(int iClientIndex)
		{
		}

        //player在其他游戏中有通知
        public virtual void CallAccountInOtherGame(int iCentServerID, int iServerID)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                Win32Msg.RetrieveGameInfoToLobby(iServerID, iCentServerID);
                Application.Quit();
            }
            else
            {
                CMsgBox.sharedInst().Show("您的帐号在其它游戏中。");
            }
        }
        #region override
        /// <summary>
        /// Message type -1 carries a NetErrorStatus instead of a byte array and is routed to
        /// HandleStatus; every other type is cast to byte[] before its handler.
        /// </summary>
        public bool HandleMsg(int iClientID, int iMsgType, object pMsg, int iMsgLen)
        {
            // Returns true for each type handled here; unknown types return whatever
            // HandleOtherMsg returns, false by default.
            if (iMsgType == -1)
            {
                HandleStatus(iClientID, (NetErrorStatus)pMsg);
                return true;
            }
            switch (iMsgType)
            {
                case 232:
                    HandleAuthenRes((byte[])pMsg, iMsgLen);
                    break;

                case 233:
                    HandleSitDownRes((byte[])pMsg, iMsgLen);
                    break;

                case 209:
                    HandleReadyNotice((byte[])pMsg, iMsgLen);
                    break;

                case 208:
                    HandlePlayerInfo((byte[])pMsg, iMsgLen);
                    break;
                case 158:
                    HandlePropInfo((byte[])pMsg, iMsgLen);
                    break;
                case 177:
                    HandleUpdatePropInfo((byte[])pMsg, iMsgLen);
                    break;

                case 235:
                    HandleAgainLoginRes((byte[])pMsg, iMsgLen);
                    break;

                case 212:
                    HandleAginLoginNotice((byte[])pMsg, iMsgLen);
                    break;

                case 211:
                    HandleWaitLoginNotice((byte[])pMsg, iMsgLen);
                    break;

                case 210:
                    HandleEscapeNotice((byte[])pMsg, iMsgLen);
                    break;

                case 127:
                    HandleServerOtherInfo((byte[])pMsg, iMsgLen);
                    break;

				case 237:
					HandleGameResultMsg((byte[])pMsg, iMsgLen);        
                    break;
                case 193:    //彩金抽奖
                    HandleLotteryBringNotice((byte[])pMsg, iMsgLen);
                    break;
                default:
                    return HandleOtherMsg(iMsgType, pMsg, iMsgLen);
            }

            return true;

        }

        /// <summary>
        /// Maps connection status to the connect and disconnect handlers; other statuses are
        /// ignored.
        /// </summary>
        public void HandleStatus(int iClientID, NetErrorStatus status)
        {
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

        /// <summary>
        /// Order matters: nodes and table come first, the old connector is closed before its
        /// replacement is made, and the stack is built last because GenAllStack receives this
        /// object.
        /// </summary>
        public virtual void Initialise()
        {
			m_sPlayerNode = new PlayerNodeBase[MAX_PLAYERS];
			for(int i = 0; i < MAX_PLAYERS; i ++)
			{
				m_sPlayerNode[i] = GenNewPlayerNode();
				m_sPlayerNode[i].Clear();
			}

            m_sTableItem = GenNewTableItem();
            m_sTableItem.Clear();

            if (m_sConnector != null)
            {
                m_sConnector.ServerSocket.DisConnect();
            }
            // The new connector is tagged as client 1 and given this logic object.
            m_sConnector = GenServerConnector();
            m_sConnector.ServerSocket.SetClientID(1);
            m_sConnector.SetGameLogic(this);

            m_sAllStack = GenAllStack();
        }

        public AllStackBase GetAllStack()
        {
            return m_sAllStack;
        }

        public int GetServerVer()
        {
            return m_iServerVer;
        }

        public ServerConnector GetConnector() {    return m_sConnector;    }

        public void CentServerStart(string ip, ushort port)
        {
            // Resetting the keep-alive time lets the first keep-alive go out once an interval has
            // passed on the new connection.
            m_iLastKeepAliveTM = 0;

            m_sConnector.ConnectCentServer(ip, port);
        }

        public virtual void LoopLogic()
        {
            if (m_sConnector != null && m_sConnector.ServerSocket != null)
            {
                // Both sockets are pumped each call; received messages are handled on this
                // caller's thread through HandleMsg.
                m_sConnector.ServerSocket.PumpMsg();
                m_sConnector.CentServerSocket.PumpMsg();

                if (m_sConnector.ServerSocket.IsConnect())
                {
                    // A keep-alive is sent only while the game socket is connected and more than
                    // the interval has passed; with 30 s, last sent at 100 and now 131, it sends
                    // and stores 131.
                    if (Time.realtimeSinceStartup - m_iLastKeepAliveTM > m_iKeepAliveInterval)
                    {
                        SendKeepAlive();
                        m_iLastKeepAliveTM = (int) Time.realtimeSinceStartup;
                    }
                }
            }
            if (m_sAllStack != null)
            {
                m_sAllStack.LoopLogic();
            }
        }
        #endregion
    }
}
