namespace AssetComm
{
    public interface IAssetSyncLoader : IAssetLoader
    {
        byte[] LoadByteSync(string strPath);
        object LoadAssetSync(string strPath);
        object LoadAssetSync(string strPath, string strSubAsset);
    }
}
