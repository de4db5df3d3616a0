/*
 * Shows a short-lived tip for one player action. Init maps the POKER_ROOM_OPT_TYPE code to a text,
 * with the amount where one applies, and sizes the background to it. The tip is destroyed 4
 * seconds later.
 */
using UnityEngine;
using Game;

public class BetTips : MonoBehaviour 
{
	public UISprite temp;
	public UILabel betInfoLabel;

	public void Init(int iClientIndex, sbyte type, int betMoney)
	{
		
        if(type == (sbyte)POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_CHIPIN)
        {
			SetBetInfo("下注:" + betMoney);
		}
		else if(type == (sbyte)POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_BIPIN)
		{
			SetBetInfo("加注:" + betMoney);
	
		}
		else if(type == (sbyte)POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLLOWBET)
		{
			// A follow bet of 0 shows the bare text without an amount.
			if(betMoney == 0)
			{
				SetBetInfo("跟注");
			}
			else
			{
				SetBetInfo("跟注:" + betMoney);
			}

		}
		else if(type == (sbyte)POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_GIVEUP)
		{
			SetBetInfo("过牌");

		}
		else if(type == (sbyte)POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_FOLD)
		{
			SetBetInfo("放弃");

		}
		else if(type == (sbyte)POKER_ROOM_OPT_TYPE.POKER_ROOM_OPT_ALLIN)
		{
			SetBetInfo("全押:" + betMoney);
		}
		// An unmatched type code leaves the label unchanged but still schedules removal.
		Invoke("HandleTimeout", 4.0f);
	}
	void SetBetInfo(string msg)
	{
		betInfoLabel.text = msg;
		betInfoLabel.MakePixelPerfect();
		// The background is 50 wider than the label, so a 120 label gives 170.
		temp.width = betInfoLabel.width+50;
	}
	void HandleTimeout()
	{
		this.CancelInvoke();
		GameObject.DestroyObject(gameObject);
	}
}
