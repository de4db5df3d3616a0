/*
 * Init activates the small, middle or big effect for index 0, 1 or anything else; it never
 * deactivates any of them.
 */
using UnityEngine;

public class SelectChipEffect : MonoBehaviour 
{
	public GameObject objSmallEffect;
	public GameObject objMiddleEffect;
	public GameObject objBigEffect;

	public void Init(int index)
	{
		if(index == 0)
		{
			objSmallEffect.SetActive(true);
		}
		else if(index == 1)
		{
			objMiddleEffect.SetActive(true);
		}
		else
		{
			objBigEffect.SetActive(true);
		}
	}
}
