/*
 * Shows a card type from 0 to 10 and plays its sound. Each range fills its own wenzi slot and
 * shows its own decoration objects. texture is indexed by the raw type, so it needs at least 11
 * entries.
 */
using UnityEngine;

public class CardType : MonoBehaviour 
{
	public UITexture[] wenzi;
	public Texture[] texture;
	public GameObject xingxing;
	public GameObject wuNiu;
	public GameObject niuWu;
	public GameObject niuBa;
	
	public void init(int type)
	{
		// Out-of-range types return with no visuals and no sound.
		if(type < 0 || type > 10)
		{
			return;
		}
		// Types 0–4 use wenzi[0] and wuNiu. Types 5–7 use wenzi[1], niuWu and xingxing. Types 8–10
		// use wenzi[2], niuBa and xingxing.
		if(type>= 0 && type <= 4)
		{
			wenzi[0].mainTexture = texture[type];
			xingxing.gameObject.SetActive(false);
			wuNiu.gameObject.SetActive(true);
			niuWu.gameObject.SetActive(false);
			niuBa.gameObject.SetActive(false);
		}
		else if(type >= 5 && type <= 7)
		{
			wenzi[1].mainTexture = texture[type];
			xingxing.gameObject.SetActive(true);
			wuNiu.gameObject.SetActive(false);
			niuWu.gameObject.SetActive(true);
			niuBa.gameObject.SetActive(false);
		}
		else
		{
			wenzi[2].mainTexture = texture[type];
			xingxing.gameObject.SetActive(true);
			wuNiu.gameObject.SetActive(false);
			niuWu.gameObject.SetActive(false);
			niuBa.gameObject.SetActive(true);
		}

		SoundFactory.GetInstance().PlayCardType(type);
	}
	
	private void reset()
	{
		gameObject.SetActive(false);
	}
}
