/*
 * Disables every UIButton on this GameObject and re-enables them after lock_time seconds, which
 * defaults to 5.
 */
using UnityEngine;

public class ButtonLock : MonoBehaviour 
{
	private UIButton[] buttons;
	private float lock_time = 5;

	void Awake()
	{
		if(buttons == null)
		{
			buttons = gameObject.GetComponents<UIButton>();
		}
	}
	
	public void Lock()
	{
		for(int i=0;i<buttons.Length;i++)
		{
			buttons[i].isEnabled = false;
		}
		Invoke("UnLock", lock_time);
	}
	public void Lock(float lock_time)
	{
		// The new duration is kept for later parameterless Lock calls as well.
		this.lock_time = lock_time;
		Lock();
	}
	public void UnLock()
	{
		for(int i=0;i<buttons.Length;i++)
		{
			buttons[i].isEnabled = true;
		}
	}
}
