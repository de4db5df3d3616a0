/*
 * Declares the request and reply records for the HTTP calls: version check, room list, login and
 * login log, random, ordinary and phone registration, charge check and charge, SMS ordering and
 * user data refresh, along with the enums whose values fill their integer fields. A request object
 * becomes its body by field order, and a reply is read back into the matching class, so the order
 * of fields and each SizeConst are the byte layout both ends agree on. Several replies declare
 * only a head, and the counted lists, text or receipt bytes after it are read from the body by
 * offset. The classes carry no logic and share no state.
 */
using System;
using System.Runtime.InteropServices;

//HTTP 消息: 请求体为 XConvert.ToByte(msg), 返回体以 Int32 iResult 开头(0 成功, 否则为 CHttpErrorRes)
namespace NetComm.CHttpBaseMsg
{
    public enum Result
    {
        ResultOK = 0,                            //版本正常
        ResultAppUnrun = 1,                      //游戏未开放
        ResultTextMode = 2,                      //显示文字
        GotoUpdateForce = 3,                     //强制更新
        GotoUpdateOption = 4,                    //可选更新
    }

    public enum SpecialFlag
    {
        UpdateNetwork = 1,                       //WIFI 下强制更新
    }

    public enum ePlatform
    {
        ePlatform_IOS = 1,
    }

    public enum enMoneyChangeReson
    {
        E_MCR_IAP = 1,                           //App Store 充值
    }

    //请求房间信息(39)
    [StructLayout(LayoutKind.Sequential)]
    public class RoomInfoMsgDef
    {
        public Int32 iReqGameID;
        /// <summary>
        /// SizeConst fixes the width of this text slot, so the record has the same size whatever
        /// the name's length, and a name longer than the slot does not fit whole.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szOsName;
    }

