/*
 * Sets up a banker multiplier button. It reads the multiplier at index times and picks a sprite by
 * that index. It dims the button to 0.4 alpha when the multiplier exceeds the player's
 * iBankMaxTimes.
 */
using UnityEngine;

public class GetBanker : MonoBehaviour
{
	public int ibankTimes;
	public UISprite timeSprite;
	public UISprite background;

	public void init(int times)
	{
		ibankTimes = GameInfo.GetInstance().iBankerTimes[times];
		// Index 0 uses a different sprite-name prefix from the others.
		if(times == 0)
		{
			timeSprite.spriteName = "nn_bs_qx" + times;
		}
		else
		{
			timeSprite.spriteName = "nn_btn_X" + times;
		}
		timeSprite.MakePixelPerfect();

		LRPlayerNode node = GameInfo.GetInstance().m_SelfPlayerNode;
		if(node.iBankMaxTimes < ibankTimes)
		{
			timeSprite.alpha = 0.4f;
			background.alpha = 0.4f;
		}
		else
		{
			timeSprite.alpha = 1;
			background.alpha = 1;
		}
	}
}
