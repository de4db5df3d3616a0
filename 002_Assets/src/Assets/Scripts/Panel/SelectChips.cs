/*
 * Chip buttons, each tied by index to the table's iTakeMoney and iKeepMoney entries. A button is
 * grayed and disabled when the player's money is below take plus keep; otherwise it gets a click
 * handler. A 120 second countdown runs until a choice is made, and timing out shows a message box
 * whose callback quits the application.
 */
using UnityEngine;
using UIComm;

public class SelectChips : MonoBehaviour {
	
	public UIButton[] buttons;
	public UILabel[] moneyLabels;
	public UITexture[] moneyTexture;
	public Texture[] texture;
    public Shader grayShader;
	
	private int countdownNum;
	
	public void Init()
	{
		ResetUIButtonByMoney();
		
		countdownNum = 120;
		InvokeRepeating("HandleCountdown", 1f, 1f);
	}
	
	private void HandleCountdown()
	{
		countdownNum--;
		if(countdownNum == 0)
		{
			CancelInvoke();
			CMsgBox.sharedInst().Show(MessageConstant.NO_OPERATOR, Quit);			
		}
	}
	
	private void Quit(){
		//关闭主消息循环
   		Platform.CPlatformAPI.sharedInst().UnHookWndProc();
		
  		Application.Quit();
	}
	
	private void ResetUIButtonByMoney()
	{
		for(int i=0; i<buttons.Length; i++)
		{
			int iTakeMonty = GameInfo.GetInstance().m_TableItem.iTakeMoney[i];
			int iKeepMoney = GameInfo.GetInstance().m_TableItem.iKeepMoney[i];
			
			// Room type 5 uses texture i and any other type uses texture i+4, so button 0 shows
			// texture[4] outside type 5.
			if (GameInfo.GetInstance().m_TableItem.iRoomType == 5) {
				moneyTexture[i].mainTexture = texture[i];	
			} else {
				moneyTexture[i].mainTexture = texture[i+4];
			}
			
			moneyLabels[i].text = iTakeMonty.ToString();
			// With take 1000 and keep 500, money of 1499 disables the button and 1500 makes it
			// clickable.
			if (GameInfo.GetInstance().m_SelfPlayerNode.iMoney < (iKeepMoney+iTakeMonty)) {
				EnabledUIButton(buttons[i]);
			} else {
				AddUIEventListener(buttons[i]);
			}
		}
	}
	
	private void EnabledUIButton(UIButton button)
	{
		button.isEnabled = false ;
		SetUIButtonGrayShader(button);
	}
	
	/// <summary>
	/// This overload only clears isEnabled, without the gray shader.
	/// </summary>
	private void EnabledUIButton()
	{
		for(int i=0; i<buttons.Length; i++)
		{
			buttons[i].isEnabled = false;
		}
	}
	
	private void SetUIButtonGrayShader(UIButton button)
	{
		UITexture[] txs = button.gameObject.GetComponentsInChildren<UITexture>();
		for(int i=0; i<txs.Length; i++)
		{
			 txs[i].shader = grayShader;
		}
	}
	
	private void AddUIEventListener(UIButton button)
	{
		UIEventListener.Get(button.gameObject).onClick = ClickHandler;
	}
	
	void ClickHandler(GameObject go)
	{
		// A click stops the countdown and disables every button, then requests the clicked
		// button's take amount and hides the panel.
		countdownNum = 120;
		CancelInvoke();
		
		EnabledUIButton();
		
		LRGameRecorderAdapter.GetInstance().SelectChip();  
		LobbyController.GetInstance().SendGetPointReq(GetSelectChipLimit(go));
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON); 
		gameObject.SetActive(false);
    }	
	
	private int GetSelectChipLimit(GameObject go)
	{
		// Stays 0 if go matches no button; otherwise becomes that button's take amount.
		int iPoint = 0;
		for(int i = 0; i < buttons.Length; i++)
		{
			UIButton btn = buttons[i];
			if(btn.gameObject == go)
			{
				iPoint = GameInfo.GetInstance().m_TableItem.iTakeMoney[i];
				break;
			}
		}
		
		return iPoint;
	}
}
