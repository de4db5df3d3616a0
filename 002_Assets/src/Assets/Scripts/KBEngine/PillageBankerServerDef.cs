/*
 * Sequential-layout message holding a header followed by the int multiplier used when bidding for
 * banker.
 */
using System.Runtime.InteropServices;
using NetComm;
using CTcpBaseMsg = NetComm.CTcpBaseMsg;

//抢庄请求
[StructLayout(LayoutKind.Sequential)]
public class PillageBankerServerDef
{
    public CTcpBaseMsg.MsgHeadDef msgHeadInfo;    //消息头
	public int iPillageBankerMultiple; //使用的倍数
}
