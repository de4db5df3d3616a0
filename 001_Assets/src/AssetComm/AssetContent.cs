/*
 * Holds one requested asset and loads it in a coroutine started by AssetBundleAsyncLoader, either
 * from a local file or from a remote URL depending on the loader's IsRemoteAsset check. The data
 * ends up as raw bytes, a WWW result, or an asset bundle built from memory, and the getters read
 * whichever is set, preferring the bundle. Decryt is the hook between reading the data and
 * creating the bundle. Status moves from TO_LOAD through LOADING to LOADED, which the loader polls
 * each frame; LOADED is also set on failure, so callers should check the getters for null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using Utilities;


namespace AssetComm {
public class AssetContent {

    public enum LoadStatus {
        TO_LOAD = 0,
        LOADING = 1,
        LOADED  = 2,
    }

    protected AssetBundleAsyncLoader    m_pLoader;
    /// <summary>
    /// Full path or URL that is actually read, built by the loader from the base path and the
    /// requested path.
    /// </summary>
    protected string    m_strModifiedPath;
    /// <summary>
    /// Path as requested, used as the key in the loader's maps.
    /// </summary>
    protected string    m_strReqPath;
    protected WWW       m_sRemoteData;
    protected AssetBundle
                        m_sLocalAsset;

    protected byte[]    m_sRawData;

    //initialise
    protected LoadStatus   m_eLoadStatus;

    #region Access Function

    public string GetModifiedPath()
    {
        return m_strModifiedPath;
    }

    public string GetReqPath()
    {
        return m_strReqPath;
    }

    public byte[] GetBytes()
    {


        // Raw bytes take precedence over the WWW result. They are set for local files and for
        // remote data that Decryt replaced.
        if( m_sRawData != null ) {
            return m_sRawData;
        }

        if( m_sRemoteData != null ) {
            return m_sRemoteData.bytes;
        }

        return null;
    }

    public Texture GetImage()
    {
        if( m_sLocalAsset != null ) {
            // Loads the main asset by name and casts it; a main asset that is not a texture gives
            // null.
            return m_sLocalAsset.Load(m_sLocalAsset.mainAsset.name) as Texture;
        }
        else if( m_sRemoteData != null ) {
            return m_sRemoteData.assetBundle.Load(m_sRemoteData.assetBundle.mainAsset.name) as Texture;
        }

        return null;
    }

    public Texture GetImage(string subAsset)
    {
        if( m_sLocalAsset != null ) {
            return m_sLocalAsset.Load(subAsset) as Texture;
        }
        else if( m_sRemoteData != null ) {
            return m_sRemoteData.assetBundle.Load(subAsset) as Texture;
        }

        return null;
    }

    public UnityEngine.Object GetObject()
    {
        if( m_sLocalAsset != null ) {
            return m_sLocalAsset.Load(m_sLocalAsset.mainAsset.name);
        }
        else if( m_sRemoteData != null ) {
            return m_sRemoteData.assetBundle.Load(m_sRemoteData.assetBundle.mainAsset.name);
        }
        return null;
    }

    public UnityEngine.Object GetObject(string subAsset)
    {
        if( m_sLocalAsset != null ) {
            return m_sLocalAsset.Load(subAsset);
        }
        else if( m_sRemoteData != null ) {
            return m_sRemoteData.assetBundle.Load(subAsset);
        }
        return null;
    }

    #endregion

    internal bool IsLoaded()
    {
        return( m_eLoadStatus == LoadStatus.LOADED );
    }

    internal void Unload()
    {
        try {
            // Reset to TO_LOAD so that IsLoaded no longer reports this content as ready.
            m_eLoadStatus = LoadStatus.TO_LOAD;
            m_sRawData = null;

            // Bundles are unloaded with false so that objects already handed to callers survive.
            // Exceptions are logged instead of thrown.
            if( m_sRemoteData != null ) {
                if( m_sRemoteData.assetBundle != null ) {
                    m_sRemoteData.assetBundle.Unload(false);
                }
                m_sRemoteData.Dispose();
                m_sRemoteData = null;
            }

            if( m_sLocalAsset != null ) {
                m_sLocalAsset.Unload(false);
                m_sLocalAsset = null;
            }
        }
        catch( Exception e ) {
            Logger.Log("AssetContent.Unload: " + e.Message);
        }
    }

    /// <summary>
    /// The default returns the same array; _loadRemoteData treats a different array returned by an
    /// override as decrypted data.
    /// </summary>
    public virtual byte[] Decryt(byte[] bytes) { return bytes; }

    #region Load
    internal IEnumerator StartLoading()
    {
        IEnumerator e;
        // Runs the chosen loader inline, passing each of its yielded values up to the coroutine.
        if( m_pLoader.IsRemoteAsset(m_strModifiedPath) ) {
            e = _loadRemoteData();
            while( e.MoveNext() ) {
                yield return e.Current;
            }
        }
        else {
            e = _loadLocalData();
            while( e.MoveNext() ) {
                yield return e.Current;
            }
        }
    }

    protected string MakeURL(string urlOri)
    {
        if(urlOri.IndexOf("?") != -1) {
            // Appends the time since startup as a query value so that each request URL differs. An
            // existing query string gets & instead of ?; for example, a.bin becomes
            // a.bin?weirdVersion=12.5.
            return urlOri + "&weirdVersion=" + Time.realtimeSinceStartup;
        }
        else {
            return urlOri + "?weirdVersion=" + Time.realtimeSinceStartup;
        }
    }

    IEnumerator _loadRemoteData()
    {
        m_eLoadStatus = LoadStatus.LOADING;
        string url = MakeURL(m_strModifiedPath);
        
        m_sRemoteData = new WWW(url);
        while( !m_sRemoteData.isDone ) {
            yield return m_sRemoteData.progress;
        }
        // A download error drops the WWW and still marks the content loaded, so all getters return
        // null.
        if( m_sRemoteData.error != null ) {
            m_sRemoteData.Dispose();
            m_sRemoteData = null;
            m_eLoadStatus = LoadStatus.LOADED;
            yield break;
        }

        byte[] decrypt = Decryt(m_sRemoteData.bytes);
        // The same reference means no decryption happened, and the WWW result is kept as is. A new
        // array replaces it and, for bundles, is turned into a bundle from memory.
        if ( decrypt != m_sRemoteData.bytes ) {
            m_sRawData = decrypt;
            m_sRemoteData.Dispose();
            m_sRemoteData = null;

            if( m_pLoader.IsAssetBundle(m_strModifiedPath) ) {
                AssetBundleCreateRequest requeset = AssetBundle.CreateFromMemory(m_sRawData);            
                while( !requeset.isDone ) {
                    yield return requeset.progress;
                }
                if( requeset.assetBundle != null ) {
                    m_sLocalAsset = requeset.assetBundle;
                    // Raw bytes are dropped once the bundle exists. If creation fails they stay,
                    // and GetBytes returns them.
                    m_sRawData = null;
                }
            }
        }

        m_eLoadStatus = LoadStatus.LOADED;
    }

    IEnumerator _loadLocalData()
    {
        m_eLoadStatus = LoadStatus.LOADING;

        IEnumerator i = _loadLocalFile();
        while( i.MoveNext() ) {
            yield return i;
        }

        if( m_sRawData != null ) {
            // Local data always passes through Decryt before any bundle is built.
            m_sRawData = Decryt(m_sRawData);

            if( m_pLoader.IsAssetBundle(m_strModifiedPath) ) {
                AssetBundleCreateRequest requeset = AssetBundle.CreateFromMemory(m_sRawData);            
                while( !requeset.isDone ) {
                    yield return requeset.progress;
                }

                if( requeset.assetBundle != null ) {
                    m_sLocalAsset = requeset.assetBundle;
                    m_sRawData = null;
                }
            }
        }

        m_eLoadStatus = LoadStatus.LOADED;
    }

    IEnumerator _loadLocalFile()
    {
        FileStream fs = null;
        try {
            fs = new FileStream(m_strModifiedPath, FileMode.Open, FileAccess.Read);
            fs.Seek(0, 0);
            // Only the buffer is sized here; the reading happens below, one chunk per frame. A
            // failed open leaves no data and ends this step, so _loadLocalData marks the content
            // loaded and empty.
            m_sRawData = new byte[fs.Length];
        }
        catch(Exception e) {
            Logger.Log("_loadFile: " + m_strModifiedPath + " " + e.Message);
            if( m_sRawData != null ) {
                m_sRawData = null;
            }
            yield break;
        }

        int pos = 0;
        int readSize = 0;
        while( pos < fs.Length ) {
            // Reads at most 1 MiB per step. Example: a 2.5 MiB file takes three steps of
            // 1,048,576, 1,048,576 and 524,288 bytes.
            readSize = fs.Read(m_sRawData, pos,(int)((fs.Length-pos>1024*1024)?1024*1024:(fs.Length-pos)));
            // A read that returns zero ends the loop early and leaves the rest of the buffer
            // zeroed.
            if( readSize <= 0 ) {
                break;
            }
            pos += readSize;

            yield return pos;
        }

        if ( fs != null )
        {
            fs.Close();
        }
    }
    #endregion

    #region Internal Method By BundleLoader

    internal void SetModifiedPath(string strPath)
    {
        m_strModifiedPath = strPath;
    }

    internal void SetReqPath(string strPath)
    {
        m_strReqPath = strPath;
    }
    
    #endregion

    public AssetContent(AssetBundleAsyncLoader loader)
    {
        m_pLoader = loader;
        m_eLoadStatus = LoadStatus.TO_LOAD;
    }
}

}
