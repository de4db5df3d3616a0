/*
 * Keeps the shared state of one table: game phase, banker, per-seat multiples and peek status,
 * deal and reveal orders, jackpot figures, bet totals, reconnect flags and seat icons. Clear runs
 * the TableItemBase clear and then Reset. Reset returns round fields to their start values but
 * leaves the icon arrays, carry and keep limits, bNicker, iTableMoney, iMaxWinChips and the
 * bull-notice list as they are. bNicker is cleared only through ResetNicker. The static
 * DealCardOrders builds a deal order from a start seat and the player array, skipping empty and
 * abandoned seats.
 */
using System.Collections.Generic;
using NetComm.GameLogic;

/// <summary>
/// 牌桌类
/// </summary>
public class LRTableItem : TableItemBase
{
    public int iGameState;              //游戏状态
    /// <summary>
    /// -1 means no banker has been chosen yet; Reset sets it back to -1.
    /// </summary>
    public int iBanker = -1;            //庄家玩家
    public int[] iBankTimes = new int[GameConstant.PLAYER_NUM];     //玩家可坐庄的倍数
    public int[] iPlayerTimes = new int[GameConstant.PLAYER_NUM];   //玩家可点数造成分数的倍数
    public int[] iMiPaiStatus = new int[GameConstant.PLAYER_NUM];   //是否允许玩家密牌
    public int iRoomLimit;              //房间限制底分
    public bool haveCow;                //两幅牌
    public int iCentNum;                //以底分走的局数                       
    public int iFirstPointLimit;        //默认第一个点数 
    public List<int> iDealCardOrders = new List<int>(); //发牌顺序
    public List<int> iBaseCardOrders = new List<int>(); //亮牌顺序
    public int iCurDemandPlayer = -1;   //当前要求点数玩家

    public int iTotalBetMoney;          //桌子总共金额 
    public sbyte cCallIn;               //是否报警
    public int iLastBoutNum;            //保存亮底牌轮次
    public int iBasePoint;              //底注
    public int iFirstDealPlayer;        //作为确定第一个押点数玩家
    public int iFirstBasePlayer;        //作为确定第一个亮牌玩家
    public int iBoutNum;                //轮次

    public int iSmallPileJackType;      //小奖池奖励类型
    public int iSmallPileJackNum;       //小奖池奖励金额
    public int iBigPileJackAllNum;      //综合奖池奖励金额
    public int[] iBigPileJackType = new int[4];  //综合奖池奖励类型
    public int[] iBigPilePercent = new int[4];   //综合奖池奖池比例
    public int iTableMoney;             //桌子上游戏积金
    public int iCurCanPoint;            //当前可押点数

    public bool ifAgainLoginAfterBase;  //底牌亮完后重回房间


    public string szGameNum = string.Empty;   //游戏局号

