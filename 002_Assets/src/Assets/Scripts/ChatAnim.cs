/*
 * Plays a short looping sprite animation for a chat word: Init loads frame names from config,
 * swaps frames every invoke_time seconds, and destroys the object after five seconds.
 */
using UnityEngine;

public class ChatAnim : MonoBehaviour 
{
	public UISprite animSprite;
	private int mKeyIndex;
	public float invoke_time = 0.5f;
	private string[] mKeyName = new string[]{
		"xsyd_dj1","xsyd_dj2"
	};

	public void Init(int iWordID)
	{
		mKeyIndex = 0;
		mKeyName = ResourcesPrefs.GetString("Configs/chat_ani","chat_"+iWordID).Split(',');
		animSprite.spriteName = mKeyName [mKeyIndex];
		InvokeRepeating ("UpdateSprite",invoke_time,invoke_time);
		this.Invoke ("HandleTimeout", 5.0f);
	}

	private void UpdateSprite()
	{
		mKeyIndex ++;
		
		// Wraps to the first frame, so two frames alternate 0, 1, 0, 1.
		if (mKeyIndex == mKeyName.Length)
		{
			mKeyIndex = 0;
		}
		
		animSprite.spriteName = mKeyName[mKeyIndex];
	}

	private void HandleTimeout()
	{
		CancelInvoke ();
		Destroy (gameObject);
	}
}
