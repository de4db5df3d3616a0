/*
 * One bag slot: Init stores the prop id, count and slot index, sets the icon and count label, and
 * forwards hover changes with those values to MouseHoverEvent subscribers.
 */
using UnityEngine;

public class Prop : MonoBehaviour 
{
	public UISprite picSprite;
	public UILabel numLabel;
	public GameObject objProp;
	public delegate void MouseHoverMethod(int iPropID,int iNum,int iIndex,GameObject go,bool state);
	public event MouseHoverMethod MouseHoverEvent;
	private int iPropID;
	private int iNum;
	private int iIndex;

	public void Init(int iPropID,int iNum,int iIndex)
	{
		this.iPropID = iPropID;
		this.iNum = iNum;
		this.iIndex = iIndex;
		UIEventListener.Get (objProp).onHover = HoverHandler;

		picSprite.spriteName = PropProperty.GetPropSpriteName (iPropID);
		picSprite.MakePixelPerfect ();

		numLabel.text =iNum.ToString();
	}

	/// <summary>
	/// Keeps the stored count in step with the label so later hover events report the new number.
	/// </summary>
	public void UpdateNum(int iNum)
	{
		this.iNum = iNum;
		numLabel.text = iNum.ToString();
	}

	private void HoverHandler(GameObject go,bool state)
	{
		MouseHoverEvent (iPropID,iNum,iIndex,go,state);
	}
}
