/*
 * Settings drawer for music volumes, a no-music checkbox and a two-step graphics quality saved in
 * PlayerPrefs under "3ddn_Quality". Init loads the current values into the controls and slides the
 * panel in with iTween. Close hides it and parks it at x 264, where the next slide starts from.
 */
using UnityEngine;

public class SettingPanel : MonoBehaviour {
	
	public GameObject checkBoxBtn;
	
	public GameObject objCheckBox;
	public UISprite sprQualityHigh;
	public UISprite sprQualityLow;
	
	public UISlider backSlider;
	public UISlider effectSlider;
	
	public UIButton closeBtn;
	public UIButton highBtn;
	public UIButton lowBtn;
	
	void Awake()
	{
		UIEventListener.Get(checkBoxBtn).onClick = ClickCheckBoxHandler;
		UIEventListener.Get(closeBtn.gameObject).onClick = ClickCloseHandler;
		
		UIEventListener.Get(highBtn.gameObject).onClick = ClickHighHandler;
		UIEventListener.Get(lowBtn.gameObject).onClick = ClickLowHandler;
	}
	
	public void Init()
	{
		backSlider.value = SoundFactory.GetInstance().GetBackVolume();
		effectSlider.value = SoundFactory.GetInstance().GetEffectVolume();
		
		objCheckBox.SetActive(SoundFactory.GetInstance().GetIsNoMusic());
		
		sprQualityHigh.gameObject.SetActive(true);
		sprQualityLow.gameObject.SetActive(false);
		
		// A stored level of 6 shows the low marker; any other stored level, or no key, leaves the
		// high marker shown.
		if(PlayerPrefs.HasKey("3ddn_Quality"))
		{
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("3ddn_Quality"));
			if(PlayerPrefs.GetInt("3ddn_Quality")==6){
			sprQualityHigh.gameObject.SetActive(false);
		    sprQualityLow.gameObject.SetActive(true);}
		}
		
		gameObject.SetActive(true); 
		MoveTo(0);
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
		gameObject.transform.localPosition = new Vector3(264,0,0);
	}
	
	public void ClickHighHandler(GameObject button)
	{
		sprQualityHigh.gameObject.SetActive(true);
		sprQualityLow.gameObject.SetActive(false);
		// High maps to level 0 and low to level 6, matching Init's check for 6.
		QualitySettings.SetQualityLevel(0);
		System.GC.Collect();
		PlayerPrefs.SetInt("3ddn_Quality",0);
	}
	
	public void ClickLowHandler(GameObject button)
	{
		sprQualityHigh.gameObject.SetActive(false);
		sprQualityLow.gameObject.SetActive(true);
		QualitySettings.SetQualityLevel(6);
		System.GC.Collect();
		PlayerPrefs.SetInt("3ddn_Quality",6);
	}
	
	public void UpdateBackVolume()
	{
		// Pushes the slider's current value into the sound settings.
		SoundFactory.GetInstance().SetBackVolume(backSlider.value);
	}
	
	public void UpdateEffectVolume()
	{
		SoundFactory.GetInstance().SetEffectVolume(effectSlider.value);
	}
	
	void ClickCheckBoxHandler(GameObject button)
	{
		// The checkbox's new active state becomes the no-music flag, so a visible check means
		// music off.
		objCheckBox.SetActive(!objCheckBox.activeSelf);
		SoundFactory.GetInstance().SetIsNoMusic(objCheckBox.activeSelf);
	}
	
	void ClickCloseHandler(GameObject button)
	{
		Close();
	}
	
	private void MoveTo(float x)
	{
		 // Tweens local x to the given value over 0.4 seconds with ease-in-out-back.
		 iTween.MoveTo(gameObject, iTween.Hash("x",x,"islocal",true,"time",0.4f,"easetype",iTween.EaseType.easeInOutBack, "oncompletetarget", gameObject));
	}
}
