/*
 * Upset flips the active state of both objJTA and objJTB.
 */
using UnityEngine;

public class ButtonC : MonoBehaviour 
{
	public GameObject objJTA;
	public GameObject objJTB;

	public void Upset()
	{
		objJTA.SetActive(!objJTA.activeSelf);
		objJTB.SetActive(!objJTB.activeSelf);
	}
}
