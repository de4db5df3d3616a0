/*
 * A seat's avatar: on wake it starts the normal animation and relays hover enter and exit to
 * MouseHoverEvent. Init records the seat index and mirrors the head for seats 2 and 3, and Play
 * sets the frame sprite and forwards to PlayerAnim.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	public int iClientIndex=-1;
	public UISprite headSprite;
	public UISprite tempSprite;
	public PlayerAnim playerAnim;

	public delegate void MouseHoverMethod(GameObject vo,bool state);
	public event MouseHoverMethod MouseHoverEvent;

	private void Awake()
	{
		Play(PlayerAnimType.PAT_NORMAL,false);
		UIEventListener.Get(this.gameObject).onHover = HoverHandler;
	}
	private void HoverHandler(GameObject go,bool state)
	{
		if (state) 
			MouseHoverEvent(this.gameObject,true);

		else 
			MouseHoverEvent(this.gameObject,false);
	}

	public void Init(int iClientIndex)
	{
		this.iClientIndex = iClientIndex;
		
		// Rotating 180° about Y and negating local x mirror the head so seats 2 and 3 face the
		// other way; a second Init on these seats flips it back.
		if(iClientIndex==2 || iClientIndex==3)
		{
			headSprite.gameObject.transform.Rotate(0,180,0);
			headSprite.gameObject.transform.localPosition = new Vector3(-headSprite.gameObject.transform.localPosition.x,
			                                                            headSprite.gameObject.transform.localPosition.y,
			                                                            headSprite.gameObject.transform.localPosition.z);
		}
	}

	public void Play(PlayerAnimType eType, bool bLoop)
	{
		if (eType == PlayerAnimType.PAT_ENABLED) 
		{
			tempSprite.spriteName="jjdz_rwk_an";
		} 
		else 
		{
			tempSprite.spriteName="jjdz_rwk_lan";
		}

		playerAnim.Play (eType,bLoop);
	}
}
