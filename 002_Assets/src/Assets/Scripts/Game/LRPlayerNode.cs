/*
 * Holds one seat's state for a round of the card game: spare balance, bets, hand cards and the
 * best-hand arrangement, card type and value, round results, abandon and alarm flags, and kick
 * data. Clear runs the PlayerNodeBase clear and then Reset, so the base seat data and this round
 * data are wiped together. Reset restores the fields it lists to their start values. It uses -1 as
 * the unset mark for iMainPoint, iCardType and the two sbyte flags, and 5 for iPlayerMaxTimes.
 * iChipInPoint is not among those fields and keeps its value.
 */
using NetComm.GameLogic;

/// <summary>
/// 炸金花玩家类
/// </summary>
public class LRPlayerNode : PlayerNodeBase
{
    public int iSelfSpareMoney;             //自己的余额
    public int iBetMoney;                   //玩家押多少钱
    public int iChipInPoint;                //自己押了几分
    public int iTotalBetMoney;              //玩家自己总共押分
    public bool iPreGiveUP;                 //预弃牌状态
    public bool iPrePass;                   //预过牌状态

    /// <summary>
    /// Sized by GameConstant.MAX_HAND_CARDS. Reset swaps in new zero-filled arrays instead of
    /// clearing these, so a reference taken earlier still sees the old cards.
    /// </summary>
    public int[] iSelfCards = new int[GameConstant.MAX_HAND_CARDS];   //手牌
    public int iMainPoint = -1;             //首选型属下最大为5减
    public int iCardType = -1;              //牌类型  
    public int[] iMaxCards = new int[GameConstant.MAX_HAND_CARDS];    //最大牌型排序
    public int iPlayerMaxTimes = 5;         //自己的所属当局的最大bei           
    public int iCardValue;                  //最大手排值作比较用
    public int iGetXijNum;                  //赢得喜钱
    public int iMoneyResult;                //赢得金币，即玩家的净负分数
    public int iAmountResult;               //玩家输赢，即玩家的负得金额或赢得金额
    public int ifBreak;                     //是否是报警状态0正常1报警
    /// <summary>
    /// A value of 1 makes LRTableItem.DealCardOrders leave this seat out of the deal order.
    /// </summary>
    public int ifAbandon;                   //是否是弃牌状态
    public int iPunishNum;                  //踢出的罚金

    public int iCardMove;                   //牌的移动状态


    public sbyte cIfShowHand = -1;             //是否要亮X标志
    public sbyte cIfGameMoney = -1;            //是否押过分
    public int iKickType;                   //踢桌类型
    public int iMinPoint;                   //玩家的最低说牌分数
    public int iMaxPoint;                   //玩家的最高说牌分数
    public int iBankMaxTimes;
    public override void Clear()
    {
        base.Clear();
        Reset();
    }

    public void Reset()
    {
        iBankMaxTimes          = 0;
        iPlayerMaxTimes        = 5;
        iPreGiveUP             = false;
        iPrePass               = false;
        iMainPoint             = -1;
        iCardMove              = 0;
        cIfShowHand            = -1;
        cIfGameMoney           = -1;
        iSelfSpareMoney        = 0;
        iBetMoney              = 0;
        iTotalBetMoney         = 0;
        iSelfCards             = new int[GameConstant.MAX_HAND_CARDS];
        iMaxCards              = new int[GameConstant.MAX_HAND_CARDS];
        iCardType              = -1;
        iCardValue             = 0;
        iGetXijNum             = 0;
        iMoneyResult           = 0;
        iAmountResult          = 0;
        ifBreak                = 0;
        ifAbandon              = 0;
        iPunishNum             = 0;
        iKickType              = 0;
        iMinPoint              = 0;
        iMaxPoint              = 0;
    }
}
