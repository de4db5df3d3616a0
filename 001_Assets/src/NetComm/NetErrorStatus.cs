/*
 * Connection outcomes: success, failure, and disconnection from the remote or the local side.
 */
namespace NetComm
{
    public enum NetErrorStatus
    {
        NES_CONNECT_OK          = 0,
        NES_CONNECT_FAILED      = 1,
        NES_DISCONNECT_REMOTE   = 2,
        NES_DISCONNECT_LOCALLY  = 3,
    }
}
