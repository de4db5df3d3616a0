/*
 * Loads objects through Unity's Resources.Load and caches them by path. Each path is combined with
 * the base path and stripped of any extension, since Resources.Load takes paths without
 * extensions. The same derived key is used for lookup and for removal.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;
using Utilities;

namespace AssetComm {
public class ResourceLoader : MonoBehaviour, IAssetSyncLoader {

    #region Environment & Functions
    protected string    m_strBasePath = "";
    protected Dictionary<string, UnityEngine.Object> m_sResources;

    public void SetBasePath(string strPath)
    {
        m_strBasePath = strPath;
    }

    public byte[] LoadByteSync(string strPath)
    {
        Debug.Log(strPath);
        TextAsset asset = LoadAssetSync(strPath) as TextAsset;
        if( asset != null ) {
            return asset.bytes;
        }
        else {
            return null;
        }
    }
    public object LoadAssetSync(string strPath)
    {
        strPath = PathTool.ConcatDir(m_strBasePath, strPath);
        if( Path.HasExtension(strPath) ) {
            strPath = PathTool.ConcatDir(Path.GetDirectoryName(strPath), Path.GetFileNameWithoutExtension(strPath));
        }
        // Only found objects are cached, so a missing resource is looked up again on each call.
        if( m_sResources.ContainsKey(strPath) ) {
            return m_sResources[strPath];
        }

        UnityEngine.Object obj = Resources.Load(strPath);
        if( obj != null ) {
            m_sResources.Add(strPath, obj);
        }
        return obj;
    }

    /// <summary>
    /// The sub-asset name is ignored, and the main object at the path is returned.
    /// </summary>
    public object LoadAssetSync(string strPath, string strSubAsset)
    {
        return LoadAssetSync(strPath);
    }

    public void UnloadAsset(string strPath)
    {
        strPath = PathTool.ConcatDir(m_strBasePath, strPath);
        if( Path.HasExtension(strPath) ) {
            strPath = PathTool.ConcatDir(Path.GetDirectoryName(strPath), Path.GetFileNameWithoutExtension(strPath));
        }
        if( m_sResources.ContainsKey(strPath) ) {
            // Removal only drops the cached reference; the memory is reclaimed when UnloadAllAsset
            // calls UnloadUnusedAssets.
            m_sResources.Remove(strPath);
        }
    }
    public void UnloadAllAsset()
    {
        m_sResources.Clear();
        // Runs after the cache is cleared, so objects held only by the cache can be freed.
        Resources.UnloadUnusedAssets();
    }
    public void FreeMemory()
    {
        GC.Collect();
    }

    void Awake()
    {
        Initialise();
    }

    void OnDestroy()
    {
        UnloadAllAsset();
    }

    public virtual void Initialise()
    {
        m_sResources = new Dictionary<string, UnityEngine.Object>();
    }
    #endregion
}

}
