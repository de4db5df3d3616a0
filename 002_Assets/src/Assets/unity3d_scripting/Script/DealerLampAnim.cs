/*
 * Swaps the lamp sprite between two names and toggles the glow. Init with times 0 picks the other
 * sprite, while SetGlow resets to the first. Play runs the Animation fetched in Awake.
 */
using UnityEngine;

public class DealerLampAnim : MonoBehaviour 
{
	public GameObject glow;
	public UISprite sprite;
	private Animation anim;

	void Awake()
	{
		anim = sprite.gameObject.GetComponent<Animation>();
	}

	public void Init(int times)
	{
		if(times == 0)
		{
			sprite.spriteName = "dealar_LT02";
		}
		else
		{
			sprite.spriteName = "dealar_LT01";
		}
		glow.gameObject.SetActive(false);
		sprite.MakePixelPerfect();
	}

	public void SetGlow(bool state)
	{
		sprite.spriteName = "dealar_LT01";
		sprite.MakePixelPerfect();
		glow.gameObject.SetActive(state);
	}

	public void Play()
	{
		anim.Play();
	}
}
