/*
 * Unity component that drives the lobby. Start creates and initialises LRLobbyLogic, points both
 * room hosts at the same configured interface address, and asks for room info. Update then runs
 * LoopLogic every frame once the logic exists. ChooseRoom replaces any existing GameLogicRunner
 * object with a new one, closing the old game server link first.
 */
using UnityEngine;
using NetComm;
using NetComm.LobbyLogic;
using UIComm;

namespace Game
{
    public class LobbyLogicRunner : MonoBehaviour
    {
        protected LRLobbyLogic m_sLobbyLogic;

        private void Start()
        {
            m_sLobbyLogic = new LRLobbyLogic(this);
            m_sLobbyLogic.Initialise();

            m_sLobbyLogic.GetRoomHttp().SetMainHost(ResourcesPrefs.GetString("Configs/url", "interface"));
            m_sLobbyLogic.GetRoomHttp().SetSlaveHost(ResourcesPrefs.GetString("Configs/url", "interface"));

            m_sLobbyLogic.PickRoomInfo();
        }

        public void ChooseRoom(int iIfFreeRoom)
        {
            RoomInfo.SetIfFreeRoom(iIfFreeRoom);
            GameObject gameObject = GameObject.Find("GameLogicRunner");
            if (gameObject != null)
            {
                LRGameLogic.sharedInst().CloseServer();
                GameObject.DestroyObject(gameObject);   
            }

            gameObject = new GameObject("GameLogicRunner");
            gameObject.AddComponent<GameLogicRunner>();
            gameObject.AddComponent<DontDestroyOnLoad>();
        }

        public void Update()
        {
            if (m_sLobbyLogic != null)
            {
                m_sLobbyLogic.LoopLogic();
            }
            
        }
    }
}
