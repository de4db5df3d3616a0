/*
 * Opens a TCP connection with a timeout by starting an asynchronous connect and blocking the
 * calling thread on a shared event until the callback signals or the timeout passes. The event,
 * the success flag, the caught exception and the client being connected are static and shared
 * between Connect and ConnectCallback, so only one connect attempt is tracked at a time. Host
 * names are first resolved by getHostIp, which picks one IPv4 address.
 */
#region

using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

#endregion

namespace NetComm
{
    internal class CAsyncTcpClient
    {
        #region Private event callbacks

        private static Exception m_sExceptCatched;

        //获取ip地址
        public static string getHostIp(string ip)
        {
            // Makes up to five attempts with a 20 ms pause after each failure. After five failures
            // the input string is returned unchanged and passed to BeginConnect.
            for (var i = 0; i < 5; i++)
            {
                try
                {
                    var list = new List<string>();
                    var iph = Dns.GetHostEntry(ip);
                    foreach (var ipaddress in iph.AddressList)
                    {
                        Debug.Log("Local IP: " + ip + " " + ipaddress);
                        if (ipaddress.AddressFamily == AddressFamily.InterNetwork)
                            list.Add(ipaddress.ToString());
                    }
                    // Picks one IPv4 address at random, seeded by the current second. An empty
                    // list makes the modulo throw, which is handled like a DNS failure and
                    // retried.
                    var rnd = new System.Random(DateTime.Now.Second);
                    var id = rnd.Next()%list.Count;
                    Debug.Log("use: " + list[id]);
                    return list[id];
                }
                catch (Exception e)
                {
                    Debug.Log("dns: except " + e.Message + " " + DateTime.Now.Second);
                    Thread.Sleep(20);
                }
            }
            return ip;
        }

        /// <summary>
        ///     带超时的连接
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="timeoutMSec"></param>
        /// <returns></returns>
        public static TcpClient Connect(string ip, int port, int timeoutMSec)
        {
            // timing event initialized in non signaled state
            m_sTimeEvent.Reset();

            m_sExceptCatched = null;
            var client = new TcpClient();
            // Recorded so that ConnectCallback can ignore callbacks from earlier attempts that
            // arrive after their timeout.
            m_sConnecting = client;
            // Name resolution runs synchronously here, so its retries add to the time before the
            // timeout wait starts.
            client.BeginConnect(getHostIp(ip), port, ConnectCallback, client);

            // The timeout wait begins only after this fixed 50 ms pause.
            Thread.Sleep(50);

            // block current thread until timeout or call back is invoked
            if (m_sTimeEvent.WaitOne(timeoutMSec, false))
            {
                // connected successfully or exception catched
                if (m_bConnectOk)
                    return client;
                client.Close();
                // Reached when the callback signaled with a failure; the exception it caught is
                // rethrown to the caller.
                throw m_sExceptCatched;
            }
                // unblocked because of timeout
            client.Close();
            throw new TimeoutException("Connection TimeOut");
        }

        /// <summary>
        ///     异步连接回调
        /// </summary>
        /// <param name="asyncresult"></param>
        private static void ConnectCallback(IAsyncResult asyncresult)
        {
            // 超时后才到的旧回调不影响当前的连接
            if (asyncresult.AsyncState != m_sConnecting)
                return;
            try
            {
                // mark as not succeed
                m_bConnectOk = false;
                // If the client's socket is already gone, EndConnect is skipped and the attempt
                // stays marked as failed, with no exception recorded.
                var client = (TcpClient) asyncresult.AsyncState;
                // Client有可能为空
                if (client.Client != null)
                {
                    client.EndConnect(asyncresult);
                    m_bConnectOk = true; // mark as success
                }
            }
            catch (Exception e)
            {
                m_bConnectOk = false;
                m_sExceptCatched = e;
            }
            finally
            {
                // unblock the thread which call waitOne function
                m_sTimeEvent.Set();
            }
        }

        private static bool m_bConnectOk = false;
        private static TcpClient m_sConnecting;
        /// <summary>
        /// A manual reset event stays signaled after Set until the next Connect resets it.
        /// </summary>
        private static readonly ManualResetEvent m_sTimeEvent = new ManualResetEvent(false);

        #endregion
    }
}