    //房间信息返回, 后跟服务器、房间类型、房间三个列表(Int32 个数 + 元素)
    [StructLayout(LayoutKind.Sequential)]
    public class RoomInfoResDef
    {
        /// <summary>
        /// Only a zero result is followed by the three counted lists; with any other value the body
        /// is read in the error layout instead.
        /// </summary>
        public Int32 iResult;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class HttpServerInfoDef
    {
        public Int32 iGameServerID;
        public UInt32 iGameServerIP;             //IP 地址(内存字节序即地址字节)
        public Int32 iGameServerPort;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class HttpRoomTypeInfoDef
    {
        public Int32 iRoomTypeID;
        public Int32 iIfFreeRoom;                //RoomInfo.IfFreeRoomType
    }

    [StructLayout(LayoutKind.Sequential)]
    public class HttpRoomInfoDef
    {
        public Int32 iRoomTypeID;
        public Int32 iServerID;
    }

    //安卓启动参数
    [StructLayout(LayoutKind.Sequential)]
    public class UserLoginDataDef
    {
        public Int32 iUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szNickName;
        /// <summary>
        /// Same widths as UserLoginMsg's name (32) and password (33), so launch values fit the
        /// login request without cutting.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szPasswd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserToken;
    }

    //登录(40965)
    [StructLayout(LayoutKind.Sequential)]
    public class UserLoginMsg
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        /// <summary>
        /// 33 is the 32 hex digits of an MD5 digest, as StringUtils.StrToMD5 returns, plus one
        /// terminating zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szPassword;                //MD5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szMac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szOsName;
        public Int32 iSpecialReqFlag;
        public Int32 iVersionNum;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class UserLoginRes
    {
        public Int32 iResult;
    }

    //登录日志(40974)
    [StructLayout(LayoutKind.Sequential)]
    public class LobbyLoginLogMsg
    {
        public Int32 iUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szMac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szConnMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szOsName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szResolution;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szOSVersion;
        public Int32 iVersionNum;
        public Int32 iLoginType;
        public Int32 iAgentID;
    }

    //随机注册(26)
    [StructLayout(LayoutKind.Sequential)]
    public class RandRegMsg
    {
        public Int32 iMsgType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szMac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUdid;
        public Int32 iAgentId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cSpreadName;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class RandRegRes
    {
        /// <summary>
        /// The account made by random registration comes back in slots as wide as UserLoginMsg's
        /// name and password, 32 and 33.
        /// </summary>
        public Int32 iResult;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szPasswd;
    }

    //普通注册(40966)
    [StructLayout(LayoutKind.Sequential)]
    public class OrdinaryRegMsg
    {
        public Int32 iMsgType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szMac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szOsName;
        public Int32 iVersionNum;
        public Int32 iAgentId;
    }

    //版本检查(40963)
    [StructLayout(LayoutKind.Sequential)]
    public class EnterGameMsg
    {
        public Int32 iEnterGameID;
        public Int32 iVersionGameID;
        public Int32 iCheckVersionNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szOsName;
        public Int32 iFlag;
    }

    //版本检查返回, 文字从第 12 字节开始
    [StructLayout(LayoutKind.Sequential)]
    public class EnterGameRes
    {
        /// <summary>
        /// Three Int32 fields of 4 bytes come first, 3 × 4 = 12, which is why szMsgText starts at
        /// byte 12; szUpdateURL follows after its 256-wide slot.
        /// </summary>
        public Int32 iResult;                    //Result
        public Int32 iSpecialFlag;               //SpecialFlag
        public Int32 iNewVersionNum;
        /// <summary>
        /// Text read from a fixed slot can end in zero padding; StringUtils.EraseZeroTail cuts it
        /// at the first '\0'.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szMsgText;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szUpdateURL;
    }

    //请求手机注册序列号(40976)
    [StructLayout(LayoutKind.Sequential)]
    public class GetPhoneRegSeqMsg
    {
        public Int32 iMsgType;
        public Int32 iUserID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class GetPhoneRegSeqRes
    {
        /// <summary>
        /// Same 32 width as PhoneRegMsg.szPhoneRegSeq, so a value returned here fits that request
        /// unchanged.
        /// </summary>
        public Int32 iResult;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szValue;
    }

    //手机注册(40977)
    [StructLayout(LayoutKind.Sequential)]
    public class PhoneRegMsg
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szPhoneNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szMac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPhoneRegSeq;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class PhoneRegRes
    {
        /// <summary>
        /// Of that enum only ePR_UserRegOk is 0; values 1 to 4 are the other outcomes.
        /// </summary>
        public Int32 iResult;                    //CKeyWordsConstant.ePhoneRegCode
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szPasswd;
    }

    //充值检查(40981)
    [StructLayout(LayoutKind.Sequential)]
    public class ChargeCheckMsgDef
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        public Int32 iUserID;
        public Int32 iAppendAmount;              //人民币
        public Int32 iClientVerNum;
    }

    //充值(40979), 后跟 iIOSDataLen 字节的收据
    [StructLayout(LayoutKind.Sequential)]
    public class ChargeCommonMsgDef
    {
        public Int32 iMsgType;
        public Int32 iAppendAmount;
        public Int32 iUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        /// <summary>
        /// Must equal the count of receipt bytes appended after this record, because the body gives
        /// no other length for them.
        /// </summary>
        public Int32 iIOSDataLen;
        public Int32 iMoneyType;
        public Int32 iAppendType;                //enMoneyChangeReson
        public Int32 iPlatformType;              //ePlatform
    }

    //联通短信下单(41013)
    [StructLayout(LayoutKind.Sequential)]
    public class LianTongApiOrder
    {
        public Int32 iPlatForm;
        public Int32 infullAmount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szIMSI;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string cMac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cSource;
    }

    //下单返回, 成功时后跟短信内容(iMsgLen)与号码(iToLen), 失败时后跟错误文字(iFailLen)
    [StructLayout(LayoutKind.Sequential)]
    public class LianTongApiOrderRes
    {
        public Int32 iRt;                        //1 成功
        public Int32 iType;                      //0 短信
        /// <summary>
        /// After the 20-byte head (five 4-byte fields), a successful reply holds iMsgLen bytes of
        /// SMS text, then iToLen bytes of number, so the number starts at 20 + iMsgLen; e.g.
        /// iMsgLen 30 puts it at byte 50.
        /// </summary>
        public Int32 iMsgLen;
        public Int32 iToLen;
        /// <summary>
        /// On failure the error text starts right after the same head, at byte 20, and runs for
        /// iFailLen bytes.
        /// </summary>
        public UInt32 iFailLen;
    }

    //刷新玩家数据(21)
    [StructLayout(LayoutKind.Sequential)]
    public class GameRefreshUserDataMsg
    {
        public Int32 iUserId;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class GameRefreshUserDataRes
    {
        public Int32 iResult;
        public Int32 iMoney;                     //波克点
    }
}
