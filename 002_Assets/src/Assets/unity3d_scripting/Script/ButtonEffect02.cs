/*
 * Shows objEffect only for a valid bet amount. In round 0 the amount must be non-zero and within
 * the player's iMinPoint to iMaxPoint range.
 */
using UnityEngine;

public class ButtonEffect02 : MonoBehaviour
{
	public GameObject objEffect;

	public void Check(int betMoney)
	{
		if(GameInfo.GetInstance().m_TableItem.iBoutNum == 0)
		{
			if(betMoney == 0)
			{
				Stop();
			}
			else if(betMoney < GameInfo.GetInstance().m_SelfPlayerNode.iMinPoint)
			{
				Stop();
			}
			else if(betMoney > GameInfo.GetInstance().m_SelfPlayerNode.iMaxPoint)
			{
				Stop();
			}
			else
			{
				Play();
			}
		}
		else
		{
			// Later rounds accept only the exact amount, so with iCurCanPoint 200, 200 passes but
			// 199 and 201 do not.
			if(betMoney == 0)
			{
				Stop();
			}
			else if(betMoney < GameInfo.GetInstance().m_TableItem.iCurCanPoint)
			{
				Stop();
			}
			else if(betMoney > GameInfo.GetInstance().m_TableItem.iCurCanPoint)
			{
				Stop();
			}
			else
			{
				Play();
			}
		}
	}
	
	void Play()
	{
		objEffect.SetActive(true);
	}
	
	void Stop()
	{
		objEffect.SetActive(false);
	}
}
