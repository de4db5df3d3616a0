/*
 * Runs a minimal HTTP server for tests, taking requests one at a time on a background thread. For
 * each connection it reads the header byte by byte up to the blank line, reads a body of the
 * declared Content-Length, records the request line and body, then writes the handler's string as
 * the raw reply and closes. The test thread reads the recorded lists while the server thread fills
 * them, so both sides share them under a lock.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>A small HTTP server on 127.0.0.1 for tests: each request gets the handler's whole raw reply, then the connection closes.</summary>
class HttpPeer : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick a free loopback port; Url reports the one chosen.
    /// </summary>
    readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly List<string> requestLines = new List<string>();
    public readonly List<string> bodies = new List<string>();

    /// <summary>
    /// The handler gets the request line and the body text, and must return the full raw response,
    /// status line and headers included.
    /// </summary>
    public HttpPeer(Func<string, string, string> reply)
    {
        m_listener.Start();
        Thread t = new Thread(delegate()
        {
            try
            {
                while (true)
                {
                    // Only one connection is served at a time, and each one carries exactly one
                    // request before it is closed.
                    using (TcpClient c = m_listener.AcceptTcpClient())
                    {
                        NetworkStream s = c.GetStream();
                        StringBuilder head = new StringBuilder();
                        while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)s.ReadByte());
                        string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None);
                        int length = 0;
                        foreach (string l in lines)
                        {
                            // Substring(15) skips the 15 characters of "Content-Length:". The
                            // match is case-sensitive, so any other spelling leaves the body
                            // length at 0.
                            if (l.StartsWith("Content-Length:")) length = int.Parse(l.Substring(15).Trim());
                        }
                        byte[] body = new byte[length];
                        int got = 0;
                        while (got < length) got += s.Read(body, got, length - got);
                        string bodyText = Encoding.UTF8.GetString(body);
                        // The test thread reads these lists while this thread fills them.
                        lock (requestLines)
                        {
                            requestLines.Add(lines[0]);
                            bodies.Add(bodyText);
                        }
                        byte[] answer = Encoding.UTF8.GetBytes(reply(lines[0], bodyText));
                        // Closing the client at the end of using is what ends the response, so a
                        // handler reply without Content-Length is cut at close.
                        s.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        });
        // A background thread does not keep the test process alive.
        t.IsBackground = true;
        t.Start();
    }

    public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

    public static string Ok(string body)
    {
        // The length is counted in UTF-8 bytes, not characters, so non-ASCII bodies are framed
        // correctly.
        return "HTTP/1.1 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\n\r\n" + body;
    }

    public void Dispose()
    {
        m_listener.Stop();
    }
}
