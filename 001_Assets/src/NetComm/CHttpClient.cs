using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Utilities;

namespace NetComm
{
    //HTTP 错误返回
    [StructLayout(LayoutKind.Sequential)]
    public class CHttpErrorRes
    {
        public Int32 iResult;
        /// <summary>
        /// When marshalled, the text occupies a fixed 256-character buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szMsgText;
    }

    //一次 HTTP 请求
    public class CHttpRequest
    {
        public int m_iType;
        public string m_strPostData;
        public CSimpleHttp m_sHttp;
        /// <summary>
        /// The slave host is tried at most once per request.
        /// </summary>
        public bool m_bTriedSlave;
        protected byte[] m_pResBytes;
        protected string m_strError;

        public string GetError()
        {
            return m_strError;
        }

        public byte[] GetResBytes()
        {
            return m_pResBytes;
        }

        public void SetResult(byte[] pResBytes, string strError)
        {
            m_pResBytes = pResBytes;
            m_strError = strError;
        }
    }

    //HTTP 客户端, 线路格式:
    //  POST <主机><类型>&g=<游戏id>&c=<是否加密 0|1>   (主机以 "?v=" 结尾, 如 http://host/MoblieHttpReq/HandleHttpReq.do?v=)
    //  请求体: Base64(加密(XConvert.ToByte(msg)))    返回体: Base64(加密(返回字节)), 返回字节以 Int32 iResult 开头
    //  加密为 CHttpDefCryptor (按游戏id), 主机失败时再向备用主机发一次
    public class CHttpClient
    {
        protected IMsgListener m_sListener;
        protected CHttpDefCryptor m_sCryptor = new CHttpDefCryptor();
        protected string m_strMainHost;
        protected string m_strSlaveHost;
        protected List<CHttpRequest> m_listRequest = new List<CHttpRequest>();

        public void SetListener(IMsgListener listener) { m_sListener = listener; }
        public ICryptor GetCryptor() { return m_sCryptor; }
        public void SetMainHost(string strHost) { m_strMainHost = strHost; }
        public void SetSlaveHost(string strHost) { m_strSlaveHost = strHost; }

        public void Send(int iType, object msg)
        {
            SendRaw(iType, XConvert.ToByte(msg));
        }

        public void SendRaw(int iType, byte[] pData)
        {
            CHttpRequest request = new CHttpRequest();
            request.m_iType = iType;
            // The payload is encrypted once, and the same post data is reused if the slave host is
            // tried.
            request.m_strPostData = Convert.ToBase64String((byte[])m_sCryptor.EnCrypt(pData));
            Visit(request, m_strMainHost);
            m_listRequest.Add(request);
        }

        protected void Visit(CHttpRequest request, string strHost)
        {
            request.m_sHttp = new CSimpleHttp();
            request.m_sHttp.Connection = ConnectionType.POST;
            request.m_sHttp.PostData = request.m_strPostData;
            request.m_sHttp.AsyncVisit(strHost + request.m_iType + "&g=" + m_sCryptor.GetGameID()
                + "&c=" + (m_sCryptor.IsCryptEnable() ? 1 : 0));
        }

        //完成的请求交给监听者: HandleMsg(0, 类型, CHttpRequest, 0)
        public void PumpMsg()
        {
            // Iterates a snapshot because finished requests are removed inside the loop, and
            // requests sent from the listener wait for the next call.
            foreach (CHttpRequest request in m_listRequest.ToArray())
            {
                CSimpleHttp http = request.m_sHttp;
                if (!http.isDone)
                {
                    continue;
                }
                if (http.error != null || http.bytes == null)
                {
                    // The retry completes on a later PumpMsg call, and the request stays in the
                    // list until then.
                    if (!request.m_bTriedSlave && !string.IsNullOrEmpty(m_strSlaveHost))
                    {
                        request.m_bTriedSlave = true;
                        Visit(request, m_strSlaveHost);
                        continue;
                    }
                    // A failed request always carries a non-null error, so listeners can test
                    // GetError.
                    request.SetResult(null, http.error ?? "empty response");
                }
                else
                {
                    try
                    {
                        // The body is trimmed before Base64 decoding. Only FormatException is
                        // caught here.
                        byte[] pData = Convert.FromBase64String(http.Encoding.GetString(http.bytes).Trim());
                        request.SetResult((byte[])m_sCryptor.DeCrypt(pData, pData.Length), null);
                    }
                    catch (FormatException e)
                    {
                        request.SetResult(null, e.Message);
                    }
                }
                m_listRequest.Remove(request);
                if (m_sListener != null)
                {
                    m_sListener.HandleMsg(0, request.m_iType, request, 0);
                }
            }
        }
    }
}
