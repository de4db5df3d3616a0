// Stand-in for the game's servers: the web interface on the HTTP port, in CHttpClient's wire form
// (POST <host><type>&g=<game id>&c=<0|1>, body and reply Base64 of the bytes crypted by CHttpDefCryptor). It serves
// the room list (39), the account service (26, 40966, 40965, 40974, 40963, 40976, 40977) with accounts kept in memory,
// and billing (40981, 40979, 41013, 21), which answers unpaid unless a test's own call sets m_bBillingPaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetComm;
using NetComm.CHttpBaseMsg;
using Utilities;

public partial class ServerHost
{
    class WebAccount
    {
        public string m_strPasswordMD5;
        public int m_iUserID;
    }

    public int m_iHttpPort = -1;                  //-1: no web interface; 0: a free port
    public int m_iGameID;                         //the game whose rooms the interface serves
    public int m_iNewVersion = 1401;              //the newest client; older ones may update
    public int m_iMinVersion = 1300;              //clients older than this must update
    public string m_strNotice = "";               //a notice the version check shows instead (console: notice TEXT)
    public bool m_bBillingPaid;                   //only a test's own call sets it: billing answers paid
    public const string ChargeNumber = "10655198";

    readonly Dictionary<string, WebAccount> m_dictAccounts = new Dictionary<string, WebAccount>();
    int m_iNextAccountID = 38000001;

    public string InterfaceUrl
    {
        get { return "http://127.0.0.1:" + m_iHttpPort + "/MoblieHttpReq/HandleHttpReq.do?v="; }
    }

