using UnityEngine;

public class JubaopenEffect : MonoBehaviour 
{
	public UILabel integralLabel;
	
	public void SetIntegral(int iJackPotNum)
	{
		integralLabel.text = iJackPotNum.ToString();
		Invoke("CatchScreen",1.5f);
		Invoke("OnDestroy", 5.0f);
	}
	
	void OnDestroy() 
	{
		CancelInvoke();
		gameObject.transform.parent = null;
		GameObject.DestroyObject(gameObject);
	}
	
	void CatchScreen()
	{
		SoundFactory.GetInstance().Play(SoundFactory.ITEMCAMERA);
		#if UNITY_WEBPLAYER
		#else
		Application.CaptureScreenshot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)  + "//恭喜" + GameInfo.GetInstance().m_SelfPlayerNode.szNickName + "获得聚宝盆_" + TimeUtil.DateTimeStr() + ".jpg");
		#endif
	}
}
