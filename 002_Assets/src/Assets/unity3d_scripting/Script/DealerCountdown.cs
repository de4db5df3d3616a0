/*
 * Shows the countdown panel selected by iType and ticks it down each second. At zero, panels 0, 2
 * and 4 each call their own GameController timeout action, and the object is destroyed.
 */
using UnityEngine;

public class DealerCountdown : MonoBehaviour 
{
	public GameObject[] go;
	public UILabel[] countdownLabel;
	private int countdownNum;
	private int iIndex;

	public void Init(int iType, int iTime)
	{
		// An iTime of 0 keeps the previous count instead of resetting it.
		if(iTime != 0)
		{
			countdownNum = iTime;
		}

		this.CancelInvoke();
		// A count of zero or less destroys the object instead of starting a tick.
		if(countdownNum <= 0)
		{
			GameObject.DestroyObject(gameObject);
		}
		else
		{
			for(int i=0;i<go.Length;i++)
			{
				if(i == iType)
				{
					iIndex = i;
					go[i].SetActive(true);
					countdownLabel[i].text = countdownNum.ToString();
				}
				else
				{
					go[i].SetActive(false);
					// Inactive panels get placeholder text.
					countdownLabel[i].text = "12";
				}
			}
			InvokeRepeating("HandleCountdown", 1, 1);
		}
	}

	/// <summary>
	/// Hides rather than destroys, so Init can reuse the object later.
	/// </summary>
	public void StopInvoke()
	{
		this.CancelInvoke();
		gameObject.SetActive(false);
	}

	void HandleCountdown()
	{
		countdownNum--;
		countdownLabel[iIndex].text = countdownNum.ToString();
		if(countdownNum == 0)
		{
			this.CancelInvoke();
			// Other panel indices reach zero without a callback.
			if(iIndex == 0)
			{
				GameController.GetInstance().QiangZhuangTimeout();
			}
			else if(iIndex == 2)
			{
				GameController.GetInstance().DealerPlayerDefaultBet();
			}
			else if(iIndex == 4)
			{
				GameController.GetInstance().AutoSeeCard();
			}
			GameObject.DestroyObject(gameObject);
		}
	}
}
