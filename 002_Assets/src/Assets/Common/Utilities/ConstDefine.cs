/*
 * Holds game-wide enums for web view kinds, betting actions, player heads and animation states,
 * resource sources and room operations.
 */
using UnityEngine;

public enum WebEffectType
{
    WEB_VIEW_GAME_AD = 0,   // 广告图片
    WEB_VIEW_GAME_AD_SCORE, // 抵用劵
    WEB_VIEW_GAME_CHARGE,   // 充值
    WEB_VIEW_GAME_MALL,     // 商城
    WEB_VIEW_GAME_EVENTS,   // 活动
    WEB_VIEW_GAME_OPEN_RECORD, // 开奖记录
    WEB_VIEW_GAME_ONLINE_QUES, // 在线客服
    WEB_VIEW_CHARGE_FAILED, // 充值失败
    WEB_VIEW_GAME_BUY_LOG, // 购买记录
}

/* 下注类型 */
public enum BetType
{
    /// <summary>
    /// Values are explicit and skip 2, so they cannot be used as consecutive indices.
    /// </summary>
    FOUR = 1,   // 下注
    TWO = 3,    // 跟注
    ONE = 4,    // 看牌
    PASS = 5,   // 让牌  
    GIVEUP = 6, // 弃牌
    DEMAND = 7, // 扣顶(要求比牌)
}

/// <summary>
/// Each value is five times the letter's position, so A is 5, B is 10 and N, the fourteenth, is 70.
/// </summary>
public enum AdapterANum
{
    A = 5,
    B = 10,
    C = 15,
    D = 20,
    E = 25,
    F = 30,
    G = 35,
    H = 40,
    I = 45,
    J = 50,
    K = 55,
    L = 60,
    M = 65,
    N = 70,
}

public enum PlayerType
{
    /// <summary>
    /// Values run from 0 to 7 in declaration order.
    /// </summary>
    PT_HEAD0 = 0, // 机器人
    PT_HEAD1,     // 莉莉安
    PT_HEAD2,     // 金丹子
    PT_HEAD3,     // 阿珂
    PT_HEAD4,     // 幼姬
    PT_HEAD5,     // 来玩啊
    PT_HEAD6,     // 平治
    PT_HEAD7,     // 浅雪
}

public enum PlayerAnimType
{
    PAT_IDLE = 0,
    PAT_NORMAL,
    PAT_NICTATION,
    PAT_SURPRISE,
    PAT_LOSE,
    PAT_WIN,
    PAT_ENABLED,
}

public enum ResourceLoadType
{
    /// <summary>
    /// RLT_RESOURCE is zero, so it is the default value of an unset ResourceLoadType field.
    /// </summary>
    RLT_RESOURCE = 0,
    RLT_ASSETBUNDLE,
}

/* 1下注2加注3跟注4过5弃牌6全押 */
public enum POKER_ROOM_OPT_TYPE
{
    /// <summary>
    /// Values are explicit, from 1 to 6.
    /// </summary>
    POKER_ROOM_OPT_CHIPIN = 1,
    POKER_ROOM_OPT_BIPIN = 2,
    POKER_ROOM_OPT_FOLLOWBET = 3,
    POKER_ROOM_OPT_GIVEUP = 4,
    POKER_ROOM_OPT_FOLD = 5,
    POKER_ROOM_OPT_ALLIN = 6,
}
