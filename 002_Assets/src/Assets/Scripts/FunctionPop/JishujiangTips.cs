/*
 * Writes needMoney as plain text into Label, whichever value ifXinshou has.
 */
using UnityEngine;

public class JishujiangTips : MonoBehaviour 
{
	public UILabel Label;

	public void UpdateMoney(bool ifXinshou, int needMoney)
	{
		if(ifXinshou)
		{
			Label.text = needMoney.ToString();
		}
		else
		{
			Label.text = needMoney.ToString();
		}
	}
}
