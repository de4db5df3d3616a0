/*
 * Drives the client side of a five-seat card table. It connects to one game server and receives
 * decoded protocol messages. It copies their fields into the shared LRTableItem and LRPlayerNode
 * objects, then tells GameController, LobbyController and LRGameRecorderAdapter what to show. Game
 * messages arrive through HandleOtherMsg or base-class overrides and are parsed with XConvert.
 * Server seat numbers are turned into client indices with Server2ClientSeat before any
 * client-indexed table array is touched, and the local player is read from client index 1. Many
 * handlers branch on GameInfo.iRoomType, which HandleRoomInfoServer sets to 0 or 1, so they act on
 * whatever mode was stored last. Several handlers call LockMsg(true) on the socket while a
 * sequence plays, outgoing requests are small message structs sent through the same connector, and
 * sharedInst only returns the instance once Initialise has run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Net;

using NetComm.GameLogic;
using NetComm.CTcpBaseMsg;
using CTcpBaseMsg = NetComm.CTcpBaseMsg;
using Utilities;

namespace Game
{
	/// <summary>
	/// Game-specific layer over GameLogicBase: overrides the base callbacks and adds handlers for
	/// the message types routed through HandleOtherMsg.
	/// </summary>
	public class LRGameLogic : GameLogicBase
	{	
		/// <summary>
		/// Singleton reference; it stays null until Initialise assigns it, so sharedInst returns
		/// null before that call.
		/// </summary>
		static LRGameLogic m_pSelf = null;
		/// <summary>
		/// Runner whose AddAutoChangeTable and RemoveAutoChangeTable calls CheckReadyPlayerNum
		/// drives; it is also handed out by GetRunner.
		/// </summary>
		protected GameLogicRunner m_pRunner;
		public LRGameLogic(GameLogicRunner runner)
        {
			m_pRunner = runner;
		}
		public static LRGameLogic sharedInst()
		{
			return m_pSelf;
		}
		
		/// <summary>
		/// Replaces the connector's server list with this single address and then connects to entry
		/// 0, which is the entry just added.
		/// </summary>
		public void ConnectServer(String ip,UInt16 port)
		{
			m_sConnector.ClearServers();
			m_sConnector.AddServer(ip,port);
			m_sConnector.ConnectServer(0);
		}
		
		public void CloseServer()
		{
			m_sConnector.ServerSocket.DisConnect();
		}
		
		/// <summary>
		/// The casts in GetLRPlayerNode and m_SelfPlayerNode only succeed for nodes that were
		/// created through this override.
		/// </summary>
		public override PlayerNodeBase GenNewPlayerNode()
		{
			return new LRPlayerNode();
		}
		/// <summary>
		/// The local player's node, always client index 1; HandleGameResultMsg also treats index 1
		/// as the local player.
		/// </summary>
		public LRPlayerNode m_SelfPlayerNode
		{
			get
			{
				return (LRPlayerNode)GetPlayerNode(1);				
			}
		}
		public LRPlayerNode GetLRPlayerNode(int iIndex)
		{
			return (LRPlayerNode)GetPlayerNode(iIndex);
		}
		/// <summary>
		/// The cast in m_TableItem only succeeds if the base table item was created through this
		/// override.
		/// </summary>
		public override TableItemBase GenNewTableItem()
		{
			return new LRTableItem();
		}
		public LRTableItem m_TableItem
		{
			get{
				return (LRTableItem)(m_sTableItem);
			}
		}
		
		/// <summary>
		/// Routes game-specific message types to their handlers, with each case casting the payload
		/// to byte[] and passing the length along. Types 213, 238 and 236 are matched by literal
		/// value, and unknown types are only logged. Every path returns false.
		/// </summary>
		public override bool HandleOtherMsg(int iMsgType,object pMsg,int iMsgLen)
		{
			switch(iMsgType)
			{
			case Msg.GET_POINT_SERVER_MSG:
				HandleGetPointServer((byte[])pMsg,iMsgLen);
				break;
			case Msg.SEND_GAME_NUMER_MSG:
				HandleSendGameNumServer((byte[])pMsg,iMsgLen);
				break;
			case Msg.POINT_DEMAND_SERVER_MSG:
				HandlePointDemandServer((byte[])pMsg,iMsgLen);
				break;
			case Msg.POINT_DEMAND_NOTICE_MSG:
				HandlePointDemandNotice((byte[])pMsg,iMsgLen);
				break;
			case Msg.DEAL_CARDS_SERVER_MSG:
				HandleDealCardsServer((byte[])pMsg,iMsgLen);
				break;
			case Msg.BASE_CARD_SERVER_MSG:
				HandleBaseCardServer((byte[])pMsg,iMsgLen);
				break;
			case Msg.SEE_CARDS_NOTICE_MSG:
				HandleSeeCardsNotice((byte[])pMsg,iMsgLen);
				break;
			case 213:
				HandleJackPotNotice((byte[])pMsg,iMsgLen);
				break;
			case Msg.URGR_CARD_MSG:
				HandleUrgrCard((byte[])pMsg,iMsgLen);
				break;
			case Msg.PLAYER_NICK_NAME_MSG:
				HandlePlayerNickName((byte[]) pMsg,iMsgLen);
				break;
			case 238:
				HandleGameBullNotice((byte[]) pMsg,iMsgLen);
				break;
			case 236:
				HandleKickOutServer((byte[]) pMsg,iMsgLen);
				break;
			case Msg.SEND_ROOM_INFO_MSG:
				HandleRoomInfoServer((byte[]) pMsg,iMsgLen);
				break;
			case Msg.PILLAGE_BANKER_NOTICE_MSG:
				HandlePillageBankerNotice((byte[]) pMsg,iMsgLen);
				break;
			case Msg.PILLAGE_BANKER_RESULT_SERVER_MSG:
				HandlePillageBankerResult((byte[]) pMsg,iMsgLen);
				break;
			case Msg.MI_PAI_NOTICE_MSG:
                HandleMiPaiNotice((byte[])pMsg, iMsgLen);
                break;
			case Msg.PILLAGE_BANKER_SERVER_MSG:
                HandlePillageBankerMultiple((byte[])pMsg, iMsgLen);
                break;
			default:
				Debug.Log("注意!!!!!未知的消息类型:"+iMsgType);
				break;
				
			}
			
			return false;
		}
		
		/// <summary>
		/// Shows a message box chosen by cType. Codes 12 and 13 show the same text, and any
		/// unlisted code falls to a generic text that appends the code number. No table or player
		/// state is changed here.
		/// </summary>
		public void HandleKickOutServer(byte[] pMsg,int iMsgLen)
		{
			KickOutServerDef pKickOutServerDef = XConvert.ToObject<KickOutServerDef>(pMsg);
			NGUILogger.Log("服务器踢人通知 ,原因:"+pKickOutServerDef.cType);
			switch (pKickOutServerDef.cType)
			{
				case 3:
		            UIComm.CMsgBox.sharedInst().Show("星点不够在该房间继续游戏!");
		            break;
			    case 4:
		            UIComm.CMsgBox.sharedInst().Show("您被管理员踢出!");
		            break;
			    case 8:
		            UIComm.CMsgBox.sharedInst().Show("您带的星点或元宝过多!");
		            break;
			    case 9:
		            UIComm.CMsgBox.sharedInst().Show("帐号异常!");
		            break;
			    
			    case 11:
		            UIComm.CMsgBox.sharedInst().Show("上级代理被禁!");
		            break;
			    case 12:
		            UIComm.CMsgBox.sharedInst().Show("您的帐号已在别处登录,请重新登陆大厅!");
		            break;
			    case 13:
		            UIComm.CMsgBox.sharedInst().Show("您的帐号已在别处登录,请重新登陆大厅!");
		            break;
			    case 19:
		            UIComm.CMsgBox.sharedInst().Show("该房间已被关闭!");
		            break;
			    case 21:
		            UIComm.CMsgBox.sharedInst().Show("决赛已经结束,请等待决赛结果!");
		            break;
			    case 22:
		            UIComm.CMsgBox.sharedInst().Show("您已完成决赛局数,请于22:10后在比赛专区中查看您的名次!");
		            break; 
			    case 29:
		            UIComm.CMsgBox.sharedInst().Show("您已经完成PK比赛的局数,请等待结果!");
		            break;
			    default:
		            UIComm.CMsgBox.sharedInst().Show("帐号异常:"+pKickOutServerDef.cType);
		            break;
			}
		}
		
		/// <summary>
		/// After base processing, copies every known prop count from GameInfo into PropProperty and
		/// then tells the lobby to add the props.
		/// </summary>
		public override void CallPropInfoSucceed()
		{
			base.CallPropInfoSucceed();
			List<CTcpBaseMsg.PropInfoMDef> props=new List<CTcpBaseMsg.PropInfoMDef>();	
			// Infos are gathered first and applied in a second loop. If AddPropNum writes to
			// PropNums, calling it inside this foreach would change the dictionary while its Keys
			// are enumerated, which throws.
			foreach (int iPropItemID in PropProperty.PropNums.Keys)
			{
				CTcpBaseMsg.PropInfoMDef itemInfo = GameInfo.GetInstance().GetPropInfo(iPropItemID);
				// IDs for which GameInfo has no info are skipped rather than added with a count of
				// zero.
				if (null == itemInfo)
					continue;	
				props.Add(itemInfo);
			}
			
			for (int i=0;i<props.Count;i++)
			{
				PropProperty.AddPropNum(props[i].iPropID,props[i].iPropNum);
			}
			LobbyController.GetInstance().AddProp();
		}
		/// <summary>
		/// A prop with no info is reported to the bag as a count of 0.
		/// </summary>
		public override void CallPropInfoChanged(int iPropID)
		{
			CTcpBaseMsg.PropInfoMDef itemInfo = GetPropInfo(iPropID);
			LobbyController.GetInstance().UpdateBagNum(iPropID, null == itemInfo ? 0 : itemInfo.iPropNum);
		}
        /// <summary>
        /// Runs the base bookkeeping first. On enter, a player who is already flagged ready when
        /// seated also gets the ready marker. On leave, the readiness check runs again because the
        /// present and ready counts may have crossed a threshold.
        /// </summary>
        public override void CallPlayerChanged(int iClientIndex, bool bEnter)
        {
            base.CallPlayerChanged(iClientIndex, bEnter);
            if (bEnter)
            {
                GameController.GetInstance().AddPlayer(iClientIndex);
                if (m_TableItem.GetPlayerNode(iClientIndex).cIfReady == 1)
                    GameController.GetInstance().AddReadyOK(iClientIndex);
            }
            else
            {
				GameController.GetInstance().RemovePlayer(iClientIndex);
                CheckReadyPlayerNum(iClientIndex);
            
			}
        }
		/// <summary>
		/// Base handling runs before the readiness check, which reads m_iReadyPlayerNum; the ready
		/// marker is added after the check.
		/// </summary>
		public override void CallReadyOK(int iClientIndex)
	    {
	    	base.CallReadyOK(iClientIndex);
			NGUILogger.Log("CallReadyOK",iClientIndex);
	        CheckReadyPlayerNum(iClientIndex);
			GameController.GetInstance().AddReadyOK(iClientIndex);
	    }
		
		/// <summary>
		/// Shows or clears the offline marker for that client index according to m_bOffLine, after
		/// the base class has processed the change.
		/// </summary>
		public override void CallOnlineStatusChanged(int iClientIndex)
		{
	    	base.CallOnlineStatusChanged(iClientIndex);
	        if (m_TableItem.m_bOffLine[iClientIndex])
                GameController.GetInstance().AddPlayerLineOff(iClientIndex);
            else
                GameController.GetInstance().RemovePlayerLineOff(iClientIndex);
		}
        /// <summary>
        /// Decides, from the present and ready counts, whether to start the round, show a
        /// countdown, or show waiting. It also decides whether the auto-change-table timer on the
        /// runner should be armed.
        /// </summary>
        private void CheckReadyPlayerNum(int iClientIndex)
        {
			NGUILogger.Log("CheckReadyPlayerNum m_iNowPlayerNum:"+m_TableItem.m_iNowPlayerNum+" m_iReadyPlayerNum:"+m_TableItem.m_iReadyPlayerNum);
            // Room mode 1 needs at least 4 ready players for the countdown and mode 0 at least 3.
            // Apart from that threshold the two branches are identical.
            if (GameInfo.GetInstance().iRoomType == 1)
            {
                // A full table of ready players starts the round at once: the auto-change timer is
                // dropped and the ready request is sent.
                if (this.m_TableItem.m_iReadyPlayerNum == GameConstant.PLAYER_NUM)
                {
                    m_pRunner.RemoveAutoChangeTable();
                    NGUILogger.Log("开始游戏 SendReadyReq");
                    SendReadyReq();
                }
                else if (this.m_TableItem.m_iReadyPlayerNum >= 4 && this.m_TableItem.m_iNowPlayerNum == this.m_TableItem.m_iReadyPlayerNum)
                {
                    GameController.GetInstance().RemoveWaiting();
                    m_pRunner.RemoveAutoChangeTable();
                    if (m_SelfPlayerNode.cIfReady == 1)
                    {
                        GameController.GetInstance().AddCountdown(iClientIndex);
                    }
                }
                else
                {
                    GameController.GetInstance().RemoveCountdown();
                    if (m_SelfPlayerNode.cIfReady == 1)
                        GameController.GetInstance().AddWaiting();
                    // The auto-change timer is armed only while the local player sits alone
                    // (m_iNowPlayerNum == 1); any other count cancels it.
                    if (this.m_TableItem.m_iNowPlayerNum != 1)
                        m_pRunner.RemoveAutoChangeTable();
                    else
                    {
						NGUILogger.Log("AddAutoChangeTable addddddd.m_iNowPlayerNum:"+m_TableItem.m_iNowPlayerNum+" m_iReadyPlayerNum:"+m_TableItem.m_iReadyPlayerNum);
                        m_pRunner.AddAutoChangeTable();
                    }
                }
            }
            else
            {
                if (this.m_TableItem.m_iReadyPlayerNum == GameConstant.PLAYER_NUM)
                {
                    m_pRunner.RemoveAutoChangeTable();
                    NGUILogger.Log("开始游戏 SendReadyReq");
                    SendReadyReq();
                }
                else if (this.m_TableItem.m_iReadyPlayerNum >= 3 && this.m_TableItem.m_iNowPlayerNum == this.m_TableItem.m_iReadyPlayerNum)
                {
                    GameController.GetInstance().RemoveWaiting();
                    m_pRunner.RemoveAutoChangeTable();
                    if (m_SelfPlayerNode.cIfReady == 1)
                    {
                        GameController.GetInstance().AddCountdown(iClientIndex);
                    }
                }
                else
                {
                    GameController.GetInstance().RemoveCountdown();
                    if (m_SelfPlayerNode.cIfReady == 1)
                        GameController.GetInstance().AddWaiting();
                    if (this.m_TableItem.m_iNowPlayerNum != 1)
                        m_pRunner.RemoveAutoChangeTable();
                    else
                    {
						NGUILogger.Log("AddAutoChangeTable addddddd.m_iNowPlayerNum:"+m_TableItem.m_iNowPlayerNum+" m_iReadyPlayerNum:"+m_TableItem.m_iReadyPlayerNum);
                        m_pRunner.AddAutoChangeTable();
                    }
                }
            }
			
			// Runs after every branch, including the one that sends the ready request.
			LRGameRecorderAdapter.GetInstance().FindDesk();
        }

        /// <summary>
        /// Reads playerNum PlayerInfoResExtraDef records back to back from pMsg, advancing the
        /// caller's offset so later reads stay aligned. Records are stored by server seat in
        /// m_sPlayerNode, and a record with seat -1 is read but skipped. The ready count is rebuilt
        /// from zero here. FillPlayerNode then places the nodes into the table after net status is
        /// cleared.
        /// </summary>
        public void HandleAgainLoginUpdatePlayerInfo(byte[] pMsg,int playerNum, ref int offset)
        {
            //更新玩家信息
            CTcpBaseMsg.PlayerInfoResExtraDef playerInfoDef;
            m_TableItem.m_iReadyPlayerNum = 0;
            for (int i = 0; i < playerNum; ++i)
            {
                // Each call advances offset past one record, so exactly playerNum records are
                // consumed whatever their seat values.
                playerInfoDef = XConvert.ToObject<CTcpBaseMsg.PlayerInfoResExtraDef>(pMsg, ref offset);
                if (playerInfoDef.cTableNumExtra != -1)
                {
                    m_sPlayerNode[playerInfoDef.cTableNumExtra].CopyFrom(playerInfoDef);
                    if (playerInfoDef.cIfReady == 1)
                        m_TableItem.m_iReadyPlayerNum++;
                    m_TableItem.m_iNowPlayerNum++;
                }
            }
            m_TableItem.ClearPlayerNetStatus();
            m_TableItem.FillPlayerNode(GetMaxPlayers(), m_sPlayerNode);
        }
		/// <summary>
		/// Rebuilds the whole table after a reconnect from one AgainLoginResDef followed by the
		/// player records. The player records must be parsed before any self-node field is read.
		/// m_iServerTime is stored before SetPlayerTotalIntegrals uses it as the timestamp.
		/// </summary>
		public override void HandleAgainLoginRes(byte[] pMsg,int iLen)
		{
			NGUILogger.Log("HandleAgainLoginRes!!!!!!!!!!!!!!!!!!!!");
			GameController.GetInstance().Initialise();
			SoundFactory.GetInstance().PlayBackSound(SoundFactory.BACK_MUSIC);
            int offset = 0;
            // After this read, offset points just past the header, so the player records parsed
            // next start at the right byte.
            AgainLoginResDef againLoginResDef = XConvert.ToObject<AgainLoginResDef>(pMsg, ref offset);
            HandleAgainLoginUpdatePlayerInfo(pMsg, againLoginResDef.cPlayerNum, ref offset);
            ////////////////////////////////////////network to host
            againLoginResDef.iServerTime = IPAddress.HostToNetworkOrder(againLoginResDef.iServerTime);

            AppInfo.m_iServerTime = againLoginResDef.iServerTime;
            // Prop ID 1 gets integral plus bank integral and prop ID 9999 gets money. The same
            // pair is set after authentication and after each result.
            PropProperty.AddPropNum(1, this.m_SelfPlayerNode.iIntegral + this.m_SelfPlayerNode.iBankIntergral);
            PropProperty.AddPropNum(9999, this.m_SelfPlayerNode.iMoney);

            // Only the node whose server seat matches the message seat gets min and max points;
            // the base point applies to the whole table.
            for (int i = 0; i < this.m_TableItem.m_pTablePlayer.Length; i++)
            {
                if (this.m_TableItem.m_pTablePlayer[i] != null && this.m_TableItem.m_pTablePlayer[i].cTableNumExtra == againLoginResDef.cTableNumExtra)
                {
                    LRPlayerNode lrplayerNode = this.GetLRPlayerNode(i);
                    m_TableItem.iBasePoint = againLoginResDef.iBasePoint;
                    lrplayerNode.iMinPoint = againLoginResDef.iMinPoint;
                    lrplayerNode.iMaxPoint = againLoginResDef.iMaxPoint;
                }
            }

            m_TableItem.iBoutNum = againLoginResDef.cBoutNum;
            m_TableItem.iLastBoutNum = againLoginResDef.cBoutNum;
            m_TableItem.ifAgainLoginGanme = true;
			m_TableItem.szGameNum = againLoginResDef.cGameNum;
            m_TableItem.iTotalBetMoney = againLoginResDef.iTotalPoint;
            m_TableItem.iBigPileJackAllNum = againLoginResDef.iBigPileJackAllNum;
            m_TableItem.iMaxWinChips = againLoginResDef.iMaxWinChips;
            m_TableItem.iFirstPointLimit = againLoginResDef.iFirstPointLimit;
            m_TableItem.cBaseType = againLoginResDef.cBaseType;
            m_TableItem.cGetJiShu = againLoginResDef.cIsGetJiShuEd;


            // A banker value of 100 or below 0 leaves iBanker unchanged. Any other value is a
            // server seat converted to a client index.
            if (againLoginResDef.cBanker != 100 && againLoginResDef.cBanker >= 0)
                m_TableItem.iBanker = TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, this.GetMaxPlayers(), againLoginResDef.cBanker);
			NGUILogger.Log("againLoginResDef.iGameState:"+againLoginResDef.iGameState,againLoginResDef.cBanker);
			
			m_TableItem.iGameState = againLoginResDef.iGameState;
			// Game state 6 sets ifAgainLoginAfterBase, and every state value is stored in
			// iGameState regardless.
			if(againLoginResDef.iGameState == 6)
				m_TableItem.ifAgainLoginAfterBase = true;
			// Exactly 4 jackpot type and percent entries are copied element by element.
			for (int i = 0; i < 4; i++)
			{
			 	m_TableItem.iBigPileJackType[i] = againLoginResDef.iBigPileJackType[i];
                m_TableItem.iBigPilePercent[i] = againLoginResDef.iBigPilePercent[i];
			}
			
            // Offline flags are indexed by server seat. An offline player gets iPunishNum = 1,
            // which the next loop turns into an entry in iLineOffPlayers.
            for (int i = 0; i < this.m_TableItem.m_pTablePlayer.Length; i++)
            {
                if (this.m_TableItem.m_pTablePlayer[i] != null && againLoginResDef.bOffLine[m_TableItem.m_pTablePlayer[i].cTableNumExtra] == 1)
                {
                    LRPlayerNode lrplayerNode = this.GetLRPlayerNode(i);
                    lrplayerNode.iPunishNum = 1;
                }
            }

            // Flat card bytes become per-seat rows of MAX_HAND_CARDS. IntsToInts below copies the
            // row at each player's server seat into that node.
            int[,] cards = NBConvert.SbytesToInts(againLoginResDef.cCards, GameConstant.MAX_HAND_CARDS);
            int[,] maxCards = NBConvert.SbytesToInts(againLoginResDef.cMaxCards, GameConstant.MAX_HAND_CARDS);

            // Client-indexed table arrays are filled from server-indexed message arrays through
            // each node's cTableNumExtra, and every seated player is marked ready.
            for (int i = 0; i < m_TableItem.m_pTablePlayer.Length; ++i)
            {
                if (m_TableItem.m_pTablePlayer[i] != null)
                {
                    LRPlayerNode playerNode = GetLRPlayerNode(i);
					m_TableItem.iBankTimes[i] = againLoginResDef.iPillageBankerMultiple[playerNode.cTableNumExtra];
                    m_TableItem.iPlayerTimes[i] = againLoginResDef.iDemandMultiple[playerNode.cTableNumExtra];
                    m_TableItem.iMiPaiStatus[i] = againLoginResDef.iMiPaiStatus[playerNode.cTableNumExtra];
                    playerNode.cIfReady = 1;
                    playerNode.ifAbandon = againLoginResDef.cIfAbandon[playerNode.cTableNumExtra];
                    playerNode.iSelfSpareMoney = againLoginResDef.iSpaceMoney[playerNode.cTableNumExtra];
                    playerNode.iBuffB1 = againLoginResDef.iSpaceMoney[playerNode.cTableNumExtra];
                    playerNode.iBetMoney = againLoginResDef.iDemandPoint[playerNode.cTableNumExtra];
                    // iTotalBetMoney excludes the current demand; for example, a total of 300 with
                    // a current point of 50 gives 250.
                    playerNode.iTotalBetMoney = againLoginResDef.iDemandTotal[playerNode.cTableNumExtra] - againLoginResDef.iDemandPoint[playerNode.cTableNumExtra];
                    playerNode.cIfShowHand = againLoginResDef.cIfShowHand[playerNode.cTableNumExtra];
                    playerNode.iCardType = againLoginResDef.cCardType[playerNode.cTableNumExtra];

                    // Each seated player lands in exactly one of iGiveUpPlayers or
                    // iDealCardOrders, in client index order.
                    if (playerNode.ifAbandon == 1)
                        m_TableItem.iGiveUpPlayers.Add(i);
                    else
                        m_TableItem.iDealCardOrders.Add(i);

                    if (playerNode.iPunishNum == 1)
                    {
                        this.m_TableItem.iLineOffPlayers.Add(i);
                    }
                    NBConvert.IntsToInts(cards, playerNode.cTableNumExtra, ref playerNode.iSelfCards);
                    NBConvert.IntsToInts(maxCards, playerNode.cTableNumExtra, ref playerNode.iMaxCards);
                }
            }
            // Uses the iServerTime stored above as the timestamp for both totals.
            SetPlayerTotalIntegrals();//统计
			
			
			LRGameRecorderAdapter.GetInstance().RegisterGameRecorder();
			// Modes 0 and 1 restore different views; any other mode value restores none.
			if (GameInfo.GetInstance().iRoomType == 0)
            {
            	GameController.GetInstance().AgainLogin();
            }
            else if (GameInfo.GetInstance().iRoomType == 1)
            {
            	GameController.GetInstance().BankerAgainLogin();
            }
		}
		/// <summary>
		/// Applies room settings while the socket message lock is held, releases it, and then, on a
		/// fresh entry, sets up chip selection.
		/// </summary>
		public void HandleRoomInfoServer(byte[] pMsg,int iLen)
		{
			SendRoomInfoDef roomInfoDef = XConvert.ToObject<SendRoomInfoDef>(pMsg);
			LockMsg(true);
			NGUILogger.Log("HandleRoomInfoServer",roomInfoDef.iRoomType,roomInfoDef.iTableMoney);
			
			m_TableItem.iTableMoney = roomInfoDef.iTableMoney;
			
			// Take and hold amounts have 4 entries each, copied by index.
			for (int i1 = 0;i1< 4;i1++)
			{
				m_TableItem.iTakeMoney[i1] =  roomInfoDef.iTakePoint[i1];
				m_TableItem.iKeepMoney[i1] = roomInfoDef.iHoldMoney[i1];
			}
			// Server room types 5 and 6 select mode 0 and are stored unchanged. Types 15 and 16
			// select mode 1 and are stored minus 10, so 16 becomes 6. Any other value unhooks the
			// window procedure and asks the application to quit.
			switch (roomInfoDef.iRoomType)
			{
				case 5:
				case 6:
		            GameInfo.GetInstance().iRoomType = 0;
		            m_TableItem.iRoomType = roomInfoDef.iRoomType;
		            break;
		        case 15:
		        case 16:
		            GameInfo.GetInstance().iRoomType = 1;
		            m_TableItem.iRoomType = roomInfoDef.iRoomType - 10;
		            break;
		        default:
		            Debug.Log("注意!!!!!未知的消息类型:"+roomInfoDef.iRoomType);
					Platform.CPlatformAPI.sharedInst().UnHookWndProc();
					Application.Quit();
		            break;
			}
			
			
            m_TableItem.iRoomLimit = roomInfoDef.iRoomLimit;
            LockMsg(false);
			// On a reconnect the chip selection below is skipped, because HandleAgainLoginRes
			// restores the table instead.
			if (roomInfoDef.bIsAgainLogin == 1)
				return;
			if (null != m_SelfPlayerNode)
			{
				NGUILogger.Log("m_SelfPlayerNode.iBuffA1 == AppInfo.m_iMinPoint",m_SelfPlayerNode.iBuffA1,AppInfo.m_iBasePoint);
				NGUILogger.Log("m_SelfPlayerNode.iBuffA2",m_SelfPlayerNode.iBuffA2);
				// iBuffA2 becomes the room money only when it is non-zero, below iMoney, and
				// iBuffA1 equals AppInfo.m_iBasePoint. For example, iBuffA2 500 with iMoney 2000
				// and a matching iBuffA1 leads to UseRoomMoney with 500. iBuffA2 0 leads to
				// SelectChip.
				if (m_SelfPlayerNode.iBuffA2 < m_SelfPlayerNode.iMoney
                && m_SelfPlayerNode.iBuffA2 != 0
                && m_SelfPlayerNode.iBuffA1 == AppInfo.m_iBasePoint)
				{
		            UserInfo.GetInstance().roomMoney = m_SelfPlayerNode.iBuffA2;
		            LobbyController.GetInstance().UseRoomMoney();
				}
				else
				{
            		LobbyController.GetInstance().SelectChip();
				}
			}
			
		}
		/// <summary>
		/// Applies the round result to every seated player, resets readiness for the next round,
		/// refreshes totals and props, and hands off to the result view for the current mode. The
		/// message lock taken here is still held when this method returns.
		/// </summary>
		public override void HandleGameResultMsg(byte[] pMsg,int iLen)
		{
			GameResultServerDef gameResultServer = XConvert.ToObject<GameResultServerDef>(pMsg);
			NGUILogger.Log("结算通知 踢人,技术奖:"+gameResultServer.cKickType+","+gameResultServer.iCentNum);
			LockMsg(true);
			int[,] maxCards = NBConvert.SbytesToInts(gameResultServer.cMaxCard,GameConstant.MAX_HAND_CARDS);
			m_TableItem.iCentNum = gameResultServer.iCentNum;
	        for (int i = 0; i < m_TableItem.m_pTablePlayer.Length; ++i)
	        {
		        if (null == m_TableItem.m_pTablePlayer[i])
		        	continue;
		        LRPlayerNode playerNode = GetLRPlayerNode(i);
		        // Best cards come from the result only if the node has none yet, tested by a zero
		        // first entry, so cards set earlier in the round are kept.
		        if (0 == playerNode.iMaxCards[0])
		            NBConvert.IntsToInts(maxCards, playerNode.cTableNumExtra, ref playerNode.iMaxCards);
		        playerNode.iCardType = gameResultServer.cCardType[playerNode.cTableNumExtra];
		        playerNode.iCardValue = gameResultServer.cCardValue[playerNode.cTableNumExtra];
		        playerNode.iSelfSpareMoney = gameResultServer.iSpareMoney[playerNode.cTableNumExtra];
		        // iBuffB2 keeps the previous iBuffB1 before iBuffB1 takes the new spare money.
		        playerNode.iBuffB2 = playerNode.iBuffB1;
		        playerNode.iBuffB1 = gameResultServer.iSpareMoney[playerNode.cTableNumExtra];
		        playerNode.iGetXijNum = gameResultServer.iGetXijNum[playerNode.cTableNumExtra];
		        playerNode.iIntegral += playerNode.iGetXijNum;
				// Client index 1 is the local player, the only one who also receives iCentNum.
				if (1==i)
				{
					playerNode.iIntegral += gameResultServer.iCentNum;
				}
		        playerNode.iMoneyResult = gameResultServer.iMoneyResult[playerNode.cTableNumExtra];
		        playerNode.iAmountResult = gameResultServer.iAmountResult[playerNode.cTableNumExtra];
				NGUILogger.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!iAmountResult",playerNode.iAmountResult,i);
		        playerNode.iMoney += gameResultServer.iMoneyResult[playerNode.cTableNumExtra];
		        // iWinNum grows for results of 0 or more, and iLostNum for negative results.
		        if (playerNode.iMoneyResult >= 0)
		            playerNode.iWinNum++;
		        else if (playerNode.iMoneyResult < 0)
		            playerNode.iLostNum++;
	        }

	        // If no base-card order exists yet, one is built starting from iFirstBasePlayer
	        // converted to a client seat.
	        if (m_TableItem.iBaseCardOrders.Count == 0)
	            m_TableItem.iBaseCardOrders = LRTableItem.DealCardOrders(TableItemBase.Server2ClientSeat(m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(), m_TableItem.iFirstBasePlayer), m_TableItem.m_pTablePlayer);

            // Ready flags and the ready count are cleared, so CheckReadyPlayerNum counts from zero
            // in the next round.
            for (int i = 0; i < m_TableItem.m_pTablePlayer.Length; i++)
            {
                if (null == m_TableItem.m_pTablePlayer[i])
                	continue;
                m_TableItem.m_pTablePlayer[i].cIfReady = 0;
            }

            m_TableItem.m_iReadyPlayerNum = 0;
			
            // ifGetJackPot and the amount come from HandleJackPotNotice. The amount is added to
            // the local integral before the totals and props are refreshed.
            if (GameInfo.GetInstance().m_TableItem.ifGetJackPot)
            {
                m_SelfPlayerNode.iIntegral += GameInfo.GetInstance().m_TableItem.iBigPileJackAllNum;
            }
			
            SetPlayerTotalIntegrals();
            PropProperty.AddPropNum(1, m_SelfPlayerNode.iIntegral + m_SelfPlayerNode.iBankIntergral);
            PropProperty.AddPropNum(9999, m_SelfPlayerNode.iMoney);
			NGUILogger.Log("m_SelfPlayerNode.iMoney",m_SelfPlayerNode.iMoney);
	        if (gameResultServer.cBaseCardsType == 1)
	        {
	            GameController.GetInstance().OneBaseCard();
	        }
	        // Kick types 1 and 2 are stored on the self node together with ifBreak = 1.
	        if (gameResultServer.cKickType == 1 || gameResultServer.cKickType == 2)
	        {
	            NGUILogger.Log("踢人通知 ,原因:" + gameResultServer.cKickType);
	            m_SelfPlayerNode.iKickType = gameResultServer.cKickType;
	            m_SelfPlayerNode.ifBreak = 1;
	        }
			LRGameRecorderAdapter.GetInstance().Result();
			if (GameInfo.GetInstance().iRoomType == 0)
			{
				GameController.GetInstance().Result();				
			}
			else if (GameInfo.GetInstance().iRoomType == 1)
			{
				GameController.GetInstance().BankerResult();
			}
		}
		/// <summary>
		/// Five seats; this value is passed to Server2ClientSeat and FillPlayerNode.
		/// </summary>
		public override int GetMaxPlayers()
		{
			return 5;
		}
        /// <summary>
        /// Row 0 holds the integral and row 1 the bank integral, with column 1 of each stamped with
        /// AppInfo.m_iServerTime, so callers must set the server time first.
        /// </summary>
        private void SetPlayerTotalIntegrals()
        {
            m_TableItem.iPlayerTotalIntegrals[0, 0] = m_SelfPlayerNode.iIntegral;
            m_TableItem.iPlayerTotalIntegrals[0, 1] = AppInfo.m_iServerTime;

            m_TableItem.iPlayerTotalIntegrals[1, 0] = m_SelfPlayerNode.iBankIntergral;
            m_TableItem.iPlayerTotalIntegrals[1, 1] = AppInfo.m_iServerTime;
        }
        /// <summary>
        /// After base authentication, registers the recorder, refreshes totals, the controller and
        /// props, then stores the count from the reply.
        /// </summary>
        public override void CallAuthenOK(CTcpBaseMsg.AuthenResDef msgRes)
        {
            base.CallAuthenOK(msgRes);
			
		   LRGameRecorderAdapter.GetInstance().RegisterGameRecorder();
           SetPlayerTotalIntegrals();
           GameController.GetInstance().Initialise();
		   PropProperty.AddPropNum(1, m_SelfPlayerNode.iIntegral + m_SelfPlayerNode.iBankIntergral);
           PropProperty.AddPropNum(9999, m_SelfPlayerNode.iMoney);
		   // Swapped to host order. Only a positive count overwrites iGetLeftBFPlayNum, so 0 or a
		   // negative value keeps the previous value.
		   msgRes.iGetBFPlayNum = IPAddress.HostToNetworkOrder(msgRes.iGetBFPlayNum);
           if (msgRes.iGetBFPlayNum > 0)
            {
               m_TableItem.iGetLeftBFPlayNum = msgRes.iGetBFPlayNum;
           }
        }
        public override void HandleSitDownRes(byte[] pMsg, int iLen)
        {
            base.HandleSitDownRes(pMsg, iLen);
        }
		/// <summary>
		/// Sets the keep-alive interval to 15 after base setup and publishes this instance through
		/// sharedInst.
		/// </summary>
		public override void Initialise()
		{
			
			base.Initialise();
			m_iKeepAliveInterval = 15;
			m_pSelf = this;
		}
		/// <summary>
		/// Always accepts the move to another room.
		/// </summary>
		public override bool CallWillEnterOtherRoom(int iIfFreeRoom,int iCentServerID,int iPlayerServerID)
        {
        	return true;
		}
		public override void CallAccountInOtherGame(int iCentServerID,int iServerID)
		{
			base.CallAccountInOtherGame(iCentServerID,iServerID);
		}
		/****************************网络发送接口*******************************/
        public void SendGetPointReq(int iMoney)
        {
			NGUILogger.Log(iMoney);
            GetPointReqDef getPointReqDef = new GetPointReqDef();
            getPointReqDef.iPointNum = iMoney;
            m_sConnector.ServerSocket.Send(Msg.GET_POINT_REQ_MSG, getPointReqDef);
        }
        /// <summary>
        /// ifPlayerBet is cleared before sending, so it is already false when the bet request goes
        /// out.
        /// </summary>
        public void SendPointDemandReq(int iDemandPoint,sbyte cIfAddDemand,sbyte cIfShowHand)
        {
        	GameInfo.GetInstance().ifPlayerBet = false;
            PointDemandReqDef pointDemandReqDef = new PointDemandReqDef();
            pointDemandReqDef.iDemandPoint = iDemandPoint;
            pointDemandReqDef.cIfAddDemand = cIfAddDemand;
            pointDemandReqDef.cIfShowHand = cIfShowHand;
            m_sConnector.ServerSocket.Send(Msg.POINT_DEMAND_REQ_MSG, pointDemandReqDef);
        }
        /// <summary>
        /// Uses the same message type as SendPointDemandReq but fills only iDemandMultiple; the
        /// other fields keep their default values.
        /// </summary>
        public void SendBankerPointDemandReq(int iDemandMultiple)
		{
			NGUILogger.Log("通知服务器叫分,倍数",iDemandMultiple);
			PointDemandReqDef pointDemandReqDef = new PointDemandReqDef();
            pointDemandReqDef.iDemandMultiple = iDemandMultiple;     
            m_sConnector.ServerSocket.Send(Msg.POINT_DEMAND_REQ_MSG, pointDemandReqDef);
			
        }
        
        public void SendBankerMiPaiReq()
        {
            MiPaiReqDef miPaiReq = new MiPaiReqDef();
            
            m_sConnector.ServerSocket.Send(Msg.MI_PAI_REQ_MSG, miPaiReq);
        }
		
        public void SendDealOkReq()
        {
            DealOKReqDef dealOKReqDef = new DealOKReqDef();
            m_sConnector.ServerSocket.Send(Msg.DEAL_OK_REQ_MSG, dealOKReqDef);
        }
        public void SendSeeCardsReq()
        {
            SeeCardsReqDef seeCardsReqDef = new SeeCardsReqDef();
            // The see-cards request is sent with the literal type 67.
            m_sConnector.ServerSocket.Send(67, seeCardsReqDef);
        }
        public void SendGetBankerReq(int times)
        {
            PillageBankerReqDef pillageBankerReqDef = new PillageBankerReqDef();
            pillageBankerReqDef.iPillageBankerMultiple = times;
            m_sConnector.ServerSocket.Send(Msg.PILLAGE_BANKER_REQ_MSG, pillageBankerReqDef);
        }
        public void SendBaseCardOKReq(int iBaseCard)
        {
            BaseCardOKReqDef baseCardOKReqDef = new BaseCardOKReqDef();
            baseCardOKReqDef.iBaseCards = iBaseCard;
            m_sConnector.ServerSocket.Send(Msg.BASE_CARD_REQ_MSG, baseCardOKReqDef);
        }
        /// <summary>
        /// Both fields are cast to byte, so values outside 0..255 wrap.
        /// </summary>
        public void SendUrgeCardReq(int iWordID)
        {
            UrgeCardDef urgeCardDef = new UrgeCardDef();
            urgeCardDef.cWordID = (byte)iWordID;
            urgeCardDef.cTableNumExtra = (byte)m_SelfPlayerNode.cTableNumExtra;
            m_sConnector.ServerSocket.Send(Msg.URGR_CARD_MSG, urgeCardDef);
        }
        /*************************网络回应处理接口*****************************/
        public void HandleGetPointServer(byte[] pMsg, int iMsgLen)
        {
			NGUILogger.Log("带入房间筹码server回应 SendSitdownReq");
            SendSitdownReq(0);
            SoundFactory.GetInstance().PlayBackSound(SoundFactory.BACK_MUSIC);
            GameController.GetInstance().CreateCards();
        }
        /// <summary>
        /// Stores per-round table values, updates the window title by room mode, and refreshes the
        /// jackpot, money and first-limit displays.
        /// </summary>
        public void HandleSendGameNumServer(byte[] pMsg, int iMsgLen)
        {
			SendGameuNumServerDef gameNumServerDef = XConvert.ToObject<SendGameuNumServerDef>(pMsg);
			NGUILogger.Log("牌局编号:"+gameNumServerDef.cGameNum+",聚宝盆,技术奖,首轮限注,["+gameNumServerDef.iBigPileJackAllNum+","+gameNumServerDef.iMaxWinChips+","+gameNumServerDef.cIsGetJiShuEd+"]");
			m_TableItem.szGameNum = gameNumServerDef.cGameNum;
			m_TableItem.iBasePoint = gameNumServerDef.iBasePoint;
            m_TableItem.iMaxWinChips = gameNumServerDef.iMaxWinChips;//技术值
            m_TableItem.iFirstPointLimit = gameNumServerDef.iFirstPointLimit;
            m_SelfPlayerNode.iMinPoint = gameNumServerDef.iMinPoint;
            m_SelfPlayerNode.iMaxPoint = gameNumServerDef.iMaxPoint;
            m_TableItem.iSmallPileJackType = gameNumServerDef.iSmallPileJackType;
            m_TableItem.iSmallPileJackNum = gameNumServerDef.iSmallPileJackNum;
            m_TableItem.iBigPileJackType = gameNumServerDef.iBigPileJackType;
            m_TableItem.iBigPilePercent = gameNumServerDef.iBigPilePercent;
            m_TableItem.iBigPileJackAllNum = gameNumServerDef.iBigPileJackAllNum;
            m_TableItem.cGetJiShu = gameNumServerDef.cIsGetJiShuEd;
			if (GameInfo.GetInstance().iRoomType == 0)
			{
					Platform.CPlatformAPI.sharedInst().SetWindowTitle("疯狂加注 v1.1.0 "+GameInfo.GetInstance().m_SelfPlayerNode.szNickName +" "+ m_TableItem.szGameNum);
			}
			else
			{
				Platform.CPlatformAPI.sharedInst().SetWindowTitle("看牌抢庄 v1.1.0 "+GameInfo.GetInstance().m_SelfPlayerNode.szNickName +" "+ m_TableItem.szGameNum);				
			}
            GameController.GetInstance().InitBigPileJackMoney(m_TableItem.iBigPileJackAllNum);
            GameController.GetInstance().updatePlayerMoney();
            GameController.GetInstance().InitJiShuMoney(this.m_SelfPlayerNode.iBuffB1, m_TableItem.iMaxWinChips);

			if (GameInfo.GetInstance().iRoomType == 0)
			{
	            GameController.GetInstance().UpdateFirstLimit();
				// bIfBull limits the opening notice to once per table item: the first-round limit
				// text in mode 0, and the base score and table fee text in mode 1.
				if (!m_TableItem.bIfBull)
	            {
					m_TableItem.vcBullNotice.Add("本房间首轮限注"+m_TableItem.iFirstPointLimit+"筹码");
	                m_TableItem.bIfBull = true;
	                GameController.GetInstance().AddGameBull();
	            }
			}
            else if (GameInfo.GetInstance().iRoomType == 1)
			{
				if (!m_TableItem.bIfBull)
                {                  
					m_TableItem.vcBullNotice.Add("本房间底分"+m_TableItem.iBasePoint+",每局桌费"+m_TableItem.iTableMoney);
                    m_TableItem.bIfBull = true;
                    GameController.GetInstance().AddGameBull();
            	}
			}
        }
        /// <summary>
        /// The server seat is stored in iCurDemandPlayer as received, while the node update and
        /// BeginBet use the converted client index.
        /// </summary>
        public void HandlePointDemandServer(byte[] pMsg, int iMsgLen)
        {
            PointDemandServerDef pointDemandServerDef = XConvert.ToObject<PointDemandServerDef>(pMsg);
			NGUILogger.Log("通知叫分,位置:"+pointDemandServerDef.cTableNumExtra+",主叫分数:"+pointDemandServerDef.iMainPoint);
            
			m_TableItem.iCurDemandPlayer = pointDemandServerDef.cTableNumExtra;
            int iClientNum = TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(), pointDemandServerDef.cTableNumExtra);
			NGUILogger.Log("通知叫分,客户端位置:"+iClientNum);			
            LRPlayerNode playerNode = GetLRPlayerNode(iClientNum);
            playerNode.iMainPoint = pointDemandServerDef.iMainPoint;
            playerNode.cIfGameMoney = pointDemandServerDef.cIfGameMoney;
            GameController.GetInstance().BeginBet(iClientNum);
        }
        /// <summary>
        /// Records another player's bet action. It takes separate paths for mode 1, for the local
        /// player and for other players.
        /// </summary>
        public void HandlePointDemandNotice(byte[] pMsg, int iMsgLen)
        {
            PointDemandNoticeDef pointDemandNoticeDef = XConvert.ToObject<PointDemandNoticeDef>(pMsg);
			NGUILogger.Log("叫分通知 ,位置:"+pointDemandNoticeDef.cTableNumExtra+",总下注:"+pointDemandNoticeDef.iDemandMultiple);
			
            m_TableItem.iCurDemandPlayer = pointDemandNoticeDef.cTableNumExtra;
            int iClientNum = TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(), pointDemandNoticeDef.cTableNumExtra);
            LRPlayerNode playerNode = GetLRPlayerNode(iClientNum);
			m_TableItem.iPlayerTimes[iClientNum] = pointDemandNoticeDef.iDemandMultiple;
			// Mode 1 only records the multiple in iPlayerTimes and hands it to the banker view.
			if (GameInfo.GetInstance().iRoomType == 1)
			{
				GameController.GetInstance().BankerplayerPointDemand(iClientNum,pointDemandNoticeDef.iDemandMultiple);
				return ;
			}
            // For the local player only the show-hand flag is taken (type 6). Money fields are not
            // overwritten, and a differing iSpareMoney is only logged.
            if (pointDemandNoticeDef.cTableNumExtra == m_SelfPlayerNode.cTableNumExtra)
            {
                if (pointDemandNoticeDef.cDemandType == 6)
                {
                    playerNode.cIfShowHand = 1;
                }
				if (playerNode.iBuffB1 != pointDemandNoticeDef.iSpareMoney)
					NGUILogger.Log("HandlePointDemandNotice errorrrrr:pNode.iBuffB1,pointDemandNoticeDef.iSpareMoney不相等"+playerNode.iBuffB1+","+pointDemandNoticeDef.iSpareMoney);
                return;
            }
            playerNode.iMainPoint = pointDemandNoticeDef.iDemandPoint;
            playerNode.iBuffB1 = pointDemandNoticeDef.iSpareMoney;
            playerNode.iTotalBetMoney = pointDemandNoticeDef.iTotalPoint;
            playerNode.iChipInPoint = pointDemandNoticeDef.iChipInPoint;
			// iBetMoney accumulates each chip-in while the other fields are replaced;
			// ifNormalBetOver later sums iBetMoney.
			playerNode.iBetMoney += pointDemandNoticeDef.iChipInPoint;
            // Demand types outside 1..6 are dropped after the fields are updated, so the UI is
            // never called for them.
            if (pointDemandNoticeDef.cDemandType > 6 || pointDemandNoticeDef.cDemandType < 1)
            {
                Debug.Log("HandlePointDemandNotice errorrrrr:" + pointDemandNoticeDef.cTableNumExtra + ",类型:" + pointDemandNoticeDef.cDemandType);
                return;
            }
            GameController.GetInstance().playerPointDemand(iClientNum, pointDemandNoticeDef.cDemandType, pointDemandNoticeDef.iDemandPoint);

        }
        /// <summary>
        /// Clears the waiting and countdown markers, holds the message lock, deals cards in seat
        /// order and starts the mode's dealing view.
        /// </summary>
        public void HandleDealCardsServer(byte[] pMsg, int iMsgLen)
        {
            DealCardsServerDef dealCardsServerDef = XConvert.ToObject<DealCardsServerDef>(pMsg);
            NGUILogger.Log("发牌通知 ,第一个发牌位置:" + dealCardsServerDef.cFirstDealPlayer, "cCallIn:", dealCardsServerDef.cCallIn);
            LockMsg(true);
            GameController.GetInstance().RemoveWaiting();
            GameController.GetInstance().RemoveCountdown();
            m_TableItem.iFirstDealPlayer = dealCardsServerDef.cFirstDealPlayer;
            if (m_TableItem.iDealCardOrders.Count != 0)
            {
                m_TableItem.iDealCardOrders = new List<int>();
            }
            // The order starts from the first dealer's client seat and is built by
            // LRTableItem.DealCardOrders over the seated players.
            m_TableItem.iDealCardOrders = LRTableItem.DealCardOrders(TableItemBase.Server2ClientSeat(m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(), dealCardsServerDef.cFirstDealPlayer), m_TableItem.m_pTablePlayer);
            int[,] cards = NBConvert.SbytesToInts(dealCardsServerDef.cCards, GameConstant.MAX_HAND_CARDS);
            for (int i = 0; i < m_TableItem.iDealCardOrders.Count; ++i)
            {
                LRPlayerNode playerNode = GetLRPlayerNode(m_TableItem.iDealCardOrders[i]);
                NBConvert.IntsToInts(cards, playerNode.cTableNumExtra,  ref playerNode.iSelfCards);
                // Only the local player (client 1) gets card type and best cards, and only when
                // cBoutNum equals MAX_HAND_CARDS.
                if (m_TableItem.iDealCardOrders[i] == 1 && dealCardsServerDef.cBoutNum == GameConstant.MAX_HAND_CARDS)
                {
                    playerNode.iCardType = dealCardsServerDef.cCardType;
                    NBConvert.SbytesToInts(dealCardsServerDef.cMaxCards, ref playerNode.iMaxCards);
                }
            }
            m_TableItem.iBoutNum = dealCardsServerDef.cBoutNum;
            m_TableItem.cCallIn = dealCardsServerDef.cCallIn;
			LRGameRecorderAdapter.GetInstance().DealCard();
            if (GameInfo.GetInstance().iRoomType == 0)
            {
                // In mode 0, round 3 goes to betBasePoint and every other round to
                // BetChipOverAndSendCard. Mode 1 always goes to BankerSendCard.
                if (dealCardsServerDef.cBoutNum == 3)
		        {
		            GameController.GetInstance().betBasePoint();
		        }
		        else
		        {
		            GameController.GetInstance().BetChipOverAndSendCard();
		        }				
			}
			else if (GameInfo.GetInstance().iRoomType == 1)	
			{
				GameController.GetInstance().BankerSendCard();
			}
        }
        /// <summary>
        /// Copies every seated player's cards, best cards, type and value, then either asks for a
        /// show or starts the reveal.
        /// </summary>
        public void HandleBaseCardServer(byte[] pMsg, int iMsgLen)
        {
            NGUILogger.Log("亮牌通知!!!!!!!!!");
            BaseCardsServerDef baseCardsServerDef = XConvert.ToObject<BaseCardsServerDef>(pMsg);
            LockMsg(true);
            m_TableItem.iFirstBasePlayer = baseCardsServerDef.cFirstBasePlayer;
            int[,] cards = NBConvert.SbytesToInts(baseCardsServerDef.cCard, GameConstant.MAX_HAND_CARDS);
            int[,] maxCards = NBConvert.SbytesToInts(baseCardsServerDef.cMaxCard, GameConstant.MAX_HAND_CARDS);
            for (int i = 0; i < m_TableItem.m_pTablePlayer.Length; ++i)
            {
                if (null == m_TableItem.m_pTablePlayer[i])
                    continue;
                LRPlayerNode playerNode = GetLRPlayerNode(i);
                NBConvert.IntsToInts(cards, playerNode.cTableNumExtra, ref playerNode.iSelfCards);
                NBConvert.IntsToInts(maxCards, playerNode.cTableNumExtra, ref playerNode.iMaxCards);
                playerNode.iCardType = baseCardsServerDef.cCardType[playerNode.cTableNumExtra];
				NGUILogger.Log("playerNode.iCardType",i,playerNode.iCardType);
                playerNode.iCardValue = baseCardsServerDef.cCardValue[playerNode.cTableNumExtra];
			}

            // The reveal delay is 0.8, or 1.8 when any normal bets exist, since ifNormalBetOver
            // then also starts betNormalPointOver.
            float fDelay = 0.8f;
            if (ifNormalBetOver())
            {
                fDelay += 1.0f;
            }
            // With cIfShowCards 1, only the first base player is asked to show and the lock is
            // released at once. Otherwise BaseCard runs with the lock still held.
            if (baseCardsServerDef.cIfShowCards == 1)
            {
                if (m_TableItem.iFirstBasePlayer == m_SelfPlayerNode.cTableNumExtra)
                {
                    GameController.GetInstance().IfShowCard();
                }
                LRGameLogic.sharedInst().LockMsg(false);
            }
            else
            {
                GameController.GetInstance().BaseCard(fDelay);
            }
        }
		/// <summary>
		/// Sums iBetMoney over client indices 0 to PLAYER_NUM-1, skipping null nodes. A positive
		/// sum calls betNormalPointOver as a side effect and returns true.
		/// </summary>
		private bool ifNormalBetOver()
		{
			int iBetMoney = 0;
            for (int i = 0; i < GameConstant.PLAYER_NUM; ++i)
			{
				LRPlayerNode pNode = GetLRPlayerNode(i);
				 if (null != pNode)
				 	iBetMoney += pNode.iBetMoney;
			}
			if (iBetMoney>0)
			{
				 GameController.GetInstance().betNormalPointOver();
				 return true;
			}
			return false;
		}
        /// <summary>
        /// Only a notice for the local player's seat sets ifSeeCard; notices for other seats are
        /// ignored.
        /// </summary>
        public void HandleSeeCardsNotice(byte[] pMsg, int iMsgLen)
        {
            SeeCardsNoticeDef seeCardsNoticeDef = XConvert.ToObject<SeeCardsNoticeDef>(pMsg);

            if (seeCardsNoticeDef.cTableNumExtra == m_SelfPlayerNode.cTableNumExtra)
            {
                m_TableItem.ifSeeCard = true;
                return;
            }


        }
        public void HandleKickServer(byte[] pMsg, int iMsgLen)
        {

        }
        /// <summary>
        /// Both integers are byte-swapped to host order. Notices for other seats are only logged.
        /// For the local seat, ifGetJackPot is set and iBigPileJackAllNum is replaced by the amount
        /// won, which HandleGameResultMsg later adds to the integral.
        /// </summary>
        public void HandleJackPotNotice(byte[] pMsg, int iMsgLen)
        {
            JackPotNoticeDef jackPotNoticeDef = XConvert.ToObject<JackPotNoticeDef>(pMsg);
			jackPotNoticeDef.iJackPotNum = IPAddress.HostToNetworkOrder(jackPotNoticeDef.iJackPotNum);
			jackPotNoticeDef.iUserID = IPAddress.HostToNetworkOrder(jackPotNoticeDef.iUserID);
			
			NGUILogger.Log("彩金发放,玩家:"+jackPotNoticeDef.iUserID+",获得元宝:"+jackPotNoticeDef.iJackPotNum);
            if (m_SelfPlayerNode.cTableNumExtra != jackPotNoticeDef.cTableNumExtra)
            {
                return;
            }
            m_TableItem.ifGetJackPot = true;
            m_TableItem.iBigPileJackAllNum = jackPotNoticeDef.iJackPotNum;
        }
        public void HandleUrgrCard(byte[] pMsg, int iMsgLen)
        {
            UrgeCardDef urgeCardDef = XConvert.ToObject<UrgeCardDef>(pMsg);
            NGUILogger.Log("催牌|表情:" + urgeCardDef.cWordID);
            // The sender's server seat is converted so the chat appears at the matching client
            // position.
            int iMsgClientLocation = TableItemBase.Server2ClientSeat(m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(), urgeCardDef.cTableNumExtra);
            GameController.GetInstance().AddHurryChat(iMsgClientLocation, urgeCardDef.cWordID);
        }
        /// <summary>
        /// Skips a MsgHeadDef, then reads PLAYER_NUM nickname records in server seat order. Record
        /// i goes to the client node whose cTableNumExtra is i, and bNicker marks that client
        /// index. Records with no matching node are read and discarded, which keeps the offset
        /// aligned.
        /// </summary>
        public void HandlePlayerNickName(byte[] pMsg, int iMsgLen)
        {
            int offset = 0;
            MsgHeadDef msgHeadDef = XConvert.ToObject<MsgHeadDef>(pMsg, ref offset);
            for (int i = 0; i < GameConstant.PLAYER_NUM; ++i)
            {
                PlayerNickNameNoticeDef playerInfo = XConvert.ToObject<PlayerNickNameNoticeDef>(pMsg, ref offset);
                for (int j = 0; j < GameConstant.PLAYER_NUM; ++j)
				{
                    LRPlayerNode playerNode = GetLRPlayerNode(j);
					if (null != playerNode && playerNode.cTableNumExtra == i)
					{
						playerNode.szNickName2 = playerInfo.szNickName;
						m_TableItem.bNicker[j] = true;
						break;
					}
				}
            }
        }
	    /// <summary>
	    /// Only a desk-change escape sends a new sit-down request; other escape types do nothing
	    /// here.
	    /// </summary>
	    public override void CallSelfEscapeNotice(EscapeType eEscapeType)
	    {
	        if (eEscapeType == EscapeType.ET_CHANGE_DESK)
	        {
				NGUILogger.Log("换桌 SendSitdownReq");
	        	SendSitdownReq(0);
	        }
	    }
        /// <summary>
        /// Only type 1 text is queued in vcBullNotice, but AddGameBull is called for every notice.
        /// </summary>
        public void HandleGameBullNotice(byte[] pMsg,int iMsgLen)
        {
            BullNoticeDef bullNoticeDef = XConvert.ToObject<BullNoticeDef>(pMsg);
			NGUILogger.Log("公告出现了啦啦啦啦啦啦啦:"+bullNoticeDef.szBullContent);
			if (bullNoticeDef.cType == 1)
			{
				m_TableItem.vcBullNotice.Add(bullNoticeDef.szBullContent);
			}
			GameController.GetInstance().AddGameBull();
        }
		
		public void HandlePillageBankerNotice(byte[] pMsg,int iLen)
		{
			PillageBankerNoticeDef pillageBankerNoticeDef = XConvert.ToObject<PillageBankerNoticeDef>(pMsg);
			
			// The server seat is converted so iBankTimes and the grab marker use the client index.
			int iClientNum = TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(),pillageBankerNoticeDef.cTableNumExtra);
			
			NGUILogger.Log("HandlePillageBankerNotice",iClientNum, pillageBankerNoticeDef.iPillageBankerMultiple);
			int multi=pillageBankerNoticeDef.iPillageBankerMultiple;
			m_TableItem.iBankTimes[iClientNum] = multi;
			GameController.GetInstance().AddPlayerGetBanker(iClientNum,multi);
		}
		
		public void HandleMiPaiNotice(byte[] pMsg, int iLen)
		{
			// Sets the card type, cards and best cards for the player at the converted client
			// index, then tells the banker view.
			MiPaiNoticeDef pillageBankerNoticeDef=XConvert.ToObject<MiPaiNoticeDef>(pMsg);
			int iClientNum = TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(),pillageBankerNoticeDef.cTableNumExtra);
			
			NGUILogger.Log("HandleMiPaiNotice",iClientNum, pillageBankerNoticeDef.cCardType);
			LRPlayerNode playerNode=GetLRPlayerNode(iClientNum);
			playerNode.iCardType=pillageBankerNoticeDef.cCardType;
			NBConvert.SbytesToInts(pillageBankerNoticeDef.cCard,ref playerNode.iSelfCards);
			NBConvert.SbytesToInts(pillageBankerNoticeDef.cMaxCard,ref playerNode.iMaxCards);
			GameController.GetInstance().BankerMiPaiNotice(iClientNum);
		}
		
		/// <summary>
		/// Stores the local player's maximum grab multiple before GetBankerBtn runs.
		/// </summary>
		public void HandlePillageBankerMultiple(byte[] pMsg,int iLen)
		{
			PillageBankerServerDef pillageBankerMultipleDef = XConvert.ToObject<PillageBankerServerDef>(pMsg);
			
			NGUILogger.Log("最大抢庄倍数",pillageBankerMultipleDef.iPillageBankerMultiple);
			
			m_SelfPlayerNode.iBankMaxTimes=pillageBankerMultipleDef.iPillageBankerMultiple;//自己的
			GameController.GetInstance().GetBankerBtn();
		}
		
		/// <summary>
		/// Flags in iPillageBankerPlayers are indexed by server seat, and each 1 becomes a client
		/// seat in players2. For example, flags {0,1,1,0,0} give server seats 1 and 2, each
		/// converted with Server2ClientSeat. The lock stays held on return.
		/// </summary>
		public void HandlePillageBankerResult(byte[] pMsg,int iLen)
		{
			PillageBankerResultServerDef pillageBankerResultDef = XConvert.ToObject<PillageBankerResultServerDef>(pMsg);
			NGUILogger.Log("HandlePillageBankerResult~~~~~",pillageBankerResultDef.iMaxDemandMultiple,pillageBankerResultDef.cTableNumExtra);
			LockMsg(true);
			int iBanker=TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(),pillageBankerResultDef.cTableNumExtra);
			sbyte[] players=pillageBankerResultDef.iPillageBankerPlayers;
			
			m_TableItem.iBanker=iBanker;
			
			m_TableItem.iPlayerTimes[iBanker] = pillageBankerResultDef.iPillageBankerMultiple;
			
			// The local player's maximum demand multiple is replaced by the value from this
			// result.
			m_SelfPlayerNode.iPlayerMaxTimes=pillageBankerResultDef.iMaxDemandMultiple;//更新我的最大叫分倍数
			
			
			List<int> players2=new List<int>();
			for (int i=0;i<players.Length;i++)
			{
				if (1==players[i])
				{
					int client=TableItemBase.Server2ClientSeat(this.m_SelfPlayerNode.cTableNumExtra, GetMaxPlayers(),(sbyte)i);
					players2.Add(client);
					NGUILogger.Log("参与抢庄玩家",client);
				}
			}
			
			GameController.GetInstance().AddBankerResult(iBanker,players2,pillageBankerResultDef.iPillageBankerMultiple);
		}
		
        /// <summary>
        /// Sends a desk-change escape only if the local player is still alone. CallSelfEscapeNotice
        /// re-sits on a desk-change notice.
        /// </summary>
        public void AutoChangeTable()
        {//自动换桌
            if (m_TableItem.m_iNowPlayerNum != 1)
                return;
            NGUILogger.Log("!!!!!!!!!!!!!!!!!EscapeType.ET_CHANGE_DESK::::::::AutoChangeTable:m_TableItem.m_iNowPlayerNum:" + m_TableItem.m_iNowPlayerNum);
            SendEscapeReq(EscapeType.ET_CHANGE_DESK);
        }
		/// <summary>
		/// Forwards to the socket's LockMsg. Handlers above pass true before the UI sequences they
		/// start.
		/// </summary>
		public void LockMsg(bool isLock)
		{
            m_sConnector.ServerSocket.LockMsg(isLock);
        }
		
		/// <summary>
		/// Returns a new array on each call, containing 224 and URGR_CARD_MSG.
		/// </summary>
		public override int[] GetNoLockMsgType()
		{
			return new int[]{224,Msg.URGR_CARD_MSG};
		}
		
		public GameLogicRunner GetRunner()
		{
			return this.m_pRunner;
		}
	}
}
