/*
 * Drives a progress bar toward a money target: init and OnJiShuJiang fill objScore with
 * selfMoney/needMoney, each update animating on from the previous target, with extra effects when
 * the round result is positive. Hovering the indicator builds a tips popup from one of two
 * prefabs, chosen by the table's cGetJiShu flag, and ending the hover destroys it. A player with
 * no recorded wins or losses sees the tips automatically for two seconds on init. Reaching the
 * target reveals objFinish half a second later.
 */
using UnityEngine;
using System.Collections;

public class JiShuJiang : MonoBehaviour 
{
	public GameObject objJiShuJiang;
	private GameObject objTips;
    public GameObject objMove;
    public GameObject objCircle1;
    public GameObject objCircle2;
    public GameObject objScore;
	public GameObject objFinish;

    private void Awake()
    {
        UIEventListener.Get(objJiShuJiang).onHover = HoverHandler;
    }

	/// <summary>
	/// Creates the popup lazily on hover and reuses it while it exists; leaving destroys it, so the
	/// next hover rebuilds it with current money values.
	/// </summary>
	private void HoverHandler(GameObject go,bool state)
	{
		if (state) 
		{
			if(objTips==null)
			{
				if(GameInfo.GetInstance().m_TableItem.cGetJiShu==1)
				{
					GameObject objTipsNew = StreamingAssets.GetInstance().Load("Models/UI/xinshou_jishujiangtips.asset") as GameObject;
					objTips = (GameObject)Instantiate(objTipsNew);
					objTips.transform.parent = objJiShuJiang.transform;
					objTips.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","jishujiang_tips");
					objTips.transform.localScale = Vector3.one;
					objTips.GetComponent<JishujiangTips>().UpdateMoney(true, GameInfo.GetInstance().m_TableItem.iMaxWinChips);
				}
				else
				{
					GameObject objTipsPre = StreamingAssets.GetInstance().Load("Models/UI/jishujiangtips.asset") as GameObject;
					objTips = (GameObject)Instantiate(objTipsPre);
					objTips.transform.parent = objJiShuJiang.transform;
					objTips.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","jishujiang_tips");
					objTips.transform.localScale = Vector3.one;
					objTips.GetComponent<JishujiangTips>().UpdateMoney(false, GameInfo.GetInstance().m_TableItem.iMaxWinChips);
				}
			}
			objTips.SetActive(state);

		}
		else
		{
			if(objTips!=null)
			{
				// Detached before Destroy so it leaves the hierarchy at once, because Destroy only
				// takes effect at the end of the frame.
				objTips.transform.parent = null;
				Destroy(objTips);
				objTips = null;
			}
		}
	}

    private void MoveTo(float y, bool active)
    {
        iTween.MoveTo(objJiShuJiang, iTween.Hash("y", y, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack));
    }

	   /// <summary>
    /// 重置救济金
    /// </summary>
    public void ResetJiShuJiang()
    {
        objMove.SetActive(false);
        objCircle1.SetActive(false);
        objCircle2.SetActive(false);
		objFinish.SetActive(false);
		if(objTips!=null)
			objTips.SetActive(false);
    }

     /// <summary>
    /// 初始化进度条
    /// </summary>
    public void init(int selfMoney, int needMoney)
    {
		// Fills from 0 to the current ratio, e.g. selfMoney 300 and needMoney 1200 give 0.25; the
		// float cast stops this truncating to 0.
		objScore.GetComponent<UISpriteFillAmountNew>().UpdateFillAmount(0, (float)selfMoney / needMoney);
		// Only a player whose win and loss counts sum to zero gets the automatic tips.
		if (GameInfo.GetInstance().m_SelfPlayerNode.iWinNum + GameInfo.GetInstance().m_SelfPlayerNode.iLostNum < 1) 
		{
			HoverHandler (objJiShuJiang, true);
			StartCoroutine(RemoveTips());
		}
    }

	private IEnumerator RemoveTips()
	{
		yield return new WaitForSeconds(2.0f);
		if(objTips!=null)
		{
			objTips.transform.parent = null;
			Destroy(objTips);
			objTips = null;
		}
	}

     /// <summary>
    /// 座位行动后，触发刷新进度条
    /// </summary>
    public void OnJiShuJiang(int resultMoney ,int selfMoney, int needMoney)
    {
        SetJiShuJiangActive(true);
        objScore.SetActive(true);
        if (resultMoney > 0)
        {
            objMove.SetActive(true);
            objCircle1.SetActive(true);
            objCircle2.SetActive(true);
        }
        else
        {
            objMove.SetActive(false);
            objCircle1.SetActive(false);
            objCircle2.SetActive(false);
        }


        // Starts from the bar's previous target so successive updates continue from where the last
        // one ended.
        float from = objScore.GetComponent<UISpriteFillAmountNew>().to;
        float to = (float)selfMoney / needMoney;
        objScore.GetComponent<UISpriteFillAmountNew>().UpdateFillAmount(from, to);

		// ResetJiShuJiang hides objFinish again for the next round.
		if (selfMoney >= needMoney)
		{
			StartCoroutine(OnFinish());
		}
    }

	public IEnumerator OnFinish()
	{
		yield return new WaitForSeconds(0.5f);
		this.objFinish.SetActive(true);
	}

  
    /// <summary>
    /// 设置救济金是否激活
    /// </summary>
    private void SetJiShuJiangActive(bool value)
    {
        this.objJiShuJiang.SetActive(value);
    }
}
