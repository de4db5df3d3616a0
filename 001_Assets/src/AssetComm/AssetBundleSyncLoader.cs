/*
 * Loads files and asset bundles synchronously from a base directory and caches them by full path
 * until they are unloaded. LoadAssetSync and LoadByteSync share one cache of AssetItem entries, so
 * a bundle opened by one is reused by the other. LoadByteSync reads paths that are not bundles as
 * raw file bytes instead. Unloading releases bundles without destroying objects already taken from
 * them, and destroying the component unloads everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using Utilities;


namespace AssetComm {
public class AssetBundleSyncLoader : AssetBundleBaseLoader, IAssetSyncLoader {

    /// <summary>
    /// Cache entry holding a bundle, raw file bytes, or both for a bundle whose main asset is a
    /// text asset.
    /// </summary>
    protected class AssetItem {
        public byte[]            bytes;
        public AssetBundle       asset;

        public void Unload() {
            if( asset != null ) {
                asset.Unload(false);
                asset = null;
            }
            bytes = null;
        }
    }

    #region Environment & Functions
    protected string    m_strBasePath = "";
    protected Dictionary<string, AssetItem> m_sBundleLoaded = new Dictionary<string, AssetItem>();

    public void SetBasePath(string strPath)
    {
        m_strBasePath = strPath;
    }

    public byte[] LoadByteSync(string strPath)
    {
        string strAsset = strPath;
        // LoadAssetSync builds the full path from the caller's form itself, so the unmodified path
        // is kept in strAsset for it.
        strPath = PathTool.ConcatDir(m_strBasePath, AddExtName(strPath));
        if( IsAssetBundle(strPath) ) {
            if( m_sBundleLoaded.ContainsKey(strPath) ) {
                return m_sBundleLoaded[strPath].bytes;
            }

            TextAsset asset = LoadAssetSync(strAsset) as TextAsset;
            if( asset == null ) {
                return null;
            }
            
            // LoadAssetSync has cached the bundle under this same full path, so the text bytes are
            // stored on that entry for the next call.
            if( m_sBundleLoaded.ContainsKey(strPath) ) {
                m_sBundleLoaded[strPath].bytes = asset.bytes;
            }
            return asset.bytes;
        }
        else {
            if( m_sBundleLoaded.ContainsKey(strPath) ) {
                return m_sBundleLoaded[strPath].bytes;
            }
            AssetItem item = new AssetItem();
            try {
                // Reads the whole file at once. Any open or read error is logged and yields null,
                // and failures are not cached, so the next call tries again.
                FileStream fs = File.Open(strPath, FileMode.Open);
                item.bytes = new byte[fs.Length];
                fs.Read(item.bytes, 0, (int)fs.Length);
                fs.Close();
            }
            catch( Exception e ) {
                Debug.Log("LoadByteSync: " + e.Message);
                item.bytes = null;
            }

            if( item.bytes != null ) {
                m_sBundleLoaded.Add(strPath, item);
                return item.bytes;
            }
            return null;
        }
    }

    public object LoadAssetSync(string strPath)
    {
        strPath = PathTool.ConcatDir(m_strBasePath, AddExtName(strPath));
        AssetBundle pAsset = null;
        if( !m_sBundleLoaded.ContainsKey(strPath) ) {
            AssetItem item = new AssetItem();
           
            // A failed open is logged and not cached, so later calls retry the file.
            item.asset = AssetBundle.CreateFromFile(strPath);
            if( item.asset != null ) {
                m_sBundleLoaded.Add(strPath, item);
                pAsset = item.asset;
            }
            else {
                Logger.Log("Load Asset Failed: " + strPath);
            }
        }
        else {
            pAsset = m_sBundleLoaded[strPath].asset;
        }

        if( pAsset != null ) {
            // Warns when the bundle opened but has no main asset; null is returned in that case.
            if( pAsset.mainAsset == null ) {
                Debug.LogWarning("load sync: " + strPath + " " + pAsset.mainAsset);
            }
            return pAsset.mainAsset;
        }
        
        return null;
    }

    //如果有SubAsset，必须使用该接口获取SubAsset.
    public object LoadAssetSync(string strPath, string strSubAsset)
    {
        strPath = PathTool.ConcatDir(m_strBasePath, AddExtName(strPath));
        AssetBundle pAsset = null;
        if( !m_sBundleLoaded.ContainsKey(strPath) ) {
            AssetItem item = new AssetItem();
            item.asset = AssetBundle.CreateFromFile(strPath);
            if( item.asset != null ) {
                m_sBundleLoaded.Add(strPath, item);
                pAsset = item.asset;
            }
        }
        else {
            pAsset = m_sBundleLoaded[strPath].asset;
        }

        if( pAsset != null ) {
            // Sub-assets are loaded by name from the same cached bundle used for the main asset.
            return pAsset.Load(strSubAsset);
        }
        return null;
    }

    public void UnloadAsset(string strPath)
    {
        strPath = PathTool.ConcatDir(m_strBasePath, AddExtName(strPath));
        if( !m_sBundleLoaded.ContainsKey(strPath) ) {
            return;
        }

        // Unload(false) frees the bundle but leaves objects already loaded from it alive.
        m_sBundleLoaded[strPath].Unload();
        m_sBundleLoaded.Remove(strPath);
    }

    public void UnloadAllAsset()
    {
        Debug.Log("AssetBundleSyncLoader.UnloadAllAsset()");
        foreach( AssetItem item in m_sBundleLoaded.Values )
            item.Unload();
        m_sBundleLoaded.Clear();

        // Clearing the cache alone leaves loaded objects in memory; UnloadUnusedAssets then frees
        // the ones nothing references.
        Resources.UnloadUnusedAssets();
    }
    public void FreeMemory()
    {
        // Only runs the garbage collector. Unlike the async loader, it does not unload unused
        // Unity assets.
        GC.Collect();
    }

    void OnDestroy()
    {
        UnloadAllAsset();        
    }
    #endregion
}

}