    public int[] iPlayerIcons = new int[GameConstant.PLAYER_NUM];    //玩家头像
    public int[] iTakeMoney = new int[4];      //携带最低分数
    public int[] iKeepMoney = new int[4];      //保留最低分数
    public int[] iLoadPlayerCharterBySeatIds = new int[GameConstant.PLAYER_NUM];    //根据座位编号存储玩家入座次序
    /// <summary>
    /// Both icon arrays start with the same values 1 to 16, and Reset leaves them untouched.
    /// </summary>
    public int[] iSaveAllPlayerIcons = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 
                                                  10, 11, 12, 13, 14, 15, 16 };    //存储所有头像
    public int[] iNotUsePlayerIcons = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9,  10, 
                                                      11, 12, 13, 14, 15,  16 };    //存储未用头像
    //玩家的点数和统计
    public int[,] iPlayerTotalIntegrals = new int[2, 2];

    //玩家连线,弃牌，卡牌状态
    public List<int> iLineOffPlayers = new List<int>();
    public List<int> iGiveUpPlayers = new List<int>();                                  

    public sbyte cBaseType;                         //亮牌类型
    public bool ifAgainLoginGanme;                  //是否是断线重连
    public bool ifGetJackPot;                       //是否看过大奖池
    public int iGetLeftBFPlayNum;
    public bool ifSeeCard;                          //是否看过底牌
    public bool ifClientDemandStatus;               //是否客户端请求到点数给予返回状态
    public int iAuthenResStatus;                    //保存客户端认证返回状态
    public int iMaxWinChips;                        //给单个玩家赢取最大筹码限制
    public bool bIfBull;                            //扑克有无百搭鬼牌
    public List<string> vcBullNotice = new List<string>();  //扑克鬼牌赠送金币时传入的相关信息
    public int iTotalMoneyIndex = 1;                //携带分数下标 
    /// <summary>
    /// Indexed by seat. Reset does not touch this array; only ResetNicker does.
    /// </summary>
    public bool[] bNicker = new bool[GameConstant.PLAYER_NUM];            //玩家抢庄状态
    public int iRoomType;                           //初，中，高倍场级别
    public sbyte cGetJiShu;                 //是否是捡鼠状态判断

    public override void Clear()
    {
        base.Clear();
        Reset();
    }

    /// <summary>
    /// 只重置是否抢庄状态
    /// </summary>
    public void ResetNicker()
    {
        // A fresh array is allocated, so every seat's flag reads false afterward.
        bNicker = new bool[GameConstant.PLAYER_NUM];
    }

    //重置
    public void Reset()
    {
        iGameState              = 0;
        iBanker                 = -1;
        iMiPaiStatus            = new int[GameConstant.PLAYER_NUM];
        iBankTimes              = new int[GameConstant.PLAYER_NUM];
        iPlayerTimes            = new int[GameConstant.PLAYER_NUM];
        iRoomLimit              = 0;
        haveCow                 = false;
        iCentNum                = 0;
        iFirstPointLimit        = 0;
        iTotalBetMoney          = 0;
        cCallIn                 = 0;
        iLastBoutNum            = 0;
        iBasePoint              = 0;
        iFirstDealPlayer        = 0;
        iFirstBasePlayer        = 0;
        iBoutNum                = 0;

        iSmallPileJackType      = 0;
        iSmallPileJackNum       = 0;
        iBigPileJackAllNum      = 0;
        iBigPileJackType        = new int[4];
        iBigPilePercent         = new int[4];

        szGameNum               = string.Empty;

        iDealCardOrders         = new List<int>();
        iBaseCardOrders         = new List<int>();

        iLineOffPlayers         = new List<int>();
        iGiveUpPlayers          = new List<int>();
        iCurDemandPlayer        = -1;

        iCurCanPoint            = 0;

        ifAgainLoginAfterBase   = false;

        cBaseType               = 0;
        ifAgainLoginGanme       = false;
        ifGetJackPot            = false;
        ifSeeCard               = false;
        // Unlike the other flags, this one goes back to true, not false.
        ifClientDemandStatus    = true;
        iAuthenResStatus        = 0;
        // The index starts at 1, not 0, both when the field is created and after Reset.
        iTotalMoneyIndex        = 1;
    }

    /// <summary>
    /// Walks the five seats downward from iClientFirstDealPlayer, wrapping from seat 0 to seat 4,
    /// and adds each seat that holds a player whose ifAbandon is not 1. Example: starting at 1
    /// visits 1, 0, 4, 3, 2; with seat 3 empty and seat 4 abandoned, the result is [1, 0, 2]. The
    /// start must be 0 to 4 and playerNode must have at least five entries, or indexing throws. Any
    /// non-null entry must be an LRPlayerNode, or the cast throws.
    /// </summary>
    public static List<int> DealCardOrders(int iClientFirstDealPlayer, PlayerNodeBase[] playerNode)
    {
        // Only the length of this array is used: it gives five loop steps and seat 4 as the wrap
        // target.
        int[] seatType = new int[] { 1, 0, 4, 3, 2 };
        List<int> iConsultDealCardOrders = new List<int>();
        for (int i = seatType.Length - 1; i >= 0; i--)
        {
            // The null test comes first, so empty seats are skipped before the cast is tried.
            if (playerNode[iClientFirstDealPlayer] != null && ((LRPlayerNode)(playerNode[iClientFirstDealPlayer])).ifAbandon != 1)
            {
                iConsultDealCardOrders.Add(iClientFirstDealPlayer);
            }
            iClientFirstDealPlayer--;
            if (iClientFirstDealPlayer == -1)
            {
                iClientFirstDealPlayer = seatType.Length - 1;
            }
        }
        return iConsultDealCardOrders;
    }
}
