/*
 * Shows propTips[1] when the item's count text is empty, otherwise propTips[0], and fills the
 * chosen panel.
 */
using UnityEngine;

public class BagTips : MonoBehaviour 
{
	public PropTips[] propTips;

	public void Init(PropInfo propInfo)
	{
		if(propInfo.propNum==string.Empty)
		{
			propTips[1].gameObject.SetActive(true);
			propTips[1].Init(propInfo);
		}
		else
		{
			propTips[0].gameObject.SetActive(true);
			propTips[0].Init(propInfo);
		}
	}
}
