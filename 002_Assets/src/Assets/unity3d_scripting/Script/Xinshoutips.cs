/*
 * Init with type 0 shows dealerSpr and hides playerSpr; any other type does the reverse.
 */
using UnityEngine;

public class Xinshoutips : MonoBehaviour 
{
	public UISprite dealerSpr;
	public UISprite playerSpr;

	public void Init(int iType)
	{
		if(iType == 0)
		{
			dealerSpr.gameObject.SetActive(true);
			playerSpr.gameObject.SetActive(false);
		}
		else
		{
			dealerSpr.gameObject.SetActive(false);
			playerSpr.gameObject.SetActive(true);
		}
	}
}
