/*
 * A message listener that can also register and unregister further listeners.
 */
namespace NetComm
{
    public interface IMsgBroadCaster : IMsgListener
    {
        bool RegListener(IMsgListener listener);
        bool UnRegListener(IMsgListener listener);
    }
}
