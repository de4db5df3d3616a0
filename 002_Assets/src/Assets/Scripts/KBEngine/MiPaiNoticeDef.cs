/*
 * Sequential-layout message: a header, a table index, two inline arrays of five sbytes each for
 * cards, then a card type byte and a card value byte.
 */
using System.Runtime.InteropServices;
using NetComm;
using CTcpBaseMsg = NetComm.CTcpBaseMsg;

//通知牌型
[StructLayout(LayoutKind.Sequential)]
public class MiPaiNoticeDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo;    //消息头
    public sbyte cTableNumExtra;		// 桌号,0 base，多客户端在桌子内区分玩家
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cCard;		// 牌
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public sbyte[] cMaxCard;		// 牌
    public sbyte cCardType;  //牌型
    public sbyte cCardValue;    //牌编值
}
