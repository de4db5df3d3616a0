/*
 * Declares the contracts shared by the asset loaders: a base path setter, an asynchronous
 * callback-driven loader and a synchronous loader, plus the setting that limits remote loading.
 */
using UnityEngine;

using Utilities;

namespace AssetComm 
{
public interface IAssetLoader
{
    void SetBasePath(string strPath);
}

#region Async Part
#region About RemoteSupport
/// <summary>
/// Read by AssetBundleAsyncLoader: UNSUPPORT never fetches remote assets, WIFI_ONLY fetches them
/// only over a local area network connection, and AND_OTHERS fetches them over any network.
/// </summary>
public enum RemoteAssetSupport {
    UNSUPPORT       = 0,
    WIFI_ONLY       = 1,
    AND_OTHERS      = 2
};
#endregion

public interface IAssetAsyncLoader : IAssetLoader {
    void SetBasePath(string strPath);
    void SetDefCallBack(LoadCallBack pCallBack);

    void UnRegCallBack(string strPath, LoadCallBack pCallBack);

    void LoadAsync(string strPath);
    void LoadAsync(string strPath, LoadCallBack pCallBack);

    void UnloadAsset(string strPath);
    void UnloadAllAsset();
    void FreeMemory();
    void AutoFreeMemory(int iSeconds);
    void SetConcurrentCount(int iCount);

    //Attention This : LoopLogic is block logic
    void LoopLogic();   
};

#endregion


#region Sync Part & UnitTest Recommand

public interface IAssetSyncLoader : IAssetLoader {

    byte[]  LoadByteSync(string strPath);
    object  LoadAssetSync(string strPath);

    // SubAsset 特殊处理
    object LoadAssetSync(string strPath, string strSubAsset);

    void UnloadAsset(string strPath);
    void UnloadAllAsset();
    void FreeMemory();
}

#endregion

}
