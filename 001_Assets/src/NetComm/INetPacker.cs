using System;

namespace NetComm
{
    /// <summary>
    /// An INetClient uses this interface for both its upper and lower packers.
    /// </summary>
    public interface INetPacker
    {
        //Pack oriData as object of type iType
        //Upper Layer call Pack, it called by INetClient object's SendxxxMsg Func
        object Pack(Object oriData, int iType);

        //UnPack Raw byte[] into type and len
        //Lower Layer call UnPack, it called by INetClient object's PumpMsg Func
        //Calc:
        //  data len with 12 bytes higher bit
        //  type with  12 bytes lower bit
        Object UnPack(Object oriData, int iLen, out int iType);

        /// <summary>
        /// Gives the packer its client, as ICryptor.SetNetClient does.
        /// </summary>
        void SetNetClient(INetClient client);
    }
}
