/*
 * Numbers the two request methods, GET as zero and POST as one.
 */
namespace NetComm
{
    public enum ConnectionType
    {
        GET  = 0,
        POST = 1,
    }

}
