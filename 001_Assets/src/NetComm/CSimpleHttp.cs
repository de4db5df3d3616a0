/*
 * Performs one HTTP/1.1 GET or POST over a raw TCP socket, either on the calling thread through
 * SyncVisit or on a thread-pool worker through AsyncVisit, which only wraps SyncVisit. makeReqStr
 * builds the request text. SyncVisit sends it with any POST body, reads the whole reply into
 * memory and passes it to ParseResponseHeader. ParseResponseHeader fills StatusCode, the header
 * collection and the body bytes, using ParseChunckData for chunked replies. Results stay in shared
 * fields that callers read afterwards through bytes, text, error and isDone, and a 302 reply with
 * a Location header is followed by calling SyncVisit again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
namespace NetComm
{
    public class CSimpleHttp
    {
        public ConnectionType Connection;
        /// <summary>
        /// Value sent in the Host header. When it is null, makeReqStr fills it from the first URL,
        /// and it then stays fixed for later requests on this instance until a redirect clears it.
        /// </summary>
        public string Host;
        /// <summary>
        /// Used for the request text, the POST body, decoding the reply headers and the text
        /// property, so the byte offsets of headers and body depend on it.
        /// </summary>
        public Encoding Encoding;
        public string PostData;
        /// <summary>
        /// Only changes the Connection header; SyncVisit closes the socket after every reply either
        /// way.
        /// </summary>
        public bool KeepAlive;
        public int StatusCode;

        TcpClient m_sTcpClient;
        byte[] m_sBytes;
        string m_strError;
        WebHeaderCollection responseHeaders;
        bool m_bIsDone;
        /// <summary>
        /// Set by CancelRequest and cleared only by AsyncVisit. After a cancel, any direct
        /// SyncVisit call fails at once until AsyncVisit is used again.
        /// </summary>
        bool m_bCancelAsync;
        /// <summary>
        /// Connect timeout in seconds. SyncVisit multiplies it by 1000 before passing it to
        /// CAsyncTcpClient.Connect, so the default 10 becomes 10000.
        /// </summary>
        int m_iConnectTimeOut;

        private delegate void AsyncLogic(string str);

        public byte[] bytes
        {
            get
            {
                return m_sBytes;
            }
        }

        /// <summary>
        /// Decodes the body with Encoding on every read; returns null when no body has been stored.
        /// </summary>
        public string text
        {
            get
            {
                if (bytes != null)
                {
                    return Encoding.GetString(bytes);
                }
                return null;
            }
        }

        public string error
        {
            get
            {
                return m_strError;
            }
        }

        public bool isDone
        {
            get
            {
                return m_bIsDone;
            }
        }

        public int ConnectTimeOut
        {
            get
            {
                return m_iConnectTimeOut;
            }
            set
            {
                m_iConnectTimeOut = value;
            }
        }

        public CSimpleHttp()
        {
            Connection = ConnectionType.GET;
            Encoding = System.Text.Encoding.UTF8;
            KeepAlive = false;
            StatusCode = 0;
            m_bIsDone = false;
            m_bCancelAsync = false;
            m_iConnectTimeOut = 10;
            responseHeaders = new WebHeaderCollection();
        }

        /// <summary>
        /// Runs one request to completion and returns the body, or null when nothing was read or an
        /// exception occurred before parsing. Exceptions never escape; the message is kept in error
        /// with an "Exception: " prefix. A non-2xx status is raised only after parsing, so the body
        /// is still returned while error is set, and callers need to check error rather than only
        /// the return value.
        /// </summary>
        public byte[] SyncVisit(string url)
        {
            try
            {
                if (m_bCancelAsync)
                {
                    throw new Exception("user cancelled http request.");
                }

                m_bIsDone = false;
                m_strError = null;
                m_sBytes = null;
                m_sTcpClient = new TcpClient();

                string szHost;
                int iPort;
                string szRequest = makeReqStr(url, out szHost, out iPort);
                m_sTcpClient = CAsyncTcpClient.Connect(szHost, iPort, m_iConnectTimeOut * 1000);
                Thread.Sleep(50);
                m_sTcpClient.Client.Send(Encoding.GetBytes(szRequest));

                // The body goes out in slices of at most 10240 bytes; a 25000-byte body is sent as
                // 10240, 10240 and 4520.
                if (Connection == ConnectionType.POST && PostData != null)
                {
                    byte[] postBytes = Encoding.GetBytes(PostData);
                    int iOffset = 0;
                    int iSize = 0;
                    while (iOffset < postBytes.Length)
                    {
                        iSize = postBytes.Length - iOffset > 10240 ? 10240 : postBytes.Length - iOffset;
                        m_sTcpClient.Client.Send(postBytes, iOffset, iSize, SocketFlags.None);
                        iOffset += iSize;
                    }
                }

                NetworkStream stream = m_sTcpClient.GetStream();
                byte[] readBuffer = new byte[10240];
                int iRead = 0;
                int iStartIndex = 0;
                int iTotal = 0;
                MemoryStream memStream = new MemoryStream();
                // Reads until the peer closes the stream (Read returns 0) or the running total
                // passes 1048576 bytes. Because the total is checked after each read, up to one
                // more buffer beyond that limit can be kept. Ending on close depends on the server
                // honouring the Connection header.
                do
                {
                    iRead = stream.Read(readBuffer, 0, readBuffer.Length);
                    if (iRead > 0)
                    {
                        memStream.Write(readBuffer, 0, iRead);
                    }
                    if (iRead == 0)
                    {
                        break;
                    }
                    iTotal += iRead;
                } while (iTotal <= 1048576);

                // An empty reply is not an error: isDone becomes true, error stays null and null
                // is returned.
                if (memStream.Length == 0)
                {
                    stream.Close();
                    m_sTcpClient.Close();
                    m_bIsDone = true;
                    return null;
                }

                byte[] response = memStream.ToArray();
                ParseResponseHeader(response, out iStartIndex);
                stream.Close();
                stream = null;
                m_sTcpClient.Close();
                m_sTcpClient = null;

                // Only 302 is followed. Clearing Host makes makeReqStr take the host of the new
                // location, and the recursive call sets isDone and error itself.
                if (StatusCode == 302 && responseHeaders["Location"] != null)
                {
                    Host = null;
                    return SyncVisit(responseHeaders["Location"]);
                }

                // Integer division keeps only the hundreds digit: 204 gives 2 and passes, while
                // 404 gives 4 and throws.
                if (StatusCode / 100 != 2)
                {
                    throw new Exception("Error StatusCode " + StatusCode);
                }
            }
            catch (Exception ex)
            {
                m_strError = "Exception: " + ex.Message;
                TcpClient client = m_sTcpClient;
                if (client != null)
                {
                    client.Close();
                }
            }

            m_bIsDone = true;
            return m_sBytes;
        }

        /// <summary>
        /// Starts SyncVisit on a worker through the delegate's BeginInvoke and returns at once;
        /// callers poll isDone and then read bytes, text and error. The cancel flag is cleared
        /// first so an earlier CancelRequest does not abort this request.
        /// </summary>
        public void AsyncVisit(string url)
        {
            AsyncLogic logic = new AsyncLogic(asyncSendHttp);
            AsyncCallback callback = new AsyncCallback(asyncCallbackMethod);
            m_bCancelAsync = false;
            logic.BeginInvoke(url, callback, logic);
        }

        /// <summary>
        /// Closing the socket makes a read blocked on the worker fail, which SyncVisit catches and
        /// records in error. The flag also stops any later SyncVisit before it connects.
        /// </summary>
        public void CancelRequest()
        {
            m_bCancelAsync = true;
            if (m_sTcpClient != null)
            {
                m_sTcpClient.Close();
                m_sTcpClient = null;
            }
        }

        /// <summary>
        /// Builds the request line and headers, ending with the blank line, and returns the host
        /// and port to connect to through the out parameters. The path comes from PathAndQuery, so
        /// a fragment is not sent.
        /// </summary>
        protected string makeReqStr(string url, out string host, out int port)
        {
            Uri uri = new Uri(url);
            host = uri.Host;
            port = uri.Port;
            if (Host == null)
            {
                Host = uri.Host;
            }

            string szReq = Connection == ConnectionType.GET ? "GET" : "POST";
            szReq = szReq + " " + uri.PathAndQuery + " HTTP/1.1\r\n";
            szReq += "Accept: */*\r\n";
            szReq += "Accept-Language: zh-cn\r\n";
            szReq += "User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)\r\n";
            szReq = szReq + "Host: " + Host + "\r\n";
            if (Connection == ConnectionType.POST && !string.IsNullOrEmpty(PostData))
            {
                // The length counts encoded bytes, not characters: with UTF-8, "é=1" is 3
                // characters but 4 bytes.
                szReq = szReq + "Content-Length: " + Encoding.GetBytes(PostData).Length + "\r\n";
                szReq += "Content-Type: application/x-www-form-urlencoded\r\n";
            }
            szReq = szReq + "Connection: " + (KeepAlive ? "keep-alive" : "close");
            szReq += "\r\n\r\n";
            return szReq;
        }

        private void asyncSendHttp(string url)
        {
            SyncVisit(url);
        }

        private void asyncCallbackMethod(IAsyncResult iar)
        {
            AsyncLogic logic = (AsyncLogic)iar.AsyncState;
            logic.EndInvoke(iar);
        }

        /// <summary>
        /// Rebuilds a chunked body by decoding the bytes after the headers as text, then reading
        /// alternating hex size lines and chunk data. For "5\r\nhello\r\n0\r\n\r\n" it collects
        /// "hello": the zero-size chunk adds nothing, and the following empty line fails the hex
        /// match and ends the loop. The collected text is re-encoded into m_sBytes.
        /// </summary>
        private void ParseChunckData(byte[] buffer, int startIndex)
        {
            string szBody = Encoding.GetString(buffer, startIndex, buffer.Length - startIndex);
            StringReader reader = new StringReader(szBody);
            string szData = "";
            while (reader.Peek() > -1)
            {
                string szLine = reader.ReadLine();
                Match match = Regex.Match(szLine, "^[0-9a-fA-F]{1,15}$");
                if (!match.Success)
                {
                    break;
                }

                try
                {
                    // A size too large for int, which is possible with up to 15 hex digits, throws
                    // here and is only logged; the loop then continues with the next line.
                    int iChunkSize = int.Parse(match.Value, NumberStyles.AllowHexSpecifier);
                    if (iChunkSize > 0)
                    {
                        char[] chunk = new char[iChunkSize];
                        szData += new string(chunk, 0, reader.ReadBlock(chunk, 0, iChunkSize));
                        reader.ReadLine();
                    }
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.Log("ParseResponseHeader:" + ex.Message);
                }
            }

            UnityEngine.Debug.Log("len: " + szData.Length + " " + szData);
            m_sBytes = Encoding.GetBytes(szData);
        }

        /// <summary>
        /// Parses the status line and headers, then chooses how to extract the body. startIndex
        /// receives the byte offset where the body begins, measured by re-encoding the header text
        /// with Encoding.
        /// </summary>
        private void ParseResponseHeader(byte[] buffer, out int startIndex)
        {
            responseHeaders.Clear();
            string szResponse = Encoding.GetString(buffer);
            StringReader reader = new StringReader(szResponse);
            int iHeaderEnd = szResponse.IndexOf("\r\n\r\n") + 4;
            string szHeader = szResponse.Substring(0, iHeaderEnd);
            startIndex = Encoding.GetBytes(szHeader).Length;

            if (reader.Peek() > -1)
            {
                string szStatusLine = reader.ReadLine();
                // Takes the first run of three digits. In "HTTP/1.1 200 OK" the version has no
                // such run, so 200 is found.
                Match statusMatch = Regex.Match(szStatusLine, "\\d\\d\\d");
                if (statusMatch.Success)
                {
                    StatusCode = int.Parse(statusMatch.Value);
                }
            }

            while (reader.Peek() > -1)
            {
                string szLine = reader.ReadLine();
                if (szLine != "")
                {
                    // Splits at the first colon, so "Content-Type: text/html; a=b:c" gives the
                    // name "Content-Type" and the value "text/html; a=b:c".
                    Match headerMatch = Regex.Match(szLine, "([^:]+):(.+)");
                    if (headerMatch.Success)
                    {
                        try
                        {
                            // Exceptions from Add are swallowed so that one malformed header does
                            // not stop parsing of the rest.
                            responseHeaders.Add(headerMatch.Groups[1].Value.Trim(), headerMatch.Groups[2].Value.Trim());
                        }
                        catch
                        {
                        }
                    }
                    continue;
                }

                // The first blank line ends the headers. The body is then taken by Content-Length,
                // by chunked transfer encoding compared case-insensitively, or, failing both, as
                // all remaining bytes. If no blank line is reached, m_sBytes stays null.
                if (responseHeaders["Content-Length"] != null)
                {
                    int iContentLength = int.Parse(responseHeaders["Content-Length"]);
                    m_sBytes = new byte[iContentLength];
                    Array.Copy(buffer, startIndex, m_sBytes, 0, m_sBytes.Length);
                }
                else if (string.Compare(responseHeaders["Transfer-Encoding"], "chunked", true) == 0)
                {
                    ParseChunckData(buffer, startIndex);
                }
                else
                {
                    m_sBytes = new byte[buffer.Length - startIndex];
                    Array.Copy(buffer, startIndex, m_sBytes, 0, m_sBytes.Length);
                    // Records the implied length so that the header collection describes the
                    // stored body.
                    responseHeaders.Add("Content-Length", m_sBytes.Length.ToString());
                    UnityEngine.Debug.Log("len: " + m_sBytes.Length);
                }
                break;
            }

            reader.Close();
        }
    }
}
