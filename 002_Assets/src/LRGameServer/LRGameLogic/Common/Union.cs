/*
 * Message bodies for the table protocol, laid out for marshalling to and from raw bytes. Every
 * class uses sequential layout, so fields go on the wire in declaration order, with the widths
 * their types and MarshalAs sizes fix. All but PlayerNickNameNoticeDef begin with a
 * CTcpBaseMsg.MsgHeadDef header. Per-seat arrays hold 5 entries, card arrays mostly 25, jackpot
 * arrays 4 and the reconnect offline arrays 10. Reordering a field, switching between byte, sbyte
 * and Int32, or changing a SizeConst alters the byte layout, which then no longer lines up with
 * the other end.
 */
using System;
using System.Runtime.InteropServices;
using NetComm;
using CTcpBaseMsg = NetComm.CTcpBaseMsg;
using NetComm.GameLogic;

//鬼牌赠送金币广播
[StructLayout(LayoutKind.Sequential)]
public class BullNoticeDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    /// <summary>
    /// ByValTStr writes the string into a fixed 200-character buffer; longer text is cut so the
    /// last slot can hold the terminating null.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
    public string szBullContent;              //鬼牌赠送金币返回给客户端信息
    public byte cType;                        //广播类型1：大喇叭,2：系统公告
}

//发玩家昵称
[StructLayout(LayoutKind.Sequential)]
public class PlayerNickNameNoticeDef
{
    /// <summary>
    /// There is no header here: the body is just a fixed 20-character nickname buffer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string szNickName;                 //玩家昵称
}

//中大奖
[StructLayout(LayoutKind.Sequential)]
public class JackPotNoticeDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    /// <summary>
    /// Declared as byte here and in UrgeCardDef but as sbyte in the notice and reply bodies, so the
    /// same table number reads as 0 to 255 here and -128 to 127 there.
    /// </summary>
    public byte cTableNumExtra;               //桌子编号
    public byte cType;                        //广播类型，1大奖彩池中大奖2，大奖彩池不中大奖3，小奖彩池中小奖4，小奖彩池不中小奖
    /// <summary>
    /// With default packing, the marshaller aligns this 4-byte int, so padding may sit between the
    /// two byte fields and it.
    /// </summary>
    public int iJackPotNum;                   //对应类型下的中奖金额
    public int iUserID;                       //玩家id
    public byte cIfFull;                      //是否全中
    public byte cIfFirst;                     //是否是头名
}

//催牌
[StructLayout(LayoutKind.Sequential)]
public class UrgeCardDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public byte cWordID;                      //公牌下标
    public byte cTableNumExtra;               //桌子编号
}

//点数上分
[StructLayout(LayoutKind.Sequential)]
public class GetPointReqDef
{
    /// <summary>
    /// Same shape as SentMoneyReqDef: a header, a user ID and a base point, each an Int32.
    /// </summary>
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public int iUserID;                      //玩家id
    public int iPointNum;                    //当前上分金额
    public int iBasePoint;                   //最低点数
}

//派钱请求
[StructLayout(LayoutKind.Sequential)]
public class SentMoneyReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public int iUserID;                      //玩家id
    public int iRoomMoney;                   //房间金额
    public int iBasePoint;                   //底注
}

//点数投分请求
[StructLayout(LayoutKind.Sequential)]
public class PointDemandReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    /*! 请求点数方式 */                   
    public int iDemandMultiple;                 //桌子可押点数的倍数
    public int iDemandPoint;                    //点数
    /// <summary>
    /// These two flags are one signed byte each, after two 4-byte ints, giving ten bytes of field
    /// data before any alignment padding the layout adds.
    /// </summary>
    public sbyte cIfAddDemand;                   //是否跟注
    public sbyte cIfShowHand;                  //是否要亮牌
}
//底牌看牌请求
[StructLayout(LayoutKind.Sequential)]
public class SeeCardsReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    /// <summary>
    /// Five bytes named szEmpty give this request a fixed body after the header. DealOKReqDef,
    /// KickOKReqDef, GetPointServerDef and ReadyServerDef have the same shape.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] szEmpty = null;
}
//发牌确认请求
[StructLayout(LayoutKind.Sequential)]
public class DealOKReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] szEmpty = null;
}
//确定第一个亮牌玩家
[StructLayout(LayoutKind.Sequential)]
public class BaseCardOKReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public int iBaseCards;
}

//请求继续游戏
[StructLayout(LayoutKind.Sequential)]
public class KickOKReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] szEmpty = null;
}

