// Stand-in for the game's servers (not in the project): the centre server, the game server and the web interface
// (WebInterface.cs), bound to 127.0.0.1.
// The centre answers an auth with the server list naming the game server; the game server authenticates, sends props,
// server and room info, takes chips, seats the player at a table with computer players and keeps the table going.
// It reads and writes the project's own message classes (NetComm.CTcpBaseMsg, Union.cs) through XConvert, so no byte
// layout is written twice. One line is printed for each message taken and sent; typed commands send notices (help).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetComm.CTcpBaseMsg;

public partial class ServerHost
{
    class Timed
    {
        public DateTime time;
        public Action action;
    }

    readonly object m_lock = new object();
    readonly List<Timed> m_listTimed = new List<Timed>();
    readonly List<TcpListener> m_listListeners = new List<TcpListener>();
    volatile bool m_bStopped;

    public int m_iCentrePort;
    public int m_iGamePort;
    public int m_iRoomType;
    public TextWriter m_sLog = Console.Out;

    public ServerHost(int iCentrePort, int iGamePort, int iRoomType)
    {
        m_iCentrePort = iCentrePort;
        m_iGamePort = iGamePort;
        m_iRoomType = iRoomType;
    }

    /// <summary>Listens on the centre port, the game port and the game port + 1 (port 0: free ports).</summary>
    public void Start()
    {
        m_iCentrePort = Listen(m_iCentrePort, "centre");
        while (true)
        {
            int iGame = Listen(m_iGamePort, "game");
            try
            {
                Listen(iGame + 1, "stack");
                m_iGamePort = iGame;
                break;
            }
            catch (SocketException)
            {
                if (m_iGamePort != 0) throw;
                m_listListeners[m_listListeners.Count - 1].Stop();
                m_listListeners.RemoveAt(m_listListeners.Count - 1);
            }
        }
        if (m_iHttpPort >= 0) m_iHttpPort = Listen(m_iHttpPort, "web");
        Thread timer = new Thread(TimerLoop);
        timer.IsBackground = true;
        timer.Start();
        Print("[server] centre 127.0.0.1:" + m_iCentrePort + ", game 127.0.0.1:" + m_iGamePort + " (+1), room type " + m_iRoomType
            + (m_iHttpPort >= 0 ? ", web interface " + InterfaceUrl : ""));
    }

    public void Stop()
    {
        m_bStopped = true;
        foreach (TcpListener l in m_listListeners) l.Stop();
        lock (m_lock)
        {
            foreach (ServerPlayer p in m_dictUsers.Values)
            {
                if (p.m_sSession != null) p.m_sSession.Close();
            }
        }
    }

    int Listen(int iPort, string kind)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, iPort);
        listener.Start();
        m_listListeners.Add(listener);
        Thread t = new Thread(delegate()
        {
            try
            {
                while (!m_bStopped)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    if (kind == "web") ThreadPool.QueueUserWorkItem(delegate { ServeHttp(client); });
                    else new Session(this, kind, client);
                }
            }
            catch (Exception)
            {
            }
        });
        t.IsBackground = true;
        t.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    /// <summary>127.0.0.1 as the messages carry an address: its bytes in memory order.</summary>
    static readonly uint LoopbackIP = BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0);

    /// <summary>A message's parts laid out one after the other: message classes through XConvert, bytes as they are.</summary>
    public static byte[] Join(params object[] parts)
    {
        List<byte> bytes = new List<byte>();
        foreach (object part in parts) bytes.AddRange(part is byte[] ? (byte[])part : Utilities.XConvert.ToByte(part));
        return bytes.ToArray();
    }

    public void Print(string line)
    {
        lock (m_sLog) m_sLog.WriteLine(line);
    }

    /// <summary>Runs an action on the server's lock after the given seconds.</summary>
    public void After(float seconds, Action action)
    {
        Timed t = new Timed();
        t.time = DateTime.Now.AddSeconds(seconds);
        t.action = action;
        lock (m_lock) m_listTimed.Add(t);
    }

    void TimerLoop()
    {
        while (!m_bStopped)
        {
            Thread.Sleep(20);
            lock (m_lock)
            {
                foreach (Timed t in m_listTimed.ToArray())
                {
                    if (t.time > DateTime.Now) continue;
                    m_listTimed.Remove(t);
                    Run(t.action);
                }
            }
        }
    }

    void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Print("[server] " + e);
        }
    }

    public void Receive(Session s, int iType, byte[] msg)
    {
        lock (m_lock)
        {
            if (iType != 224 || s.m_strKind != "stack") Print("[" + s.Name + "] <- " + iType + " " + DescribeRequest(iType, msg));
            Run(delegate
            {
                if (s.m_strKind == "centre") HandleCentre(s, iType, msg);
                else if (s.m_strKind == "game") HandleGame(s, iType, msg);
            });
        }
    }

    /// <summary>The client's messages the servers read, by type.</summary>
    static readonly Dictionary<int, Type> m_dictRequests = new Dictionary<int, Type>
    {
        { 225, typeof(AuthenReqDef) }, { 40, typeof(GetPointReqDef) }, { 226, typeof(SitDownReqDef) }, { 228, typeof(EscapeReqDef) },
        { 22, typeof(PointDemandReqDef) }, { 39, typeof(BaseCardOKReqDef) }, { 24, typeof(PillageBankerReqDef) }, { 248, typeof(UrgeCardDef) }
    };

    static string DescribeRequest(int iType, byte[] msg)
    {
        Type t;
        if (!m_dictRequests.TryGetValue(iType, out t)) return "(" + msg.Length + " bytes)";
        object req = typeof(Utilities.XConvert).GetMethod("ToObject", new Type[] { typeof(byte[]) }).MakeGenericMethod(t).Invoke(null, new object[] { msg });
        return Session.Describe(new object[] { req });
    }

    public void Closed(Session s)
    {
        lock (m_lock)
        {
            Print("[" + s.Name + "] closed");
            if (s.m_strKind == "game" && s.m_sPlayer != null && s.m_sPlayer.m_sSession == s) Run(delegate { PlayerGone(s.m_sPlayer); });
        }
    }

    void HandleCentre(Session s, int iType, byte[] msg)
    {
        if (iType != 225) return;
        AuthenReqDef req = Utilities.XConvert.ToObject<AuthenReqDef>(msg);
        Print("[" + s.Name + "] auth user " + IPAddress.NetworkToHostOrder(req.iUserID) + " server " + req.iServerID);
        CenterServerResDef res = new CenterServerResDef();
        res.iNum = 1;
        ServerInfoDef server = new ServerInfoDef();
        server.iIP = LoopbackIP;
        server.sPort = (ushort)m_iGamePort;
        s.Send(240, res, server);
    }

    public static void Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("usage: Server CENTREPORT GAMEPORT ROOMTYPE [HTTPPORT]");
            return;
        }
        ServerHost host = new ServerHost(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]));
        if (args.Length > 3) host.m_iHttpPort = int.Parse(args[3]);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            if (!host.Command(line)) Console.WriteLine(CommandHelp);
        }
        //with no console input, run until killed
        if (line == null) Thread.Sleep(Timeout.Infinite);
        host.Stop();
    }
}
