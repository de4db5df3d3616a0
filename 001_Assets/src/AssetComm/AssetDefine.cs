/*
 * Callback signature that takes an asset path and its loaded content and returns a bool.
 */
using System;

namespace AssetComm
{
    public delegate bool LoadCallBack(String strPath, AssetContent assetContent);
}
