/*
 * Declares the fixed-layout TCP messages the client sends and receives: authentication, server
 * lists, player and prop information, seating and ready actions, and leave and reconnect notices.
 * Classes that carry msgHeadInfo have it as their first field, where CTcpUpperPacker writes the
 * head; PlayerInfoResExtraDef, ServerInfoDef and PropInfoMDef have no head and appear nested
 * inline or after a count. A message ending in a count is followed by that many records, which are
 * read from the bytes after the declared fields. Integers marked network byte order need
 * IPAddress.NetworkToHostOrder before use.
 */
using System;
using System.Runtime.InteropServices;

//TCP 消息: 每个消息以 MsgHeadDef 开头, 由 XConvert 按字段顺序无填充地排列
namespace NetComm.CTcpBaseMsg
{
    //消息头: (整个消息长度 << 12) | 消息类型, 网络字节序, 由上层打包器填写
    [StructLayout(LayoutKind.Sequential)]
    public class MsgHeadDef
    {
        /// <summary>
        /// Bits 12 and up hold the whole message length in bytes and the low 12 bits hold the type
        /// (0 to 4095); e.g. a 4-byte message of type 1 packs to (4 &lt;&lt; 12) | 1 = 0x4001.
        /// Lengths of 2^20 bytes or more do not fit the 20 bits left.
        /// </summary>
        public Int32 iMsgHead;
    }

    //心跳
    [StructLayout(LayoutKind.Sequential)]
    public class KeepAliveDef
    {
        /// <summary>
        /// Only the head is sent, so the whole message is 4 bytes and the length in its head is 4.
        /// </summary>
        public MsgHeadDef msgHeadInfo = null;
    }

