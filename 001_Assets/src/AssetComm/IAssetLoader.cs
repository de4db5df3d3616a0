namespace AssetComm
{
    public interface IAssetLoader
    {
        void UnloadAsset(string strPath);
        void UnloadAllAsset();

        void FreeMemory();

        void SetBasePath(string strPath);
    }
}
