/*
 * Declares the callbacks an asset updater reports to, plus enums for the kind of file downloaded
 * and the error codes of the comparison step.
 */
namespace AssetUpdate
{
    public interface AssetUpdateListener
    {
        void fireDifferFinished(AssetUpdater updater, DownloadErrorType errorType);
        void fireDownloadFinished(AssetUpdater updater, DownloadInfo info);
        void fireAllFinished(AssetUpdater updater);
    }

    public enum DownloadFileType
    {
        COMMON_FILE,
        MD5_FILE,
        SIZE_FILE,
    }

    public enum DownloadErrorType
    {
        /// <summary>
        /// OK is zero, so a zero code means success.
        /// </summary>
        OK = 0,
        SOCKET_ERROR = 1,
        FILE_OPEN_FAILED = 2,
        DIFFER_FAILED = 3,
    }
}
