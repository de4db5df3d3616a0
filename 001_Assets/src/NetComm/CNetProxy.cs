/*
 * Opens a TCP connection through an HTTP proxy: it connects to the proxy directly, asks it with
 * CONNECT to reach the target host and port, and reads the reply header one byte at a time.
 * ProxyInfo carries the proxy's type, address, port and optional login. On a 200 status the same
 * client is returned with its read timeout set back to infinite, so later reads through the tunnel
 * wait without limit; any failure closes the client and rethrows.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace NetComm
{
    //代理信息
    public class ProxyInfo
    {
        public CNetProxy.ProxyType mProxyType;
        public string mProxyHost;
        public int mProxyPort;
        public string mProxyUser;
        public string mProxyPass;
    }

    //经代理建立连接
    public class CNetProxy
    {
        public enum ProxyType
        {
            PROXY_HTTP = 1,     //HTTP CONNECT 代理
        }

        //连上代理, 请求 CONNECT strHost:uPort, 代理回答 200 后返回已打通的连接
        public static TcpClient Connect(ProxyInfo proxy, string strHost, ushort uPort, int iTimeoutMSec)
        {
            TcpClient client = CTcpBaseClient.ConnectDirect(proxy.mProxyHost, proxy.mProxyPort, iTimeoutMSec);
            try
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = iTimeoutMSec;
                string strTarget = strHost + ":" + uPort;
                string strReq = "CONNECT " + strTarget + " HTTP/1.1\r\nHost: " + strTarget + "\r\n";
                if (!string.IsNullOrEmpty(proxy.mProxyUser))
                {
                    // The credentials are user:pass as UTF-8 in Base64; when the user is empty no
                    // header is sent and the password is ignored.
                    string strAuth = Convert.ToBase64String(Encoding.UTF8.GetBytes(proxy.mProxyUser + ":" + proxy.mProxyPass));
                    strReq += "Proxy-Authorization: Basic " + strAuth + "\r\n";
                }
                // The extra CRLF ends the header block with a blank line; without it the proxy
                // keeps waiting for more headers.
                byte[] bytes = Encoding.ASCII.GetBytes(strReq + "\r\n");
                stream.Write(bytes, 0, bytes.Length);

                //逐字节读到空行, 不多读隧道里的数据
                StringBuilder sbRes = new StringBuilder();
                while (!sbRes.ToString().EndsWith("\r\n\r\n"))
                {
                    int b = stream.ReadByte();
                    if (b < 0)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                    sbRes.Append((char)b);
                }
                // Splitting on spaces takes the code from the status line, e.g. "HTTP/1.1 200
                // Connection established" gives status[1] == "200"; any other code throws with
                // that first line.
                string[] status = sbRes.ToString().Split(' ');
                if (status.Length < 2 || status[1] != "200")
                {
                    throw new Exception("proxy refused: " + sbRes.ToString().Split('\r')[0]);
                }
                stream.ReadTimeout = System.Threading.Timeout.Infinite;
                return client;
            }
            catch
            {
                client.Close();
                throw;
            }
        }
    }
}
