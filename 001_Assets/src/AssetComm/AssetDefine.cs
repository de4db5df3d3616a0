using System;

namespace AssetComm
{
    /// <summary>
    /// 需要远程下载资产的支持等级
    /// </summary>
    public enum RemoteAssetSupport
    {
        NO_SUPPORT  = 0,  //不支持
        WIFI_ONLY   = 1,  //WIFI下才允许下载    
        ALL_SUPPORT = 2,  //任何情况下都允许下载
    }

    public delegate bool LoadCallBack(String strPath, AssetContent assetContent);
}
