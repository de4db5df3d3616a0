/*
 * Updates local files from a remote root in two phases. StartDiffer downloads the remote hash list
 * next to the local one with a .new suffix; when it arrives, an AssetUpdateDiffer compares the two
 * lists and listeners get fireDifferFinished. StartDownload then queues each differing file, and
 * CheckDownloading keeps at most MaxDownload requests running. Requests finish on a worker thread
 * that only writes the file and sets downloadOver, while LoopCheck handles finished items on the
 * main thread. When nothing is queued or running, the .new list replaces the old one, unless a
 * download failed, and fireAllFinished is raised.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using Utilities;

namespace AssetUpdate
{
    /// <summary>
    /// One running request. downloadOver is written by the response callback and read by LoopCheck.
    /// </summary>
    public class DownloadInfo
    {
        public string remotePath;

        public string localPath;

        public HttpWebRequest httpRequest;

        public IAsyncResult asyncResult;

        /// <summary>
        /// Starts as SOCKET_ERROR, becomes FILE_OPEN_FAILED once the response stream is open, and
        /// turns OK only after the file is in place, so a failed item shows how far it got.
        /// </summary>
        public DownloadErrorType errorType;

        public DownloadFileType fileType;

        public bool downloadOver;
    }

    public class ToDownloadInfo
    {
        public string remotePath;

        public string localPath;
    }

    public class AssetUpdater : MonoBehaviour
    {
        protected string m_strMD5Name = "files.dat";

        protected string m_strSizeName = "file_size.dat";

        protected string m_strRemoteRoot;
        
        protected string m_strLocalRoot;

        protected AssetUpdateDiffer m_pDiffer;

        /// <summary>
        /// The default of 1 runs downloads one at a time.
        /// </summary>
        protected int m_iMaxDownload = 1;

        /// <summary>
        /// Set by any failed completion and cleared only by StartDiffer.
        /// </summary>
        protected bool m_bDownloadFailed = false;

        protected List<DownloadInfo> m_pFileDownloading = new List<DownloadInfo>();
        
        protected List<ToDownloadInfo> m_pFileToDownload = new List<ToDownloadInfo>();

        protected HashSet<AssetUpdateListener> m_pListeners = new HashSet<AssetUpdateListener>();
        
        private void Awake()
        {
            // Checks completions every 0.1 s on the main thread, so listeners are never called
            // from the network thread.
            base.InvokeRepeating("LoopCheck", 0.1f, 0.1f);
        }

        //main process below
        public void StartDiffer()
        {
            m_bDownloadFailed = false;
            string remoteMD5Path = PathTool.CorrectSeparator(PathTool.ConcatDir(m_strRemoteRoot, m_strMD5Name));
            string localMD5Path = PathTool.CorrectSeparator(PathTool.ConcatDir(m_strLocalRoot, m_strMD5Name + ".new"));
            DownloadFile(remoteMD5Path, localMD5Path, DownloadFileType.MD5_FILE);
        }

        /// <summary>
        /// Starts an asynchronous request. If creating or starting it throws, the item is still
        /// added, already marked over with SOCKET_ERROR, so LoopCheck reports it like any other
        /// failure.
        /// </summary>
        public void DownloadFile(string remotePath, string localPath, DownloadFileType fileType)
        {
            DownloadInfo downloadItem = new DownloadInfo();
            try
            {
                remotePath = PathTool.CorrectSeparator(remotePath);
                localPath = PathTool.CorrectSeparator(localPath);
                downloadItem.remotePath = remotePath;
                downloadItem.localPath = localPath;
                downloadItem.errorType = DownloadErrorType.SOCKET_ERROR;
                downloadItem.fileType = fileType;

                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(remotePath);
                downloadItem.httpRequest = myReq;
                downloadItem.asyncResult = myReq.BeginGetResponse(new AsyncCallback(ReadHttpToFile), downloadItem);
                m_pFileDownloading.Add(downloadItem);
            }
            catch (Exception e)
            {
                Logger.Log("DownloadFile1:" + e.Message);
                downloadItem.errorType = DownloadErrorType.SOCKET_ERROR;
                downloadItem.downloadOver = true;
                m_pFileDownloading.Add(downloadItem);
            }
        }

        /// <summary>
        /// Runs on the request's callback thread. The body is streamed in 4 KB chunks to localPath
        /// plus ".bak" and moved over localPath only once it has been read in full, so an
        /// interrupted download never replaces the existing file. downloadOver is set in finally,
        /// so failures are picked up too.
        /// </summary>
        private void ReadHttpToFile(IAsyncResult result)
        {
            DownloadInfo downloadItem = (DownloadInfo)result.AsyncState;
            downloadItem.downloadOver = false;
            try
            {
                HttpWebResponse response = (HttpWebResponse)downloadItem.httpRequest.EndGetResponse(result);
                Stream ns = response.GetResponseStream();
                downloadItem.errorType = DownloadErrorType.FILE_OPEN_FAILED;
                PathTool.CreateDir(PathTool.CorrectSeparator(Path.GetDirectoryName(downloadItem.localPath+".bak")));
                FileStream fs = File.Open(downloadItem.localPath+".bak", FileMode.Create);
                
                int readBytesLen;
                byte[] readBuffer = new byte[1024 * 4];
                do
                {
                    readBytesLen = ns.Read(readBuffer, 0, readBuffer.Length);
                    if (readBytesLen > 0)
                    {
                        fs.Write(readBuffer, 0, readBytesLen);
                    }
                }
                while (readBytesLen > 0);

                fs.Close();
                ns.Close();
                response.Close();

                FileMove(downloadItem.localPath + ".bak", downloadItem.localPath);
                downloadItem.errorType = DownloadErrorType.OK;
            }
            catch (Exception e)
            {
                Logger.Log("ReadHttpToFile: " + e.Message);
            }
            finally
            {
                downloadItem.downloadOver = true;
            }
        }

        private void LoopCheck()
        {
            bool bDownloadDone = false;
            // Walks backwards, so RemoveAt does not skip the next item.
            for (int i = m_pFileDownloading.Count - 1; i >= 0; i--)
            {
                if (m_pFileDownloading[i].downloadOver)
                {
                    _downloadOver(m_pFileDownloading[i]);
                    m_pFileDownloading.RemoveAt(i);
                    bDownloadDone = true;
                }
            }

            // The queue is refilled only when something finished on this tick and the device
            // reports a network.
            if (bDownloadDone && Application.internetReachability != NetworkReachability.NotReachable)
            {
                CheckDownloading();
            }
        }

        /// <summary>
        /// Aborts the request to release it, then routes by type: common files go to listeners and
        /// the hash list goes to the differ.
        /// </summary>
        protected void _downloadOver(DownloadInfo download)
        {
            if (download.httpRequest != null)
            {
                download.httpRequest.Abort();
            }
            download.httpRequest = null;

            Logger.Log("download: " + download.remotePath + "," + (download.errorType == DownloadErrorType.OK ? "OK" : "Failed"));

            if (download.fileType == DownloadFileType.COMMON_FILE)
            {
                fireDownloadFinished(download);
            }

            if (download.fileType == DownloadFileType.MD5_FILE)
            {
                onMD5Downloaded(download);
            }

            if (download.errorType != DownloadErrorType.OK)
            {
                m_bDownloadFailed = true;
            }
        }

        //because that operation "File.Move" of ".net 3.5" but not support overwrite.
        private void FileMove(string src,string dest)
        {
            if (File.Exists(dest))
            {
                File.Delete(dest);
            }
            File.Move(src,dest);
        }

        public void AddToDownload(string remotePath, string localPath, bool bPriority)
        {
            ToDownloadInfo toDownload = new ToDownloadInfo();
            toDownload.remotePath = remotePath;
            toDownload.localPath = localPath;
            // A priority item goes to the front of the queue, and with an empty queue appending
            // gives the same order. The queue is then drained up to the limit.
            if (bPriority && m_pFileToDownload.Count > 0)
            {
                m_pFileToDownload.Insert(0, toDownload);
            }
            else
            {
                m_pFileToDownload.Add(toDownload);
            }

            CheckDownloading();
        }

        public void AddListener(AssetUpdateListener listener)
        {
            if (m_pListeners.Contains(listener))
            {
                return;
            }
            m_pListeners.Add(listener);
        }

        public void RemoveListener(AssetUpdateListener listener)
        {
            if (m_pListeners.Contains(listener))
            {
                m_pListeners.Remove(listener);
            }
        }

        public string FileNameOfSize
        {
            get{ return m_strSizeName; }
            set{ m_strSizeName = value; }
        }

        /// <summary>
        /// A value of zero or less keeps queued files from starting.
        /// </summary>
        public int MaxDownload
        {
            get { return m_iMaxDownload; }
            set { m_iMaxDownload = value; }
        }

        public string MD5FileName
        {
            get{ return m_strMD5Name; }
            set{ m_strMD5Name = value; }
        }
        
        public string RemoteRoot
        {
            get{ return m_strRemoteRoot; }
            set { m_strRemoteRoot = PathTool.CorrectSeparator(value); }
        }

        public string LocalRoot
        {
            get{ return m_strLocalRoot; }
            set{ m_strLocalRoot = PathTool.CorrectSeparator(value); }
        }

        /// <summary>
        /// Starts as many queued files as free slots allow: with MaxDownload 3, one running and
        /// five queued, two start. When nothing is queued or running, it swaps in the new list and
        /// raises fireAllFinished instead.
        /// </summary>
        protected void CheckDownloading()
        {
            int toDownloadCount = m_iMaxDownload - m_pFileDownloading.Count;
            for (int i = 0; i < toDownloadCount; i++)
            {
                if (m_pFileDownloading.Count < m_iMaxDownload && m_pFileToDownload.Count > 0)
                {
                    DownloadFile(m_pFileToDownload[0].remotePath, m_pFileToDownload[0].localPath, DownloadFileType.COMMON_FILE);
                    m_pFileToDownload.RemoveAt(0);
                }
                else if (m_pFileToDownload.Count == 0 && m_pFileDownloading.Count == 0)
                {
                    string orgMD5File = PathTool.CorrectSeparator(PathTool.ConcatDir(m_strLocalRoot, m_strMD5Name));
                    string newMD5File = orgMD5File + ".new";
                    //keep the old list while a download failed, so the next update fetches it again
                    if (!m_bDownloadFailed)
                    {
                        FileMove(newMD5File, orgMD5File);
                    }

                    fireAllFinished();

                    break;
                }
                else
                {
                    break;
                }
            }
        }

        public void StartDownload()
        {
            // Needs the differ from a finished hash-list download. Each differing relative path is
            // joined to both roots, and with nothing to fetch, listeners are told at once.
            List<string> lstDifResult = m_pDiffer.GetDifResult();
            if (lstDifResult.Count > 0)
            {
                foreach (string file in lstDifResult)
                {
                    AddToDownload(PathTool.ConcatDir(m_strRemoteRoot, file), PathTool.ConcatDir(m_strLocalRoot, file), false);
                }
            }
            else
            {
                fireAllFinished();
            }
        }

        /// <summary>
        /// Aborted items are dropped from the list, so LoopCheck never reports them and no listener
        /// hears of them.
        /// </summary>
        public void CancelDownload()
        {
            m_pFileToDownload.Clear();
            foreach (DownloadInfo download in m_pFileDownloading)
            {
                download.httpRequest.Abort();
            }
            m_pFileDownloading.Clear();
        }

        public AssetUpdateDiffer AssetDiffer
        {
            get{ return m_pDiffer; }
        }

        /// <summary>
        /// Builds a differ without the metadata check. Download and diff failures are logged, and
        /// listeners still get fireDifferFinished with the error type, which is DIFFER_FAILED when
        /// the new list could not be read.
        /// </summary>
        protected void onMD5Downloaded(DownloadInfo info)
        {
            try
            {
                if (info.errorType != DownloadErrorType.OK)
                {
                    throw new Exception("md5 file download failed," + info.errorType);
                }
                m_pDiffer = new AssetUpdateDiffer(false);
                if (!m_pDiffer.ProcessDif(m_strLocalRoot, m_strMD5Name, m_strMD5Name + ".new"))
                {
                    info.errorType = DownloadErrorType.DIFFER_FAILED;
                    throw new Exception("process differ failed," + info.errorType);
                }
            }
            catch (Exception e)
            {
                Logger.Log("onMD5Downloaded: " + e.Message + "\n" + e.StackTrace);
            }
            fireDifferFinished(info);
        }

        protected void fireDownloadFinished(DownloadInfo info)
        {
            // One try covers the whole loop, so an exception from one listener skips the listeners
            // after it. The other fire methods work the same way.
            try
            {
                foreach (AssetUpdateListener listener in m_pListeners)
                {
                    listener.fireDownloadFinished(this, info);
                }
            }
            catch (Exception e)
            {
                Logger.Log("fireDownloadFinished: " + e.Message);
            }
        }

        protected void fireDifferFinished(DownloadInfo info)
        {
            try
            {
                foreach (AssetUpdateListener listener in m_pListeners)
                {
                    listener.fireDifferFinished(this, info.errorType);
                }
            }
            catch (Exception e)
            {
                Logger.Log("fireDifferFinished: " + e.Message);
            }
        }

        protected void fireAllFinished()
        {
            try
            {
                foreach (AssetUpdateListener listener in m_pListeners)
                {
                    listener.fireAllFinished(this);
                }
            }
            catch (Exception e)
            {
                Logger.Log("fireAllFinished: " + e.Message);
            }
        }
    }
}