//服务器返回客户端请求认证结果
[StructLayout(LayoutKind.Sequential)]
public class AgainLoginResDef
{
    /// <summary>
    /// Fields run from login and match data through points, hands, seat actions and jackpots.
    /// Because the layout is sequential, any change to an early field shifts the offsets of all
    /// later ones.
    /// </summary>
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cRoomNum;                   //房间编号
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string szNickName;                //玩家昵称
    public sbyte cTableNum;                  //桌子编号
    public sbyte cTableNumExtra;             //桌子编号
    /// <summary>
    /// Int32 and int are the same 4-byte type, so mixing them in these bodies does not change the
    /// layout.
    /// </summary>
    public Int32 iPlayNum;                   //局数
    public sbyte cPlayerNum;                 //玩家所坐位置
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string cGameNum;                  //游戏局号
    /// <summary>
    /// Ten entries here, against five for the per-seat arrays further down.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public sbyte[] bOffLine;                 //掉线玩家(为这样的主要方便断线重回时对应的玩家掉线)
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public sbyte[] cDisconnectType;          //掉线类型：
    //0为普通断线；2为报名参赛期间断线；3为楚汉争霸期间断线；4为自动填满次数达上线断线

    public Int32 iGetBFID;                   //抽到头花的id（没玩过约定为-1）
    public Int32 iGetBFPlayNum;              //抽到头花的id玩的局数(没玩过约定为-1) 
    public Int32 iGameType;                  // 进场方式1代表金币场2代表比赛3代表体验

    public byte cWeek;                    //周几开始比赛
    public byte cBeginTime;               //比赛开始时间（0.5找钟）
    public byte cEndTime;                 //比赛结束时间

    public Int32 iBuyCompeteMoney;            //可否使用元宝或银币购买比赛门票
    public Int32 iServerTime;                 //每天中午12点清零报名
    public Int32 iCompeteAllNum;              //报名人数，报名成功后，才用此信息
    public Int32 iTryoutAmount;               //体验场剩余金额
    public Int32 iBuyCompeteRate;             //购买比赛时银币转元宝比率
    public Int32 iTryoutAmountLine;           //体验场金额上限
    public Int32 iTodayCompeteAllBonusYB;     //比赛彩金
    public Int32 iToalBonusYB;                //体验场奖金池
    public Int32 iCompeteJoinMoney;           //比赛人数大于需要发送报名
    public sbyte cCompeteType;                //比赛阶段0比赛未开始1报名期间2报名结束楚汉争霸3斗地主牌型区比赛4开始比赛自动坐下
    public Int32 iCompeteInfo;                //锦标赛报名情况: 0:报名 >0:已报名
    public Int32 iStructSize;                 // 结构大小

    //基础信息
    public Int32 iBasePoint;                 //底分
    public Int32 iMinPoint;                  //最低点数
    public Int32 iMaxPoint;                  //最高点数
    public Int32 iMainPoint;                 //主点数
    public Int32 iTotalPoint;                //当局累计点数
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iDemandPoint;             //记录各玩家的点数                   
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iDemandTotal;             //记录各玩家的总计点数           

    //手牌信息
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public sbyte[] cCards;                   //玩家手牌
    /// <summary>
    /// Like cCards above, this has 25 signed-byte entries, while the type, abandon and show-hand
    /// arrays below hold 5.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public sbyte[] cMaxCards;                //手牌最大牌型
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCardType;                //手牌牌型
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cIfAbandon;               //是否弃牌
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cIfShowHand;              //是否要亮过牌
    //玩家动作信息
    public sbyte cBanker;                     //庄家玩家
    public sbyte cSmallBlindPlayer;           //小盲玩家
    public sbyte cBigBlindPlayer;             //大盲玩家
    public sbyte cBoutNum;                   //当前轮次
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iSpaceMoney;              //玩家的余额信息（剩余的可投入额），用于副池

    //游戏信息动作
    public Int32 iSmallPileJackType;
    public Int32 iSmallPileJackNum;
    public Int32 iXJPotOutNum;
    public Int32 iGameState;
    public Int32 iHanveMoney;
    public Int32 iBigPileJackAllNum;               //综合奖池奖励奖金
    /// <summary>
    /// The two jackpot arrays have 4 entries, matching iBigPileJackType and iBigPilePercent in
    /// LRTableItem and SendGameuNumServerDef.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int32[] iBigPileJackType;               //综合奖池奖励类别
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int32[] iBigPilePercent;                //综合奖池奖池比例

    //牌桌内储存信息
    public int iMaxWinChips;       //单个玩家赢取最大筹码
    public int iFirstPointLimit;   //第一个押分限注
    public sbyte cBaseType;        //亮牌类型
    //动作信息
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iPillageBankerMultiple;//玩家抢庄倍数
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iDemandMultiple;     //玩家押点数倍数

