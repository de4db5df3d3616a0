/*
 * Holds one card's seat and hand indices and its coded value. It draws that value by moving the
 * first skinned renderer's main texture to one cell of an atlas, taken from the Configs/card
 * table. Other methods tint, reshade or switch shadow casting on every renderer, and they track a
 * separate shadow object that the card can destroy.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
    public int iClientIndex = -1;  //客户端玩家索引,我为0 
    public int iCardIndex = -1;    //当前客户端玩家手上牌的索引 对应 GameInfo.GetInstance().m_SelfPlayerNode.iSelfCards[]
    public int iCardValue;       //牌面值
	public SkinnedMeshRenderer[]	skinnedMeshRenderers;		// 皮肤网格渲染, 注: 第一个为主皮肤渲染
	public int iSCardNum;  //SCardNum
	public int iOrder;
	public int iSeeCard = -1;
    public bool isResetShader = false;    // 是否重置阴影透明Shader

    private GameObject objCardShadow;//阴影对象

	public void Init(int iClientIndex, int iCardIndex, int iOrder)
	{
        this.iClientIndex = iClientIndex;
        this.iCardIndex = iCardIndex;
        this.iOrder = iOrder;
	}

    
    /// <summary>
    /// 设置明牌纹理
    /// </summary>
    void SetPlayerMainTextureOffset()
    {
        //参数校
        if (this.iClientIndex == -1) return;
        // An index left at -1 means no hand slot has been set, so nothing is looked up.
        if (this.iCardIndex == -1) return;
        SetMainTextureOffset(GameInfo.GetInstance().m_SelfPlayerNode.iSelfCards[this.iCardIndex]);
    }

    /// <summary>
    /// 移除阴影
    /// </summary>
    public void RemoveCardShadow()
    {
        if (objCardShadow != null)
        {
            // Detaching first takes the shadow out of the hierarchy at once, since the destroy
            // itself happens only at the end of the frame.
            objCardShadow.transform.parent = null;
            Object.DestroyObject(objCardShadow);
            objCardShadow = null;
        }
    }
    
    /// <summary>
    /// 设置阴影
    /// </summary>
    /// <param name="objCardShadow"></param>
    public void SetCardShadow(GameObject objCardShadow)
    {
        this.objCardShadow = objCardShadow;
    }
    
    /// <summary>
    /// 设置牌阴影渲染
    /// </summary>
    /// <param name="stage"></param>
    public void SetCastShadows(bool stage)
    {
        for (int i = 0; i < skinnedMeshRenderers.Length; ++i)
        {
            skinnedMeshRenderers[i].castShadows = stage;
        }
    }

	// 设置牌主颜色
	public void SetCardMainColor(Color color)
	{
        for (int i = 0; i < skinnedMeshRenderers.Length; ++i)
        {
            skinnedMeshRenderers[i].material.SetColor("_Color", color);
        }
	}
    
    //重置牌着色器
    public void ResetCardShader(Shader alpheShader)
    {
        for (int i = 0; i < skinnedMeshRenderers.Length; ++i)
        {
            skinnedMeshRenderers[i].material.shader = alpheShader;
        }
    }

    // 设置背景纹理偏移
    public void SetMainTextureOffset(int s_CardNum)
    {
        //设置牌值
        iSCardNum = s_CardNum;
        
        //设置牌点
        int cardNum = CardConvert.MakeCharToCardNum(s_CardNum);
        cardNum = CardConvert.CheckCardValue(cardNum); //检测牌点
        this.iCardValue = cardNum;

        //设置牌花色
        int cardType = s_CardNum >> 5;

        // The suit is the coded value shifted right by five, e.g. 70 >> 5 = 2. Only the first
        // renderer gets the offset.
        skinnedMeshRenderers[0].material.mainTextureOffset = GetTextureOffset(cardNum, cardType);
	}

    private Vector2 GetTextureOffset(int cardNum, int cardType)
    {
        // The config key joins point and suit with an asterisk: point 5, suit 2 looks up "5*2" and
        // gets an x,y cell back.
        Vector2 cell = ResourcesPrefs.GetVector2("Configs/card", cardNum + "*" + cardType);
        return GetOffByIndex((int)cell.x, (int)cell.y);
    }

    /// <summary>
    /// Each column moves the offset right by about a ninth, and each row down by about a sixth;
    /// e.g. cell (2,1) gives (0.22222, -0.16666).
    /// </summary>
    private Vector2 GetOffByIndex(int m, int n) { return new Vector2(m * 0.11111f, n * -0.16666f); }
}
