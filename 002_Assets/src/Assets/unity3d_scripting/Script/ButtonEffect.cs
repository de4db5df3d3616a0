/*
 * Hovering objTarget plays anim and shows objEffect; leaving stops anim and hides it.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour 
{
	public GameObject objTarget;
	public GameObject objEffect;
	public Animation anim;

	void Awake()
	{
		UIEventListener.Get(objTarget).onHover = HoverHandler;
	}

	void HoverHandler(GameObject go, bool state)
	{
		if(state)
		{
			anim.Play();
			objEffect.SetActive(true);
		}
		else
		{
			anim.Stop();
			objEffect.SetActive(false);
		}
	}
}
