/*
 * Shows a betting prompt with a round-specific sprite and an amount. In round 0 the amount is the
 * player's iMinPoint to iMaxPoint range. In later rounds it is iCurCanPoint, and the whole prompt
 * is hidden when the player's iBuffB1 is below that value. The chosen sprite and the label are
 * then centred as a pair inside bgSprite.
 */
using UnityEngine;

public class BetNoties : MonoBehaviour 
{
	public UILabel numLabel;
	public UISprite bgSprite;
	public UISprite[] betSprites;

	public void Init()
	{
		if(GameInfo.GetInstance().m_TableItem.iBoutNum == 0)
		{
			numLabel.gameObject.SetActive(true);
			// iBoutNum indexes betSprites directly, so it must be below betSprites.Length.
			betSprites[GameInfo.GetInstance().m_TableItem.iBoutNum].gameObject.SetActive(true);
			
			numLabel.text = GetMinMaxMoneyStr(GameInfo.GetInstance().m_SelfPlayerNode.iMinPoint, GameInfo.GetInstance().m_SelfPlayerNode.iMaxPoint);
			ResetPos(betSprites[GameInfo.GetInstance().m_TableItem.iBoutNum], numLabel);
		}
		else
		{
			if(GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 < GameInfo.GetInstance().m_TableItem.iCurCanPoint)
			{
				gameObject.SetActive(false);
			}
			else
			{
				numLabel.gameObject.SetActive(true);
				betSprites[GameInfo.GetInstance().m_TableItem.iBoutNum].gameObject.SetActive(true);
				numLabel.text = GameInfo.GetInstance().m_TableItem.iCurCanPoint.ToString();
				ResetPos(betSprites[GameInfo.GetInstance().m_TableItem.iBoutNum], numLabel);
			}
		}
	}

	private string GetMinMaxMoneyStr(int iMinPoint, int iMaxPoint)
	{
		string moneyStr = string.Empty;
		// Equal bounds collapse to one number, so 100 and 100 give 100, while 100 and 500 give
		// 100-500.
		if(iMinPoint == iMaxPoint)
		{
			moneyStr = iMinPoint.ToString();
		}
		else
		{
			moneyStr = iMinPoint + "-" + iMaxPoint;
		}
		return moneyStr;
	}

	void ResetPos(UISprite uiS, UILabel uiL)
	{
		uiS.MakePixelPerfect();
		uiL.MakePixelPerfect();
		// offset is the free margin on each side, using integer division. With bg 200, sprite 60
		// and label 40, the margin is 100 split to 50 per side. The sprite then sits at x -50 and
		// the label at x 50, 2 below centre.
		float offset = (bgSprite.width - (uiS.width + uiL.width))/2;
		uiS.gameObject.transform.localPosition = new Vector3(-(bgSprite.width/2) + offset, 0, 0);
		uiL.gameObject.transform.localPosition = new Vector3(bgSprite.width/2 - offset, -2, 0);
	}
}
