/*
 * Shows the bag: Init activates it and slides it to local x 0, and Close hides it and its tips and
 * puts it back at x 264. Slots in props are filled by position from PropProperty.BAG_SHOW_PROPS,
 * so slot i shows the prop whose ID is at index i. Hovering a slot shows that prop's tips.
 */
using UnityEngine;

/// <summary>
/// 背包面板: 依次显示 PropProperty.BAG_SHOW_PROPS 中的道具
/// </summary>
public class BagPanel : MonoBehaviour {

	public Prop[] props;
	public BagTips bagTips;

	public UIButton closeBtn;

	void Awake()
	{
		UIEventListener.Get(closeBtn.gameObject).onClick = ClickCloseHandler;
		for (int i = 0; i < props.Length; i++)
		{
			props[i].MouseHoverEvent += HoverPropHandler;
		}
	}

	public void Init()
	{
		gameObject.SetActive(true);
		MoveTo(0);
	}

	public void Close()
	{
		HideTips();
		gameObject.SetActive(false);
		gameObject.transform.localPosition = new Vector3(264,0,0);
	}

	/// <summary>
	/// 道具信息到达后填入背包格子
	/// </summary>
	public void AddProp()
	{
		// Stops at the shorter of the two arrays, so extra slots are left as they were.
		for (int i = 0; i < props.Length && i < PropProperty.BAG_SHOW_PROPS.Length; i++)
		{
			int iPropID = PropProperty.BAG_SHOW_PROPS[i];
			props[i].gameObject.SetActive(true);
			props[i].Init(iPropID, PropProperty.GetPropNum(iPropID), i);
		}
	}

	/// <summary>
	/// 更新道具数量
	/// </summary>
	public void UpdatePropNum(int iPropId, int iNum)
	{
		// The stored count changes first; a slot is updated only when the prop has a visible one.
		PropProperty.AddPropNum(iPropId, iNum);
		int iIndex = System.Array.IndexOf(PropProperty.BAG_SHOW_PROPS, iPropId);
		if (iIndex >= 0 && iIndex < props.Length)
		{
			props[iIndex].UpdateNum(iNum);
		}
	}

	void HoverPropHandler(int iPropID, int iNum, int iIndex, GameObject go, bool state)
	{
		// Old tips are hidden first, so leaving a slot (state false) leaves none shown.
		HideTips();
		if (state)
		{
			bagTips.gameObject.SetActive(true);
			bagTips.Init(PropProperty.GetPropInfo(iPropID));
		}
	}

	void HideTips()
	{
		foreach (PropTips tips in bagTips.propTips)
		{
			tips.gameObject.SetActive(false);
		}
		bagTips.gameObject.SetActive(false);
	}

	void ClickCloseHandler(GameObject button)
	{
		Close();
	}

	private void MoveTo(float x)
	{
		iTween.MoveTo(gameObject, iTween.Hash("x",x,"islocal",true,"time",0.4f,"easetype",iTween.EaseType.easeInOutBack, "oncompletetarget", gameObject));
	}
}