    void ServeHttp(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream s = client.GetStream();
                StringBuilder head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)s.ReadByte());
                string[] lines = head.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None);
                int iLength = 0;
                foreach (string l in lines)
                {
                    if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) iLength = int.Parse(l.Substring(15).Trim());
                }
                byte[] body = new byte[iLength];
                for (int got = 0; got < iLength; ) got += s.Read(body, got, iLength - got);

                //POST /…?v=<type>&g=<game id>&c=<crypted>
                string query = lines[0].Split(' ')[1];
                query = query.Substring(query.IndexOf("?v=") + 3);
                string[] fields = query.Split('&');
                int iType = int.Parse(fields[0]);
                CHttpDefCryptor cryptor = new CHttpDefCryptor();
                foreach (string f in fields)
                {
                    if (f.StartsWith("g=")) cryptor.SetGameID(int.Parse(f.Substring(2)));
                    if (f.StartsWith("c=")) cryptor.EnableCrypt(f == "c=1");
                }
                byte[] data = Convert.FromBase64String(Encoding.UTF8.GetString(body).Trim());
                data = (byte[])cryptor.DeCrypt(data, data.Length);
                byte[] reply = null;
                lock (m_lock)
                {
                    Run(delegate { reply = HandleHttp(iType, cryptor.GetGameID(), data); });
                }
                if (reply == null) reply = Error(99, "服务器内部错误");
                byte[] answer = Encoding.UTF8.GetBytes(Convert.ToBase64String((byte[])cryptor.EnCrypt(reply)));
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
                s.Write(header, 0, header.Length);
                s.Write(answer, 0, answer.Length);
            }
            catch (Exception e)
            {
                Print("[web] " + e.Message);
            }
        }
    }

    static byte[] Error(int iResult, string strText)
    {
        CHttpErrorRes res = new CHttpErrorRes();
        res.iResult = iResult;
        res.szMsgText = strText;
        return XConvert.ToByte(res);
    }

    static byte[] Ok()
    {
        return BitConverter.GetBytes(0);
    }

    byte[] HandleHttp(int iType, int iGameID, byte[] data)
    {
        Print("[web] <- " + iType + " game " + iGameID + " (" + data.Length + " bytes)");
        byte[] reply = HttpReply(iType, iGameID, data);
        Print("[web] -> " + iType + " result " + BitConverter.ToInt32(reply, 0));
        return reply;
    }

    byte[] HttpReply(int iType, int iGameID, byte[] data)
    {
        switch (iType)
        {
            case 39:
                return RoomList(XConvert.ToObject<RoomInfoMsgDef>(data));
            case 26:
                {
                    RandRegMsg msg = XConvert.ToObject<RandRegMsg>(data);
                    string name;
                    do name = "guest" + m_sRandom.Next(100000, 1000000); while (m_dictAccounts.ContainsKey(name));
                    RandRegRes res = new RandRegRes();
                    res.szUserName = name;
                    res.szPasswd = m_sRandom.Next(100000, 1000000).ToString();
                    AddAccount(name, res.szPasswd);
                    return XConvert.ToByte(res);
                }
            case 40966:
                {
                    OrdinaryRegMsg msg = XConvert.ToObject<OrdinaryRegMsg>(data);
                    string name = StringUtils.EraseZeroTail(msg.szUserName);
                    if (name.Length == 0 || StringUtils.EraseZeroTail(msg.szPassword).Length == 0) return Error(1, "用户名和密码不能为空");
                    if (m_dictAccounts.ContainsKey(name)) return Error(2, "该用户名已被注册");
                    AddAccount(name, StringUtils.EraseZeroTail(msg.szPassword));
                    return Ok();
                }
            case 40965:
                {
                    UserLoginMsg msg = XConvert.ToObject<UserLoginMsg>(data);
                    WebAccount account;
                    if (!m_dictAccounts.TryGetValue(StringUtils.EraseZeroTail(msg.szUserName), out account)) return Error(3, "用户不存在");
                    if (account.m_strPasswordMD5 != StringUtils.EraseZeroTail(msg.szPassword)) return Error(4, "密码错误");
                    return Ok();
                }
            case 40974:
                return Ok();
            case 40963:
                return VersionCheck(XConvert.ToObject<EnterGameMsg>(data));
            case 40976:
                {
                    GetPhoneRegSeqRes res = new GetPhoneRegSeqRes();
                    res.szValue = m_sRandom.Next(100000, 1000000).ToString("X6") + m_sRandom.Next(100000, 1000000).ToString("X6");
                    return XConvert.ToByte(res);
                }
            case 40977:
                //no SMS reaches the stand-in: the registration SMS is never received (the error form the client reads first)
                return Error((int)CKeyWordsConstant.ePhoneRegCode.ePR_SMSSendResDelay, "尚未收到注册短信");
            case 40981:
                {
                    ChargeCheckMsgDef msg = XConvert.ToObject<ChargeCheckMsgDef>(data);
                    if (msg.iAppendAmount <= 0) return Error(1, "充值金额不正确");
                    return Ok();
                }
            case 40979:
                {
                    ChargeCommonMsgDef msg = XConvert.ToObject<ChargeCommonMsgDef>(data);
                    if (!m_bBillingPaid) return Error(5, "支付未完成");
                    GetUser(msg.iUserID).m_iMoney += msg.iAppendAmount * 100;
                    return Ok();
                }
            case 41013:
                return ChargeOrder(XConvert.ToObject<LianTongApiOrder>(data));
            case 21:
                {
                    GameRefreshUserDataRes res = new GameRefreshUserDataRes();
                    res.iMoney = GetUser(XConvert.ToObject<GameRefreshUserDataMsg>(data).iUserId).m_iMoney;
                    return XConvert.ToByte(res);
                }
        }
        return Error(98, "未知的请求 " + iType);
    }

    void AddAccount(string name, string password)
    {
        WebAccount account = new WebAccount();
        account.m_strPasswordMD5 = StringUtils.StrToMD5(password);
        account.m_iUserID = m_iNextAccountID++;
        m_dictAccounts[name] = account;
    }

    /// <summary>The servers, room types and rooms this stand-in runs: the centre server and its one room type.</summary>
    byte[] RoomList(RoomInfoMsgDef msg)
    {
        if (msg.iReqGameID != m_iGameID) return Error(1, "该游戏暂未开放房间");
        HttpServerInfoDef server = new HttpServerInfoDef();
        server.iGameServerID = 1;
        server.iGameServerIP = LoopbackIP;
        server.iGameServerPort = m_iCentrePort;
        HttpRoomTypeInfoDef roomType = new HttpRoomTypeInfoDef();
        roomType.iRoomTypeID = m_iRoomType == 0 ? 5 : 15;
        HttpRoomInfoDef room = new HttpRoomInfoDef();
        room.iRoomTypeID = roomType.iRoomTypeID;
        room.iServerID = server.iGameServerID;
        return Join(Ok(), BitConverter.GetBytes(1), server, BitConverter.GetBytes(1), roomType, BitConverter.GetBytes(1), room);
    }

    byte[] VersionCheck(EnterGameMsg msg)
    {
        EnterGameRes res = new EnterGameRes();
        res.iNewVersionNum = m_iNewVersion;
        res.szUpdateURL = "http://127.0.0.1:" + m_iHttpPort + "/download";
        if (msg.iEnterGameID != m_iGameID) res.iResult = (int)Result.ResultAppUnrun;
        else if (m_strNotice.Length > 0)
        {
            res.iResult = (int)Result.ResultTextMode;
            res.szMsgText = m_strNotice;
        }
        else if (msg.iCheckVersionNum < m_iMinVersion)
        {
            res.iResult = (int)Result.GotoUpdateForce;
            res.szMsgText = "您的版本过旧, 请更新到最新版本";
        }
        else if (msg.iCheckVersionNum < m_iNewVersion)
        {
            res.iResult = (int)Result.GotoUpdateOption;
            res.szMsgText = "有新版本, 是否更新?";
        }
        return XConvert.ToByte(res);
    }

    /// <summary>A Unicom SMS order: the SMS to send and its number; the money arrives only when billing answers paid.</summary>
    byte[] ChargeOrder(LianTongApiOrder msg)
    {
        LianTongApiOrderRes res = new LianTongApiOrderRes();
        WebAccount account;
        if (!m_dictAccounts.TryGetValue(StringUtils.EraseZeroTail(msg.szUserName), out account) || msg.infullAmount <= 0)
        {
            byte[] fail = Encoding.UTF8.GetBytes("订单无效");
            res.iFailLen = (uint)fail.Length;
            return Join(res, fail);
        }
        byte[] content = Encoding.UTF8.GetBytes("LT" + account.m_iUserID + "Y" + msg.infullAmount);
        byte[] number = Encoding.UTF8.GetBytes(ChargeNumber);
        res.iRt = 1;
        res.iMsgLen = content.Length;
        res.iToLen = number.Length;
        if (m_bBillingPaid) GetUser(account.m_iUserID).m_iMoney += msg.infullAmount * 100;
        return Join(res, content, number);
    }
}
