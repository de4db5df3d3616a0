/*
 * Message box that shows requests queued in its base class one at a time, with a countdown label
 * and either OK alone or OK plus Cancel. Pressing OK runs the current request's OK callback, or
 * else the default callback, then pulls the next request; the panel hides once the queue is empty.
 */
using UnityEngine;
using UIComm;

public class PromptPanel : MsgBoxLogic {

	public UILabel msgLabel;
	public UILabel tipsLabel;
	public UIButton determineBtn;
	public UIButton cancelBtn;
    public UISprite tipsTemp;
	
	void Awake()
	{
		// Buttons are wired in Awake so clicks work from the first time the box is shown.
		UIEventListener.Get(determineBtn.gameObject).onClick = ClickDetermineHandler;
		UIEventListener.Get(cancelBtn.gameObject).onClick = ClickCancelHandler;
	}
	
	public override void Initialise()
	{
		base.Initialise();
	}

    public override void UpdateTimer()
	{
		tipsLabel.text = m_sConfig.time.ToString();
	}
	
	/// <summary>
	/// On hide the layout is reset to the two-button form. On show, BTN_OK hides Cancel and its
	/// sprite and centres OK at x 0, while BTN_OKCANCEL keeps OK at x -73.
	/// </summary>
	override protected void CallVisible(bool bVisible)
	{
		base.CallVisible(bVisible);
		gameObject.SetActive(bVisible);
		if (false == bVisible) {
			msgLabel.text = string.Empty;
			
			cancelBtn.gameObject.SetActive(true);
            tipsTemp.gameObject.SetActive(true);
            tipsLabel.gameObject.SetActive(true);
            determineBtn.gameObject.transform.localPosition = new Vector3(-73f,-47f,0);
		} else {
			msgLabel.text = m_sConfig.strMsg;
            if (m_sConfig.btnType == BUTTON_TYPE.BTN_OK)
            {
                cancelBtn.gameObject.SetActive(false);
                tipsTemp.gameObject.SetActive(false);
                tipsLabel.gameObject.SetActive(true);
                determineBtn.gameObject.transform.localPosition = new Vector3(0f,-47f,0);
                tipsLabel.gameObject.transform.localPosition = new Vector3(80f, -45.5f, 0);
            }
            else if (m_sConfig.btnType == BUTTON_TYPE.BTN_OKCANCEL)
            {
                cancelBtn.gameObject.SetActive(true); 
                tipsTemp.gameObject.SetActive(true);
                tipsLabel.gameObject.SetActive(true);
                determineBtn.gameObject.transform.localPosition = new Vector3(-73f, -47f, 0); 
            }
		}
	}
	
	void _fetchNewRequest()
	{
		// Takes the oldest request from the front of the list; a negative time leaves m_bIfClock
		// false.
		if (0 == m_listAllRequest.Count) {
			CallVisible(false);
		} else {
			m_sConfig = m_listAllRequest[0];
			m_bIfClock = (m_listAllRequest[0].time >= 0);
			m_listAllRequest.RemoveAt(0);
			UpdateTimer();	
			CallVisible(true);
		}
	}
	
	public override void CallClickOK()
	{
		if (null != m_sConfig && null != m_sConfig.OnOKFunc) {
			m_sConfig.OnOKFunc();
			_fetchNewRequest();
		} else if (null != m_sFunDef) {
			m_sFunDef();
			_fetchNewRequest();
		} else {
			// With no callback at all, OK unhooks the platform window procedure and quits the
			// application.
			CallVisible(false);
			
			//关闭主消息循环
   			Platform.CPlatformAPI.sharedInst().UnHookWndProc();
			
			Application.Quit();
		}
	}
	
	void ClickDetermineHandler(GameObject button)
	{
		CallClickOK();
	}
	
	void ClickCancelHandler(GameObject button)
	{
		CallClickCancel();
	}

}
