/*
 * Shows the text object only while the pointer hovers over the sprite.
 */
using UnityEngine;

public class HaveCow : MonoBehaviour {

	public GameObject sprite;
	public GameObject text;

	private void Awake()
	{
		UIEventListener.Get (sprite).onHover = ClickHandler;
	}

	private void ClickHandler(GameObject go, bool value)
	{
		text.SetActive (value);
	}
}
