using System;

namespace NetComm
{
    /// <summary>
    /// An INetClient hands incoming messages to this through SetListener.
    /// </summary>
    public interface IMsgListener
    {
        //iClientID: Client ID of Client From Which Msg Come
        //iMsgLen  : Length of Msg Content, Used When eMsgType == MsgType.MT_CUSTOM
        bool HandleMsg(int iClientID, int iMsgType, Object oMsgContent, int iMsgLen);
    }
}
