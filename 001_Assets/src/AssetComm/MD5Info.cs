/*
 * Record pairing an asset path with checksum strings for the asset and its meta data.
 */
namespace AssetComm
{
    public class MD5Info
    {
        public string path;
        public string md5;
        public string metaMD5;


    }
}
