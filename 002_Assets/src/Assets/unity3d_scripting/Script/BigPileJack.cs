/*
 * Shows a pile amount on objJubaopen, plus a hover tip. The tip is loaded from streaming assets on
 * the first hover, parented under objJubaopen and then only toggled. SetBigPileJackMoney activates
 * objJubaopen and writes the amount. ResetBigPileJack hides the tip if it was ever created.
 */
using UnityEngine;

public class BigPileJack : MonoBehaviour 
{
    public GameObject objJubaopen;
	public UILabel MoneyLabels;
	
	private GameObject objTips;

	void Awake()
	{
		AddJubaopensListener();
	}

	void AddJubaopensListener()
	{
        UIEventListener.Get(objJubaopen).onHover = HoverHandler;
	}

	void HoverHandler(GameObject go, bool state)
	{
		// The prefab is loaded and instantiated only once; later hovers reuse the same instance.
		if(objTips == null)
		{
			GameObject obj = StreamingAssets.GetInstance().Load("Models/UI/jubaopentips.asset") as GameObject;
			objTips = (GameObject)Instantiate(obj);
			objTips.transform.parent = objJubaopen.transform;
			objTips.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function", "jubaopen_tips");
			// Changing the parent keeps the world scale, so local scale is reset to one under the
			// new parent.
			objTips.transform.localScale = Vector3.one;
		}
		objTips.SetActive(state);
	}

	void MoveTo(float y, bool active)
	{
		// Tweens objJubaopen's local y over 0.4 seconds with ease-in-out-back.
		iTween.MoveTo(objJubaopen, iTween.Hash("y", y, "islocal", true,"time",0.4f,"easetype",iTween.EaseType.easeInOutBack));
	}

	public void ResetBigPileJack()
	{
		if(objTips != null)
		{
			objTips.SetActive(false);
		}
	}

	public void SetBigPileJackMoney(int iBigPileJackAllNum)
	{
        SetJubaopenActive(true);
        MoneyLabels.text = iBigPileJackAllNum.ToString();
	}

	void SetJubaopenActive(bool value)
	{
        objJubaopen.SetActive(value);
	}
}
