/*
 * Init(1) activates big and hides small; any other index does the reverse, so exactly one shows.
 */
using UnityEngine;

public class AllInEff : MonoBehaviour 
{
	public GameObject small;
	public GameObject big;

	public void Init(int index)
	{
		if(index == 1)
		{
			small.gameObject.SetActive(false);
			big.gameObject.SetActive(true);
		}
		else
		{
			small.gameObject.SetActive(true);
			big.gameObject.SetActive(false);
		}
	}
}
