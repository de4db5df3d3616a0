/*
 * Queues asset requests by path, loads up to a set number at once through AssetContent coroutines,
 * and hands finished content to registered callbacks. Each frame LoopLogic runs four steps in this
 * order: optional memory cleanup, moving finished loads from the loading map to the loaded map,
 * starting pending paths while slots are free, and calling callbacks for loaded paths. A path sits
 * in at most one of pending, loading or loaded, because LoadAsync skips paths already in any of
 * them. Once every callback for a path is done, the path leaves the callback map and its content
 * is unloaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Utilities;


namespace AssetComm {
public class AssetBundleAsyncLoader : AssetBundleBaseLoader, IAssetAsyncLoader {

    #region Environment & Functions
    protected RemoteAssetSupport    m_eSupportRemote;
    protected int m_iLastFree;              //最后一次释放
    /// <summary>
    /// Seconds between automatic FreeMemory calls; zero or less turns automatic freeing off.
    /// </summary>
    protected int m_iAutoFreeInterval;

    /// <summary>
    /// Keyed by the requested path. Holds finished content until its callbacks are done, including
    /// content that failed or was never fetched.
    /// </summary>
    protected Dictionary<string, AssetContent>  m_sBundleLoaded;
    protected Dictionary<string, AssetContent>  m_sBundleLoading;
    /// <summary>
    /// Paths waiting for a free loading slot. They are taken from the end, so the latest request
    /// starts first.
    /// </summary>
    protected List<string>                      m_sBundlePending;
    protected Dictionary<string, AssetCallBackItem>  m_sCallBackItems;
    protected LoadCallBack  m_pDefCallback;
    /// <summary>
    /// Upper bound on simultaneous loads. With the default of 3 and five pending paths, three start
    /// now and two wait for later frames.
    /// </summary>
    protected int       m_iConcurrentCount;
    protected string    m_strBasePath;

    public void SetBasePath(string strPath)
    {
        m_strBasePath = strPath;
    }

    public void SetDefCallBack(LoadCallBack pCallBack)
    {
        m_pDefCallback = pCallBack;
    }

    public void UnRegCallBack(string strPath, LoadCallBack pCallBack)
    {
        if( !m_sCallBackItems.ContainsKey(strPath) ) {
            return;
        }

        AssetCallBackItem item = m_sCallBackItems[strPath];
        item.RemoveCall(pCallBack, true);
    }

    public void LoadAsync(string strPath)
    {
        LoadAsync(strPath, m_pDefCallback);
    }
    
    public void LoadAsync(string strPath, LoadCallBack pCallBack)
    {
        // The callback is registered before the state checks, so a caller asking for a path
        // already loaded or loading is still called back on a later frame.
        addCallback(strPath, pCallBack);

        if( m_sBundleLoaded.ContainsKey( strPath ) ) {
            return;
        }
        if( m_sBundleLoading.ContainsKey( strPath ) ) {
            return;
        }
        if( m_sBundlePending.Contains(strPath)) {
            return;
        }

        m_sBundlePending.Add(strPath);
    }

    public void UnloadAsset(string strPath)
    {
        if( !m_sBundleLoaded.ContainsKey(strPath) ) {
            return;
        }

        m_sBundleLoaded[strPath].Unload();
        m_sBundleLoaded.Remove(strPath);
    }

    public void UnloadAllAsset()
    {
        foreach( AssetContent item in m_sBundleLoaded.Values )
            item.Unload();
        m_sBundleLoaded.Clear();
    }
    public void FreeMemory()
    {
        // Resets the auto-clean timer, so the next automatic run waits a full interval.
        m_iLastFree = (int)Time.realtimeSinceStartup;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    public void AutoFreeMemory(int iSeconds)
    {
        m_iAutoFreeInterval = iSeconds;
    }

    private void Awake()
    {
        Initialise();
    }

    void Update () {
        LoopLogic();
    }

    public virtual void LoopLogic()
    {
        runAutoClean();
        runCheckAssetLoaded();
        runAddLoadingAsset();
        runCallBack();
    }

    protected void runAutoClean()
    {
        if( m_iAutoFreeInterval <= 0 ) {
            return;
        }
        
        // Example: with an interval of 30 and the last free at 100 s, at 131 s the difference of
        // 31 exceeds 30 and memory is freed.
        if( Time.realtimeSinceStartup - m_iLastFree > m_iAutoFreeInterval ) {
            FreeMemory();
        }
    }

    protected void runCheckAssetLoaded()
    {
        // Keys are copied first because entries are removed from the map inside the loop.
        List<string> keys = new List<string>(m_sBundleLoading.Keys);

        foreach(string node in keys) {
            AssetContent item = m_sBundleLoading[node];
            if( item.IsLoaded() ) {
                m_sBundleLoaded.Add(node, item);
                m_sBundleLoading.Remove(node);
            }
        }
    }

    protected void runAddLoadingAsset()
    {
        if( m_sBundleLoading.Count >= m_iConcurrentCount ) {
            return;
        }

        // Walks backwards so that RemoveAt(i) does not shift entries not yet visited.
        for( int i = m_sBundlePending.Count-1; i >= 0 && m_sBundleLoading.Count < m_iConcurrentCount; --i ) {
            AssetContent item = GenAssetContent();
            item.SetReqPath(m_sBundlePending[i]);
            item.SetModifiedPath(PathTool.ConcatDir(m_strBasePath, AddExtName(m_sBundlePending[i])));
            if( IsRemoteAsset(m_sBundlePending[i]) ) {  
                // Remote content goes straight to the loaded map without starting when remote
                // loading is off, or when WIFI_ONLY is set and there is no Wi-Fi. Its callbacks
                // then get content whose getters return null.
                if( m_eSupportRemote == RemoteAssetSupport.UNSUPPORT ) {
                    m_sBundleLoaded.Add(m_sBundlePending[i], item);
                }
                else if( !IsWifi() ) {
                    if( m_eSupportRemote == RemoteAssetSupport.WIFI_ONLY ) {
                        m_sBundleLoaded.Add(m_sBundlePending[i], item);
                    }
                    else {
                        // AND_OTHERS loads over any network.
                        m_sBundleLoading.Add(m_sBundlePending[i], item);
                        StartCoroutine(item.StartLoading());
                    }
                }
                else {
                    m_sBundleLoading.Add(m_sBundlePending[i], item);
                    StartCoroutine(item.StartLoading());
                }
            }
            else {
                m_sBundleLoading.Add(m_sBundlePending[i], item);
                StartCoroutine(item.StartLoading());
            }

            m_sBundlePending.RemoveAt(i);
        }
    }

    protected void runCallBack()
    {
        if( m_sCallBackItems.Count <= 0 ) {
            return;
        }

        List<string> keys = new List<string>(m_sCallBackItems.Keys);
        foreach(string node in keys) {
            // Callbacks wait until their path is loaded; paths still pending or loading are
            // skipped this frame.
            if( !m_sBundleLoaded.ContainsKey(node) ) {
                continue;
            }

            AssetCallBackItem item = m_sCallBackItems[node];
            item.DoCall(m_sBundleLoaded[node]);
            if( item.IsCallOver() ) {
                m_sCallBackItems.Remove(node);
                // Content is released as soon as no callback remains, so a later request for the
                // same path loads it again.
                UnloadAsset(node);
            }
        }
    }

    public virtual void Initialise()
    {
        m_iLastFree = (int)Time.realtimeSinceStartup;
        m_iAutoFreeInterval = 0;

        m_sBundleLoaded = new Dictionary<string, AssetContent>();
        m_sCallBackItems = new Dictionary<string, AssetCallBackItem>();
        m_sBundleLoading = new Dictionary<string, AssetContent>();
        m_sBundlePending = new List<string>(); 
        
        // By default, remote assets load only over Wi-Fi.
        m_eSupportRemote = RemoteAssetSupport.WIFI_ONLY;
        
        m_iConcurrentCount = 3;
        m_strBasePath = "";
    }

    /// <summary>
    /// Subclasses can return a derived AssetContent, for example one that overrides Decryt.
    /// </summary>
    public virtual AssetContent GenAssetContent() { return new AssetContent(this); }

    protected void addCallback(string strPath, LoadCallBack pCallBack)
    {
        if( m_sCallBackItems.ContainsKey(strPath) ) {
            m_sCallBackItems[strPath].AddCall(pCallBack,true);
        }
        else {
            AssetCallBackItem item = new AssetCallBackItem();
            item.resource = strPath;
            item.AddCall(pCallBack,true);
            m_sCallBackItems.Add(strPath, item);
        }
    }

    public bool IsWifi()
    {
        // Counts any local area network connection as Wi-Fi.
        return( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork );
    }

    public RemoteAssetSupport IsRemoteSupport()
    {
        return m_eSupportRemote;
    }

    public void SetRemoteSupport(RemoteAssetSupport support)
    {
        m_eSupportRemote = support;
    }

    public void SetConcurrentCount(int iCount)
    {
        m_iConcurrentCount = iCount;
    }
    #endregion
}

}
