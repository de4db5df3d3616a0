/*
 * Fills a player's name card from the node at the given seat with nickname, money text, level icon
 * and, for low levels, an experience number, then slides the card 90 units left over 0.2 s.
 */
using UnityEngine;

public class NickName : MonoBehaviour 
{
	public UILabel nickNameLabel;
	public UILabel roomMoneyLabel;
	public UILabel lvLabel;
	public UISprite lvSprite;
	public UISprite tempSprite;

	public void Init(int iClientIndex)
	{
		LRPlayerNode kInfo = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		int iLevel = UserGrade.GetUserLevel(kInfo.iExpTime);
		nickNameLabel.text = kInfo.szNickName2;
		roomMoneyLabel.text = NetComm.GameLogic.PlayerNodeBase.GetUserMoneyLevel(kInfo.iMoney, kInfo.cVipType);
		lvSprite.spriteName = "Lv_"+iLevel;
		// Levels below 5 also show the experience value; from level 5 up the label is hidden.
		if(iLevel<5)
		{
			lvLabel.gameObject.SetActive(true);
			lvLabel.text = UserGrade.GetUserExp(kInfo.iExpTime).ToString();
		}
		else
		{
			lvLabel.gameObject.SetActive(false);
		}
		MoveTo(gameObject.transform.localPosition.x-90);
	}

	private void MoveTo(float x)
	{
		iTween.MoveTo (gameObject,iTween.Hash("x", x,"islocal",true,
		                                       "time",0.2f,
		                                       "easetype",iTween.EaseType.linear,
		                                       "oncompletetarget",gameObject));
	}
}
