/// <summary>
/// Integer message IDs for the table protocol. By name they split into requests (22 to 25, 32, 39,
/// 40 and 248) and notices, replies and info messages (53 to 56, 58 and 64 to 73). Declaration
/// order does not follow value order and the ranges have gaps, so code must refer to these
/// constants by name rather than compute IDs from offsets. Each value must equal the ID the other
/// end of the connection uses for the same message.
/// </summary>
public class Msg
{
    public const int POINT_DEMAND_REQ_MSG               = 22;       /*! 请求点数要求 */
    public const int DEAL_OK_REQ_MSG                    = 23;       /*! 请求发牌完毕 */
    public const int PILLAGE_BANKER_REQ_MSG             = 24;       /*! 请求抢庄 */
    public const int MI_PAI_REQ_MSG                     = 25;       //密牌请求

    public const int PEIPAI_REQ_MSG                     = 32;       /* 请求陪牌   */
    public const int BASE_CARD_REQ_MSG                  = 39;		/* 请求底牌   */
    public const int GET_POINT_REQ_MSG                  = 40;       /* 点数上分   */

    public const int URGR_CARD_MSG                      = 248;       /* 催牌   */

    public const int MI_PAI_NOTICE_MSG                  = 53;       /*! 广播玩家密牌 */
    public const int POINT_DEMAND_NOTICE_MSG            = 54;       /*! 广播可押点数 */
    public const int SEND_GAME_NUMER_MSG                = 55;       /*! 发送游戏局号、底注、最低点数、最高点数 及奖池信息 */
    public const int PILLAGE_BANKER_NOTICE_MSG          = 56;       //广播抢庄返回

    public const int SEND_ROOM_INFO_MSG                 = 64;       /*! 发送游戏房间信息 */
    public const int PILLAGE_BANKER_RESULT_SERVER_MSG   = 65;       /*! 抢庄结果返回 */
    public const int PILLAGE_BANKER_SERVER_MSG          = 66;       //抢庄请求返回

    public const int SEE_CARDS_SERVER_MSG               = 67;       /*! 底牌瞄返回 */

    public const int SEE_CARDS_NOTICE_MSG               = 68;       /*! 广播玩家是否瞄过底牌 */


    public const int GET_POINT_SERVER_MSG               = 69;       //点数上分返回
    public const int READY_SERVER_MSG                   = 70;       //准备消息返回
    public const int DEAL_CARDS_SERVER_MSG              = 71;       /*! 发牌 */
    public const int POINT_DEMAND_SERVER_MSG            = 72;       /*! 点数投分 */
    public const int BASE_CARD_SERVER_MSG               = 73;       //底牌投分

    public const int PLAYER_NICK_NAME_MSG               = 58;       /*! 玩家昵称 */
}
