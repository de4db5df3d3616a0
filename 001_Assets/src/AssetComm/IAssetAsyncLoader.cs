namespace AssetComm
{
    public interface IAssetAsyncLoader: IAssetLoader
    {
        void LoadAsync(string strPath);
        void LoadAsync(string strPath, LoadCallBack pCallBack);

        void UnRegCallBack(string strPath, LoadCallBack pCallBack);

        void SetDefCallBack(LoadCallBack pCallBack);

        void SetConcurrentCount(int iCount);
    }
}
