/*
 * Configures a player multiplier button from GameInfo.iPlayerTimes[index]. Index 3 is tinted gold
 * and the others white. All three widgets dim to 0.4 alpha when the value exceeds the player's
 * iPlayerMaxTimes.
 */
using UnityEngine;

public class PlayerTimesBtn : MonoBehaviour
{
	public int iPlayerTimes;
	public UISprite timeSprite;
	public UISprite background;
	public UILabel 	timeLab;

	public void Init(int index)
	{
		iPlayerTimes = GameInfo.GetInstance().iPlayerTimes[index];
		timeLab.text = iPlayerTimes.ToString();
		if(index == 3)
		{
			// The colour is set before alpha, so the later 0.4 dimming is not overwritten by the
			// colour's full alpha.
			timeSprite.color = new Color(254/255f, 214/255f, 63/255f,255/255f);
			timeLab.color = new Color(254/255f, 214/255f, 63/255f,255/255f);
		}
		else
		{
			timeSprite.color = new Color(255/255f, 255/255f, 255/255f,1);
			timeLab.color = new Color(255/255f, 255/255f, 255/255f,1);
		}
		timeSprite.MakePixelPerfect();

		if(GameInfo.GetInstance().m_SelfPlayerNode.iPlayerMaxTimes < GameInfo.GetInstance().iPlayerTimes[index])
		{
			timeSprite.alpha = 0.4f;
			timeLab.alpha = 0.4f;
			background.alpha = 0.4f;
		}
		else
		{
			timeSprite.alpha = 1;
			timeLab.alpha = 1;
			background.alpha = 1;
		}
	}
}
