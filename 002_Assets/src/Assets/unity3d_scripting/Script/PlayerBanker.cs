/*
 * Init writes the times value to timeLab and resizes timeSprite.
 */
using UnityEngine;

public class PlayerBanker : MonoBehaviour 
{
	public UISprite timeSprite;
	public UILabel timeLab;

	public void Init(int times)
	{
		timeLab.text = times.ToString();
		timeSprite.MakePixelPerfect();
	}
}
