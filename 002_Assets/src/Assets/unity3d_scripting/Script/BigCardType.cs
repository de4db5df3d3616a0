/*
 * Puts one texture, chosen by type, on three UITexture layers, then plays a fixed sound and the
 * card-type sound.
 */
using UnityEngine;

public class BigCardType : MonoBehaviour 
{
	public UITexture wenzi;
	public UITexture wenzikuosan;
	public UITexture wenzigaoguang;
	public Texture[] texture;
	
	public void init(int type)
	{
		// Types start at 11: type 11 uses texture[0], so type-11 must fall within texture's
		// bounds.
		wenzi.mainTexture = texture[type-11];                            
		wenzikuosan.mainTexture = texture[type-11];
		wenzigaoguang.mainTexture = texture[type-11];

		SoundFactory.GetInstance().Play(SoundFactory.BIG_CAIJIN);
		SoundFactory.GetInstance().PlayCardType(type);
	}
	
	private void reset()
	{
		gameObject.SetActive(false);
	}
}
