/*
 * Lobby logic that reacts to the room-info result. On success it asks its LobbyLogicRunner to set
 * up a game with the value 5; on each failure code it shows a message box. Initialise stores the
 * instance in a static field. Until Initialise has run, sharedInst returns null; after that it
 * returns the latest initialised instance.
 */
using UnityEngine;
using NetComm.LobbyLogic;
using NetComm;
using UIComm;

namespace Game
{
    public class LRLobbyLogic : LobbyLogicBase
    {
        private static LRLobbyLogic m_pSelf;
        protected LobbyLogicRunner m_pRunner;

        public LRLobbyLogic(LobbyLogicRunner runner)
        {
            m_pRunner = runner;
        }

        public static LRLobbyLogic sharedInst()
        {
            return m_pSelf;
        }

        /*! 获取大厅信息完成 */
        public override void CallRoomInfoDone(RoomInfoErrCode errCode, string strExtra)
        {
            switch (errCode)
            {
                /*! 获取房间信息 */
                case RoomInfoErrCode.RIEC_OK:
                    m_pRunner.ChooseRoom(5);
                    break;

                case RoomInfoErrCode.RIEC_HTTP_FAILED:
                    CMsgBox.sharedInst().Show("网络异常, 请求房间信息失败!");
                    break;

                case RoomInfoErrCode.RIEC_RETURN_ERROR:
                    // The server's own error text in strExtra is shown as is.
                    CMsgBox.sharedInst().Show(strExtra);
                    break;

                case RoomInfoErrCode.RIEC_EXCEPTION_THROWED:
                    CMsgBox.sharedInst().Show("房间信息数据错误, 获取失败!");
                    break;

                default: CMsgBox.sharedInst().Show("发生未知错误, 获取房间信息失败!"); break;
            }
        }

        public override void Initialise()
        {
            base.Initialise();
            m_pSelf = this;
        }

        public LobbyLogicRunner GetRunner()
        {
            return m_pRunner;
        }
    }
}
