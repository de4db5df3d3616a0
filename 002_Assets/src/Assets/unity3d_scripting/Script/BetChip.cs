/*
 * Writes a bet amount into moneyLabels[0] and sizes tempSprites[0] to fit it. Init hides both
 * style objects and resets moneyLabels[1]. The update methods show objStyles[0], and every method
 * hides objStyles[1].
 */
using UnityEngine;

public class BetChip : MonoBehaviour 
{
	public GameObject[] objStyles;
	public UILabel[] moneyLabels;
	public UISprite[] tempSprites;

	public void Init()
	{
		objStyles[0].SetActive(false);
		objStyles[1].SetActive(false);
		moneyLabels[1].text = "0";
	}

	public void updateWinMoney(int winMoney)
	{
		objStyles[0].SetActive(true);
		objStyles[1].SetActive(false);
		
		moneyLabels[0].text = winMoney.ToString();
		moneyLabels[0].MakePixelPerfect();
		// Below 100000 the sprite has a fixed width of 65; from 100000 up it spans the label plus
		// 22, so a 70-wide label gives 92.
		if(winMoney < 100000)
		{
			tempSprites[0].width = 65;
		}
		else
		{
			tempSprites[0].width = moneyLabels[0].width + 22;
		}
	}
	
	//更新下注筹码
	public void UpdateBetChip(int selectMoney)
	{
		LRPlayerNode node = GameInfo.GetInstance().m_SelfPlayerNode;
	
		// Adds the player's committed bet to the pending selection. Nothing shows unless some bet
		// is already committed, so 0 committed hides the chip even when 500 is selected.
		selectMoney += node.iBetMoney;
		if(selectMoney == 0 || node.iBetMoney == 0)
		{
			objStyles[0].SetActive(false);
			objStyles[1].SetActive(false);
		}
		else
		{
			objStyles[1].SetActive(false);
			objStyles[0].SetActive(true);
			
			moneyLabels[0].text = selectMoney.ToString();
			moneyLabels[0].MakePixelPerfect();
			if(selectMoney < 100000)
			{
				tempSprites[0].width = 65;
			}
			else
			{
				tempSprites[0].width = moneyLabels[0].width + 22;
			}
		}
	}
}
