/*
 * Unity component that creates the game logic on Start, turns on encryption for its server socket,
 * connects to the address and port from the boot info, and then runs one logic loop step per
 * frame.
 */
using UnityEngine;
using Game;
using NetComm;

namespace Game
{
	public class GameLogicRunner : MonoBehaviour
	{

		protected LRGameLogic m_sGameLogic;


		void Start()
		{
			m_sGameLogic = new LRGameLogic(this);
			m_sGameLogic.Initialise();

            m_sGameLogic.GetConnector().ServerSocket.GetCryptor().EnableCrypt(true);
            m_sGameLogic.CentServerStart(Utilities.BootInfoUtils.GetPCBootInfo().strIP, (ushort)Utilities.BootInfoUtils.GetPCBootInfo().iPort);
		}


		void Update() {
			// Skips frames before Start has built the logic.
			if (m_sGameLogic != null)
				m_sGameLogic.LoopLogic();
		
		}
		
		public void AddAutoChangeTable(){
			if(gameObject.GetComponent<AutoChangeTable>()==null){
				gameObject.AddComponent<AutoChangeTable>();
			}
		}
		
		public void RemoveAutoChangeTable(){
			if(gameObject.GetComponent<AutoChangeTable>()!=null){
				Destroy(gameObject.GetComponent<AutoChangeTable>());
			}
		}
	}
}
