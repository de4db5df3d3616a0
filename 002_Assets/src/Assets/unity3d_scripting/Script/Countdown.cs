/*
 * Counts down once per second from COUNTDOWN_NUM. On reaching zero it destroys itself and sends a
 * ready request through LRGameLogic. Init sets a new number, and type 0 also restarts the tick.
 */
using UnityEngine;

public class Countdown : MonoBehaviour 
{
	public UILabel countdownLabel;
	private int countdownNum;

	void Start()
	{
        countdownNum = GameConstant.COUNTDOWN_NUM;
        countdownLabel.text = countdownNum.ToString();
        InvokeRepeating("HandleCountdown", 1, 1);
	}

	public void Init(int iType, int iTime)
	{
        countdownNum = iTime;
        countdownLabel.text = countdownNum.ToString();

        // Other types only change the number; the running tick keeps its timing.
        if(iType == 0)
        {
            // Cancelling first prevents two repeating ticks, which would count down twice per
            // second.
            CancelInvoke("HandleCountdown");
            InvokeRepeating("HandleCountdown", 1, 1);
        }
		
	}
	
	/// <summary>
	/// Same countdown, but at zero it sends a banker request with argument 0.
	/// </summary>
	void HandleBetCountdown()
	{
		countdownNum--;
		countdownLabel.text = countdownNum.ToString();
		if (countdownNum == 0) 
		{
			this.CancelInvoke();
			GameObject.DestroyObject(gameObject);
            Game.LRGameLogic.sharedInst().SendGetBankerReq(0);
		}
	}

    void HandleCountdown()
	{
		countdownNum--;
		countdownLabel.text = countdownNum.ToString();
        if (countdownNum == 0) 
		{
			this.CancelInvoke();
			GameObject.DestroyObject(gameObject);
            NGUILogger.Log("倒计时继续游戏 SendReadyReq");
			Game.LRGameLogic.sharedInst().SendReadyReq();
		}
    }
}
