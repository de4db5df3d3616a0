/*
 * Panel shown after a round in one of two modes: Result offers change table or continue, and Show
 * offers show card or no-show. Each mode runs a one-second countdown through InvokeRepeating.
 * Buttons act on press rather than release, and every handler first calls Reset, which stops the
 * countdown and hides the panel before the choice goes to GameController.
 */
using UnityEngine;

public class ResultPanel : MonoBehaviour {
	
	public UIButton changeTableBtn;
	public UIButton continueGameBtn;
	
	public UIButton showCard;
	public UIButton noShowCard;
	
	public UILabel countdownLabel;
	
	private int countdownNum;
	
	void Awake()
	{
		UIEventListener.Get(changeTableBtn.gameObject).onPress = ClickChangeTableHandler;
		UIEventListener.Get(continueGameBtn.gameObject).onPress = ClickContinueGameHandler;
		UIEventListener.Get(noShowCard.gameObject).onPress = NoShowHandler;
		UIEventListener.Get(showCard.gameObject).onPress = ShowHandler;
	}
	
	public void Result()
	{
		gameObject.SetActive(true);
		setResultBtn();
		PlatformAPIWrapper.FlashWindow();
		
		// With RESULTTIME of 10, the label starts at 10 and reaches 0 after ten ticks, one second
		// apart.
		countdownNum = GameConstant.RESULTTIME;
		countdownLabel.text = countdownNum.ToString();
		InvokeRepeating("HandleResultCountdown", 1f, 1f);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		setShowCardBtn();
		PlatformAPIWrapper.FlashWindow();
		
		// The show-card choice always gets five seconds.
		countdownNum = 5;
		countdownLabel.text = countdownNum.ToString();
		InvokeRepeating("HandleShowCardCountdown", 1f, 1f);
	}
	
	private void setResultBtn()
	{
		changeTableBtn.gameObject.SetActive(true);
		continueGameBtn.gameObject.SetActive(true);
		
		showCard.gameObject.SetActive(false);
		noShowCard.gameObject.SetActive(false);
	}
	
	public void setShowCardBtn()
	{
		changeTableBtn.gameObject.SetActive(false);
		continueGameBtn.gameObject.SetActive(false);
		
		showCard.gameObject.SetActive(true);
		noShowCard.gameObject.SetActive(true);
	}
	
    private void HandleResultCountdown()
    {
        countdownNum--;
        countdownLabel.text = countdownNum.ToString();
        // Reaching zero in Result mode unhooks the window procedure and quits the application.
        if(countdownNum==0)
		{
			CancelInvoke();
			
			//关闭主消息循环
   			Platform.CPlatformAPI.sharedInst().UnHookWndProc();
			
			Application.Quit();
		}  
    }
	
	private void HandleShowCardCountdown()
	{  
		countdownNum--;
        countdownLabel.text = countdownNum.ToString();
        if(countdownNum==0)
		{
			CancelInvoke();
			// Timing out in Show mode acts as a no-show press; passing true gets past the press
			// check.
			NoShowHandler(noShowCard.gameObject,true);
		}
	} 
	
	private void Reset()
	{
		// CancelInvoke with no arguments stops every pending invoke on this component, whichever
		// countdown is running.
		CancelInvoke();
		gameObject.SetActive(false);
	}
	
	void ClickChangeTableHandler(GameObject button,bool isPressed)
	{
		// Each handler ignores the release half of a press.
		if (!isPressed)    return;
		
		Reset();
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);   
		LRGameRecorderAdapter.GetInstance().ContinueGame(); 
		GameController.GetInstance().ChangeTable();

	}
	
	void ClickContinueGameHandler(GameObject button,bool isPressed)
	{
		if (!isPressed)    return;
		
		Reset();
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON); 
		LRGameRecorderAdapter.GetInstance().ContinueGame();   
		GameController.GetInstance().ContinueGame();	
	}
	
	void NoShowHandler(GameObject button,bool isPressed)
	{
		if (!isPressed)    return;
		
		Reset();
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON); 
		
		GameController.GetInstance().NoShowCard();
	}
	
	void ShowHandler(GameObject button,bool isPressed)
	{
		if (!isPressed)    return;
		Reset();
		
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON); 
	    GameController.GetInstance().ShowCard();	
	}
}
