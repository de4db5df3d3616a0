/*
 * Counts the betting time down once per second in a two-digit label and plays a sound at
 * HURRY_TIME. At zero it destroys itself. If the local player's seat is the one the table is
 * waiting on, it also gives up the bet through GameController. It records a timeout fold too when
 * that player has no wins and no losses yet.
 */
using UnityEngine;

public class BetCountdown : MonoBehaviour 
{
	public UILabel countdownLabel;
	private int countdownNum;

	void Start()
	{
        countdownNum = GameConstant.XIAZHUTIME;
		// Pads single-digit values with a leading zero, so 5 shows as 05.
		if(countdownNum.ToString().Length == 1)
		{
			countdownLabel.text = "0" + countdownNum;
		}
		else
		{
			countdownLabel.text =  countdownNum.ToString();
		}
		InvokeRepeating("HandleCountdown", 1, 1);
	}
	void HandleCountdown()
	{
		countdownNum--;
		if(countdownNum.ToString().Length == 1)
		{
			countdownLabel.text = "0" + countdownNum;
		}
		else
		{
			countdownLabel.text = countdownNum.ToString();
		}
		if(countdownNum == GameConstant.HURRY_TIME)
		{
			SoundFactory.GetInstance().Play(SoundFactory.ROUNDOVER);
		}
		if (countdownNum == 0) 
		{
			// Stops the repeating tick before destroying, so no further decrement runs.
			this.CancelInvoke();
			GameObject.DestroyObject(gameObject);
			// Only the seat matching iCurDemandPlayer acts on the timeout.
			if(GameInfo.GetInstance().m_TableItem.iCurDemandPlayer == GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra)
			{
				GameController.GetInstance().GiveUpBet();
				if(GameInfo.GetInstance().m_SelfPlayerNode.iWinNum + GameInfo.GetInstance().m_SelfPlayerNode.iLostNum == 0)
				{
					LRGameRecorderAdapter.GetInstance().TimeoutFold();
				}
			}
		}
	}
	void TimeoutHandle(LRPlayerNode pNode)
	{
		GameInfo.GetInstance().ifPlayerBet = false;
		if((pNode.iMainPoint > 0 && (pNode.iBetMoney == pNode.iMainPoint || pNode.iBetMoney >= pNode.iMainPoint + GameInfo.GetInstance().m_TableItem.iBasePoint)) || 
				(pNode.iMainPoint == 0 && pNode.iBetMoney >= GameInfo.GetInstance().m_TableItem.iBasePoint) || pNode.iBuffB1 == 0)
		{
			GameController.GetInstance().AutoDetermine();
		}
		else
		{
			GameController.GetInstance().GiveUpBet();
		}
	}
}