    /// <summary>
    /// One Int32 per seat, matching the int element type of LRTableItem.iMiPaiStatus.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iMiPaiStatus;          //玩家密牌状态

    //动作信息
    public sbyte cIsGetJiShuEd;             //0表示没有捡鼠，1表示有
}

//点数投分通知广播
[StructLayout(LayoutKind.Sequential)]
public class PointDemandNoticeDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cTableNumExtra;              //桌子编号
    public sbyte cDemandType;                 //请求类型
    public Int32 iDemandMultiple;             //桌子可押点数的倍数
    public Int32 iDemandPoint;                //点数
    public Int32 iChipInPoint;                //投入分数
    public Int32 iTotalPoint;                 //当局累计点数
    public Int32 iTableTotalPoint;            //所有玩家累计桌子总点数
    public Int32 iSpareMoney;                 //玩家的余额信息（剩余的可投入额），用于副池
}

//看牌通知广播
[StructLayout(LayoutKind.Sequential)]
public class SeeCardsNoticeDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cTableNumExtra;              //桌子编号
    public sbyte cIfSeeCards;                 //是否已看过底牌
}

 //踢桌通知广播
[StructLayout(LayoutKind.Sequential)]
public class KickServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public byte cType;                       //广播类型(1为普通踢过广播,2为时间到了自动踢桌,3为逃跑踢桌)
    public Int32 iKickUserID;                //踢牌玩家的ID(踢牌广播使用)
    /// <summary>
    /// A 4-byte int, like LRTableItem.iCentNum and GameResultServerDef.iCentNum.
    /// </summary>
    public Int32 iCentNum;                   //以底分走的局数(用于时间到了自动踢桌)
}

//点数上分返回
[StructLayout(LayoutKind.Sequential)]
public class GetPointServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
   public byte[] szEmpty = null;
}

//准备返回
[StructLayout(LayoutKind.Sequential)]
public class ReadyServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] szEmpty = null;
} 

//发牌
[StructLayout(LayoutKind.Sequential)]
public class DealCardsServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    /// <summary>
    /// When this seat index is handed to LRTableItem.DealCardOrders as the start seat, it must be 0
    /// to 4.
    /// </summary>
    public sbyte cFirstDealPlayer;            //发牌从庄家的下家开始
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public sbyte[] cCards;                    //玩家手牌
    /// <summary>
    /// Only 5 entries here, whereas cCards and the cMaxCards and cMaxCard arrays in the other
    /// bodies have 25.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cMaxCards;                 //手牌最大牌型
    /// <summary>
    /// A single hand type, not a per-seat array as in BaseCardsServerDef and GameResultServerDef.
    /// </summary>
    public sbyte cCardType;                   //手牌牌型
    /// <summary>
    /// The round number is a signed byte, so at most 127 fits.
    /// </summary>
    public sbyte cBoutNum;                   //当前轮次
    public sbyte cCallIn;                     //报警标志
}

//点数投分请求成功返回
[StructLayout(LayoutKind.Sequential)]
public class PointDemandServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cTableNumExtra;              //桌子编号
    public Int32 iMainPoint;                  //主点数
    /// <summary>
    /// These are signed bytes, the same type LRPlayerNode uses for its fields of these names, where
    /// -1 marks unset.
    /// </summary>
    public sbyte cIfShowHand;                 //是否要亮牌标志
    public sbyte cIfGameMoney;                //是否投入分数标志
}

//底牌投分成功跳转到下一阶段返回
[StructLayout(LayoutKind.Sequential)]
public class BaseCardsServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cFirstBasePlayer;            //第一个要亮牌玩家
    public sbyte cIfShowCards;                //是否要亮牌标志

    /// <summary>
    /// Each 25-entry card block here pairs with the 5-entry type and value arrays below, which hold
    /// one entry per seat.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public sbyte[] cCard;                     //底牌牌数据
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public sbyte[] cMaxCard;                  //手牌最大牌型
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCardType;                 //手牌牌型
    /// <summary>
    /// The card value travels as an sbyte, so each entry ranges from -128 to 127, while
    /// LRPlayerNode.iCardValue is an int.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCardValue;                //手牌点数
}

//游戏结束返回结果
[StructLayout(LayoutKind.Sequential)]
public class GameResultServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cResultType;                 //结局类型0为正常结束1为提前结束
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iMoneyResult;              //蜓Y果，即玩家的翰鼓非
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iAmountResult;             //蜓Y果，即玩家的入或A得金~
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCardType;                 //手牌牌型
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCardValue;                //手牌点数
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public sbyte[] cMaxCard;                  //手牌最大牌型
    /// <summary>
    /// A per-seat balance as Int32; LRPlayerNode keeps its own balance in iSelfSpareMoney.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iSpareMoney;               //玩家余额,每局最后发该消息给客户端
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iWinChip;                  //本局赢得筹码
    public sbyte cBaseCardsType;              //亮牌类型，0为自动亮牌，1为手动亮牌
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iGetXijNum;                //赢得喜签
    public Int32 iTableMoney;                 //底池筹码数，所有玩家投入的筹码数之和
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] bContinue;                 //记录玩家是否继续游戏
    public sbyte cKickType;                   //踢桌类型
    public Int32 iCentNum;                    //以底分走的局数
}