    //请求认证
    [StructLayout(LayoutKind.Sequential)]
    public class AuthenReqDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public Int32 iUserID;                    //玩家id(网络字节序)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserToken;               //登录令牌
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szVersionNum;              //客户端版本
        public sbyte cNowVerType;                //版本类型
        public byte cRoomNum;                    //房间编号
        /// <summary>
        /// Counting one byte per text character and no padding, this field starts at byte 58 (4 + 4
        /// + 32 + 16 + 1 + 1), and the whole request is 64 bytes.
        /// </summary>
        public Int32 iServerID;                  //断线重连的服务器编号(网络字节序)
        public sbyte cNetFlag;                   //网络标志
        public sbyte cLoginType;                 //登录类型 0:PC 1:IOS 2:Android
    }

    //玩家信息
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerInfoResExtraDef
    {
        public Int32 iUserID;                    //玩家id(网络字节序, 下同)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szNickName;                //玩家昵称
        public Int32 iAmount;                    //设备号
        public Int32 iMoney;                     //金币
        public sbyte cTableNum;                  //桌子编号
        public sbyte cTableNumExtra;             //座位编号, -1 未入座
        public Int32 iWinNum;                    //胜局
        public Int32 iLostNum;                   //负局
        public sbyte cVipType;                   //VIP 类型
        public sbyte cSeeTableNumExtra;          //旁观座位
        public sbyte cIconNum;                   //头像编号
        public sbyte cIfReady;                   //是否准备
        public Int32 iIntegral;                  //积分
        public Int32 iAreaID;                    //地区id
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szAreaName;                //地区名
        public Int32 iExpTime;                   //经验
        public Int32 iBuffA0;
        public Int32 iBuffA1;
        public Int32 iBuffA2;
        public Int32 iBuffB0;
        public Int32 iBuffB1;
        public Int32 iBuffB2;
        public Int32 iCompeteAmount;             //竞技券
        public Int32 iBankIntergral;             //银行积分
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szNickName2;               //第二昵称
    }

    //认证返回
    [StructLayout(LayoutKind.Sequential)]
    public class AuthenResDef
    {
        public MsgHeadDef msgHeadInfo = null;
        /// <summary>
        /// A single byte, so the Int32 fields after it begin at byte 5, one past a 4-byte boundary.
        /// </summary>
        public byte cResult;                     //0 成功, 其它为错误编号
        public Int32 iPlayNum;                   //局数(网络字节序, 下同)
        public Int32 iMinPoint;                  //最低点数
        public Int32 iMaxPoint;                  //最高点数
        public Int32 iBasePoint;                 //底注
        public Int32 iMinTime;
        public Int32 iMaxTime;
        public Int32 iServerTime;                //服务器时间
        public Int32 iCompeteInfo;               //桌面金额
        public Int32 iCenterServerID;            //账号所在的中心服务器
        public Int32 iServerID;                  //账号所在的服务器
        public Int32 iGetBFPlayNum;              //剩余局数
        /// <summary>
        /// Laid inline as the last block, so the player's fields start right after iGetBFPlayNum,
        /// at byte 5 + 11 × 4 = 49.
        /// </summary>
        public PlayerInfoResExtraDef PlayerInfo = null;
    }

    //中心服务器返回服务器列表, 后跟 iNum 个 ServerInfoDef
    [StructLayout(LayoutKind.Sequential)]
    public class CenterServerResDef
    {
        public MsgHeadDef msgHeadInfo = null;
        /// <summary>
        /// Only a positive count is followed by that many 6-byte ServerInfoDef records (4-byte IP
        /// plus 2-byte port).
        /// </summary>
        public Int32 iNum;                       //<0 服务器关闭, 0 满员
    }

    [StructLayout(LayoutKind.Sequential)]
    public class ServerInfoDef
    {
        public UInt32 iIP;                       //IP 地址(内存字节序即地址字节)
        public UInt16 sPort;                     //端口
    }

    //广播玩家信息, 后跟 cPlayerNum 个 PlayerInfoResExtraDef
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerInfoNoticeDef
    {
        public MsgHeadDef msgHeadInfo = null;
        /// <summary>
        /// A byte count, so one notice carries at most 255 player records.
        /// </summary>
        public byte cPlayerNum;
    }

    //道具
    [StructLayout(LayoutKind.Sequential)]
    public class PropInfoMDef
    {
        public Int32 iPropID;                    //道具id
        public Int32 iPropNum;                   //数量
        public Int32 iPropUsed;                  //已使用
        public Int32 iLastTime;                  //到期时间
    }

    //道具列表, 后跟 iNum 个 PropInfoMDef
    [StructLayout(LayoutKind.Sequential)]
    public class UserPropInfoResRadiusDef
    {
        public MsgHeadDef msgHeadInfo = null;
        /// <summary>
        /// Each following PropInfoMDef takes 16 bytes, so 3 props make the message 8 + 3 × 16 = 56
        /// bytes.
        /// </summary>
        public Int32 iNum;
    }

    //道具更新 iType 1:增加 2:减少 3:删除
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUpdateUserPropDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public Int32 iType;
        public PropInfoMDef propInfo = null;
    }

    //彩金抽奖
    [StructLayout(LayoutKind.Sequential)]
    public class ActivityMsgNoticeClientDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public Int32 iType;                      //1 进入彩金场 3,5 服务器消息 4 重新获得
        public Int32 iGetNum;                    //彩金数
    }

    //请求离开
    [StructLayout(LayoutKind.Sequential)]
    public class EscapeReqDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public sbyte cType;                      //EscapeType
    }

    //广播离开, 关闭客户端时后跟 float 经验
    [StructLayout(LayoutKind.Sequential)]
    public class EscapeNoticeLiteDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public Int32 iUserID;                    //玩家id(网络字节序)
        public sbyte cType;                      //EscapeType
    }

    //广播玩家重新登录
    [StructLayout(LayoutKind.Sequential)]
    public class LoginAgainNoticeDef
    {
        public MsgHeadDef msgHeadInfo = null;
        /// <summary>
        /// The seat of the player who logged in again, numbered like
        /// PlayerInfoResExtraDef.cTableNumExtra.
        /// </summary>
        public sbyte cTableNumExtra;
    }

    //广播玩家断线等待重新登录
    [StructLayout(LayoutKind.Sequential)]
    public class WaitLoginAgianNoticeDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public sbyte cTableNumExtra;
        public sbyte cDisconnectType;            //断线类型
    }

    //请求准备
    [StructLayout(LayoutKind.Sequential)]
    public class ReadyReqDef
    {
        public MsgHeadDef msgHeadInfo = null;
    }

    //广播准备
    [StructLayout(LayoutKind.Sequential)]
    public class ReadyNoticeDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public sbyte cTableNumExtra;
    }

    //请求入座
    [StructLayout(LayoutKind.Sequential)]
    public class SitDownReqDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public Int32 iSitType;
    }

    //入座返回
    [StructLayout(LayoutKind.Sequential)]
    public class SitDownResDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public sbyte cResult;                    //1 成功
        public sbyte cTableNumExtra;             //座位编号
    }

    //服务器其它信息
    [StructLayout(LayoutKind.Sequential)]
    public class ServerOrtherInfoDef
    {
        public MsgHeadDef msgHeadInfo = null;
        public Int32 iServerVer;                 //服务器版本
    }
}
