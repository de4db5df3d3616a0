using UnityEngine;

public class GetJishujiang : MonoBehaviour 
{
	public UILabel moneyLabel;
	
	public void UpdateMoney(int iRoomMoney)
	{
		moneyLabel.text = iRoomMoney.ToString();
		StartCoroutine(WaitToShow());
	}
	
	public System.Collections.IEnumerator WaitToShow()
	{
		yield return new WaitForSeconds(1.0f);
		moneyLabel.gameObject.SetActive(true);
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