//发送局号，底注相关信息
[StructLayout(LayoutKind.Sequential)]
public class SendGameuNumServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    /// <summary>
    /// cGameNum is a string despite the c prefix, held in a 20-character buffer like
    /// AgainLoginResDef.cGameNum. LRTableItem keeps the same value as szGameNum.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string cGameNum;                        //游戏局号

    /// <summary>
    /// bFirstDemandPlayer and bBanker are seat indexes stored as signed bytes, despite the b
    /// prefix.
    /// </summary>
    public sbyte bFirstDemandPlayer;
    public sbyte bBanker;                          //庄家
    public Int32 iBasePoint;                       //底注
    public Int32 iMinPoint;                        //最低点数
    public Int32 iMaxPoint;                        //最高点数
    public Int32 iMaxWinChips;   //单个玩家赢取最大筹码
    public Int32 iFirstPointLimit;   //第一个押分限注
    public Int32 iXJPotOutNum;    //喜金池流出局数
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iDemandBase;               //选择不同倍数时下注最低花费

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int32[] iSpacePoint;              //分配初始余额(可投入额)
    public Int32 iSmallPileJackType;
    public Int32 iSmallPileJackNum;
    public Int32 iBigPileJackAllNum;                   //综合奖池奖励奖金
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int32[] iBigPileJackType;                   //综合奖池奖励类别
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int32[] iBigPilePercent;                    //综合奖池奖池比例
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] bKeysType;//密牌类型

    public sbyte cIsGetJiShuEd;             //0表示没有捡鼠，1表示有
}

//的踢玩家
[StructLayout(LayoutKind.Sequential)]
public class KickOutServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public byte cType;                        //广播类型1为系统踢玩家，2为玩家被人踢出
    public Int32 iKickUserID;                 //被踢玩家的ID
    /// <summary>
    /// The same 16-character width as szNickName in AgainLoginResDef, while PlayerNickNameNoticeDef
    /// uses 20.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string szKickName;                 //表踢愕牡昵称
}

//发送游戏房间信息
[StructLayout(LayoutKind.Sequential)]
public class SendRoomInfoDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte bIsAgainLogin;                    // 是否意味着重回房间
    /// <summary>
    /// Four carry amounts and four keep amounts, the same counts as iTakeMoney and iKeepMoney in
    /// LRTableItem.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int32[] iTakePoint;                     //携带分数
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int32[] iHoldMoney;                     //保留最低分数
    public Int32 iRoomType;                        //初，中，高倍场级别
    public Int32 iRoomLimit;                       //房间限制底分
    /// <summary>
    /// Same name and int width as LRTableItem.iTableMoney.
    /// </summary>
    public Int32 iTableMoney;                      //桌子上游戏积金
}

//抢庄请求
[StructLayout(LayoutKind.Sequential)]
public class PillageBankerReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public Int32 iPillageBankerMultiple;           //玩家抢庄倍数
}

//广播玩家抢庄倍数
[StructLayout(LayoutKind.Sequential)]
public class PillageBankerNoticeDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cTableNumExtra;                 //桌子编号
    public Int32 iPillageBankerMultiple;         //玩家抢庄倍数
}

//抢庄成功后最终庄家和闲家下注倍数区间返回
[StructLayout(LayoutKind.Sequential)]
public class PillageBankerResultServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    public sbyte cTableNumExtra;                 //桌子编号
    public Int32 iPillageBankerMultiple;         //玩家抢庄倍数
    /// <summary>
    /// The multiple range arrives as two separate Int32 bounds, minimum first.
    /// </summary>
    public Int32 iMinDemandMultiple;             //玩家可以押的最小倍数
    public Int32 iMaxDemandMultiple;             //玩家可以押的最大倍数
    /// <summary>
    /// These are signed bytes, one per seat, despite the i prefix used for the Int32 fields around
    /// them.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] iPillageBankerPlayers;        //玩家抢庄状态
}

/// <summary>
/// Peek request body: a header followed by 5 signed-byte card slots, fewer than the 25 used in the
/// hand arrays of the server bodies.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class MiPaiReqDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo = null;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCards;                    //玩家手牌
}
