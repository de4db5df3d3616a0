using System.Net;

namespace NetComm.GameLogic
{
    /// <summary>
    /// Client-side record of one player; Clear resets it and CopyFrom fills it from a server
    /// player-info message.
    /// </summary>
    public class PlayerNodeBase
    {
        public int iUserID;						// User's ID
        public string szNickName;				// User's nick name
        public int iAmount;						// User's device number
        public int iMoney;						// User's money
        public sbyte cTableNum;					// User's seat number on table
        public sbyte cTableNumExtra;			// User's reserved seat number(for network game only)
        public int iWinNum;						// Number of success in game
        public int iLostNum;					// Number of lost in game
        public int iDisNum;						// Number of broken durring the game
        public sbyte cVipType;					// User's VIP type
        public sbyte cSeeTableNumExtra;			// User's observing seat number
        public sbyte cIconNum;					// User's icon number
        public sbyte cIfReady;					// User is ready for game or not
        public int iLastResult;					// Last result, 1 for success, -1 for lost and 0 for broken
        public int iHistoryResult;				// Last 8 history records of user
        public int iIntegral;					// User's integral
        public int iAreaID;						// Area ID
        public string szAreaName;				// Area Name
        public int iExpTime;					// User's experience level
        public int iBuffA0;						// Reserved buff user A
        public int iBuffA1;						// Reserved buff user A
        public int iBuffA2;						// Reserved buff user A
        public int iBuffB0;						// Reserved buff user B
        public int iBuffB1;						// Reserved buff user B
        public int iBuffB2;						// Reserved buff user B
        public int iCompeteAmount;              // 竞技券
        public string szMoneyLevel;             // 财产等级，根据玩家身上的金币自动计算
        public sbyte cLoginType;                // 登陆类型
        public int iBankIntergral;
        public string szNickName2;

        public virtual void Clear()
        {
            iUserID = 0;
            szNickName = "";
            iAmount = 0;
            iMoney = 0;
            cTableNum = 0;
            // Both extra seat fields reset to -1 rather than 0, so a cleared node differs from one
            // holding seat 0.
            cTableNumExtra = -1;
            iWinNum = 0;
            iLostNum = 0;
            iDisNum = 0;
            cVipType = 0;
            cSeeTableNumExtra = -1;
            cIconNum = 0;
            cIfReady = 0;
            iLastResult = 0;
            iHistoryResult = 0;
            iIntegral = 0;
            iAreaID = 0;
            szAreaName = "";
            iExpTime = 0;
            iBuffA0 = 0;
            iBuffA1 = 0;
            iBuffA2 = 0;
            iBuffB0 = 0;
            iBuffB1 = 0;
            iBuffB2 = 0;
            iCompeteAmount = 0;
            szMoneyLevel = "";
            cLoginType = 0;
            iBankIntergral = 0;
            szNickName2 = "";
        }
        /// <summary>
        /// Fields absent from the message (iDisNum, iLastResult, iHistoryResult, cLoginType) keep
        /// whatever value they already had.
        /// </summary>
        public void CopyFrom(CTcpBaseMsg.PlayerInfoResExtraDef playerInfo)
        {
            // Multi-byte integers arrive in network byte order and are swapped to host order; the
            // sbyte fields are single bytes and need no swap.
            iUserID = IPAddress.NetworkToHostOrder(playerInfo.iUserID);
            iAmount = IPAddress.NetworkToHostOrder(playerInfo.iAmount);
            iMoney = IPAddress.NetworkToHostOrder(playerInfo.iMoney);
            iWinNum = IPAddress.NetworkToHostOrder(playerInfo.iWinNum);
            iLostNum = IPAddress.NetworkToHostOrder(playerInfo.iLostNum);
            cTableNum = playerInfo.cTableNum;
            cTableNumExtra = playerInfo.cTableNumExtra;
            cIconNum = playerInfo.cIconNum;
            // Fixed-size string fields from the message pass through EraseZeroTail before being
            // stored.
            szNickName = Utilities.StringUtils.EraseZeroTail(playerInfo.szNickName);
            cVipType = playerInfo.cVipType;
            cSeeTableNumExtra = playerInfo.cSeeTableNumExtra;
            cIfReady = playerInfo.cIfReady;
            iIntegral = IPAddress.NetworkToHostOrder(playerInfo.iIntegral);
            iAreaID = IPAddress.NetworkToHostOrder(playerInfo.iAreaID);
            szAreaName = Utilities.StringUtils.EraseZeroTail(playerInfo.szAreaName);
            szNickName2 = Utilities.StringUtils.EraseZeroTail(playerInfo.szNickName2);
            // Stores the level computed from the converted value, not the raw number sent by the
            // server.
            iExpTime = GameLogicBase.GetUserExpLevel(IPAddress.NetworkToHostOrder(playerInfo.iExpTime));
            iCompeteAmount = IPAddress.NetworkToHostOrder(playerInfo.iCompeteAmount);
            iBuffA0 = IPAddress.NetworkToHostOrder(playerInfo.iBuffA0);
            iBuffA1 = IPAddress.NetworkToHostOrder(playerInfo.iBuffA1);
            iBuffA2 = IPAddress.NetworkToHostOrder(playerInfo.iBuffA2);
            iBuffB0 = IPAddress.NetworkToHostOrder(playerInfo.iBuffB0);
            iBuffB1 = IPAddress.NetworkToHostOrder(playerInfo.iBuffB1);
            iBuffB2 = IPAddress.NetworkToHostOrder(playerInfo.iBuffB2);
            // Must run after iMoney is converted to host order, or the tier would come from
            // byte-swapped money.
            szMoneyLevel = GetUserMoneyLevel(iMoney, cVipType);
            iBankIntergral = IPAddress.NetworkToHostOrder(playerInfo.iBankIntergral);
        }

        /// <summary>
        /// Each bound is an exclusive upper limit: 999 gives the first tier, 1000 the second, and
        /// 2000000 or more the last. Negative amounts fall into the first tier.
        /// </summary>
        public static string GetUserMoneyLevel(int iMoney, int iVipType)
        {
            if (iMoney < 1000)
                return "脚踏车";
            else if (iMoney < 6000)
                return "摩托车";
            else if (iMoney < 20000)
                return "别克君威";
            else if (iMoney < 50000)
                return "奥迪A4";
            else if (iMoney < 100000)
                return "凯迪拉克";
            else if (iMoney < 300000)
                return "奔驰S级";
            else if (iMoney < 500000)
                return "保时捷911";
            else if (iMoney < 1000000)
                return "法拉利430";
            else if (iMoney < 2000000)
                return "劳斯莱斯";
            else
                return "布加迪威航";
             
      }
    };
}
