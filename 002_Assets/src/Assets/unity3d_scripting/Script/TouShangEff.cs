/*
 * OnBetMoney hides the lizi object; nothing here shows it again.
 */
using UnityEngine;

public class TouShangEff : MonoBehaviour 
{
	public GameObject lizi;

	public void OnBetMoney()
	{
		lizi.gameObject.SetActive(false);
	}
}
