/*
 * Drives the in-table control layer of a betting card game. It binds NGUI press events to the bet,
 * raise, call, pass, all-in and give-up buttons, lays those buttons out for the current betting
 * state, and clamps or checks amounts against the self player's stack, the table base point and
 * the first-round limit before handing them to GameController. It also spawns and tears down
 * short-lived prefabs parented under this panel, such as countdowns, chat bubbles, card-type
 * banners, banker lamps and frames, and result numbers, keeping one reference per seat so later
 * calls can replace or remove them. GameInfo holds the numbers and this panel only reads them;
 * each send handler calls ResetBet and RemoveBetCountdown before making its request. Banker
 * selection runs GetBankerBtn, then AddPlayerGetBanker per seat, then the AddBankerResult
 * coroutine, which releases GameController's message lock once its animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FunctionPanel : MonoBehaviour 
{
	/// <summary>
	/// Per-seat bet tip objects, indexed by client seat. AddBetTips fills a slot only when it is
	/// empty, so a second tip for the same seat is ignored while the first still exists.
	/// </summary>
	private GameObject[]  objBetTips = new GameObject[GameConstant.PLAYER_NUM];
	/// <summary>
	/// One shared slot per seat for both hurry and chat bubbles. AddHurry, AddRandomHurry and
	/// AddChat each destroy whatever the slot holds before filling it, so a seat shows at most one
	/// bubble. AutoDestroy removes a bubble after five seconds; Unity's overloaded null check then
	/// reports the stale reference as null, which lets RemoveHurryChat skip it.
	/// </summary>
	private GameObject[]  objHurryChats = new GameObject[GameConstant.PLAYER_NUM];
	/// <summary>
	/// Small card-type labels per seat, kept so that removeSmallCardType can destroy all of them in
	/// one pass.
	/// </summary>
	private GameObject[]  objSmallCardTypes = new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[]  objPlayerBetMoneyEff = new GameObject[GameConstant.PLAYER_NUM];         //玩家下注的金币特效
	/// <summary>
	/// Fixed at four banker-bid buttons. This matches the loop bound in GetBankerBtn and
	/// ResetGetBankerBtn and the iBankerTimes lookup, not the seat count.
	/// </summary>
	private GameObject[]  objGetBankers =  new GameObject[4];
	/// <summary>
	/// Four times buttons offered to non-banker players. They are built lazily in AddBankerResult
	/// and hidden by ResetPlayerTimesBtn.
	/// </summary>
	private GameObject[]  objPlayerTimesBtn = new GameObject[4];//玩家叫倍按钮
	/// <summary>
	/// Per-seat banker lamps created in AddPlayerGetBanker. AddBankerResult reads the winner's lamp
	/// position, so that seat's lamp must exist before the coroutine reaches its confirm step.
	/// </summary>
	private GameObject[]  objDealerLamp = new GameObject[GameConstant.PLAYER_NUM];
	/// <summary>
	/// Per-seat banker frames, created in the same calls as the lamps. AddBankerResult hides the
	/// frame of every seat whose lamp exists, so the two arrays are expected to be filled together.
	/// </summary>
	private GameObject[]  objPlayerBanker = new GameObject[GameConstant.PLAYER_NUM];              //头像框
	private GameObject[]  objPlayerTimes = new GameObject[GameConstant.PLAYER_NUM];
	public  UIButton addBtn;
	public  UIButton reduceBtn;
	public  UISlider moneySlider;
	public  UIImageButton betBtn;
	public  UIImageButton raiseBtn;
	public  UIImageButton passBtn;
	public  UIImageButton callBtn;
	public  UIImageButton giveUpBtn;
	public  UIButton jiheBtn;
	public  UIButton cameraBtn;
	public  UIButton helpBtn;
	public  UIButton bagBtn;
	public  UIButton hurryBtn;
	
	public  UIButton chatBtn;
	public  UIButton settingBtn;
	public  UIButton prePassBtn;
	public  UIButton preGiveUpBtn;
	public  UIImageButton allinBtn;
	public GameObject objPrefabCountdown;
	public GameObject objPrefabBetCountdown;
	public GameObject objPrefabResult;
	public GameObject objPrefabBetTips;
	public GameObject objPrefabSelectChip;
	public GameObject objPrefabBetChip;
	public GameObject objPrefabHurry;
	public GameObject objPrefabChat;
	public GameObject objPrefabBull;
	public GameObject objPrefabSmallCardType;    
    /// <summary>
    /// The private prefabs in this block are loaded from StreamingAssets on first use and cached in
    /// these fields, so each asset path is read at most once per panel instance.
    /// </summary>
    private GameObject objPrefabCardType;
    private GameObject objPrefabBigCardType;
    private GameObject objPrefabGetBanker;
    private GameObject objPrefabPlayerTimesBtn;    		       
    
    private GameObject objPrefabBankerResult;
    private GameObject objPrefablizi;
    private GameObject objPrefabDealerLamp;    
    private GameObject objPrefabPlayerBanker;				
    private GameObject objPrefabPlayerTimes;					
    private GameObject objPrefabDealerCountDown;
    public GameObject bankerBtn;			             
	public GameObject pleaseBet;		
	public GameObject bar;
	public GameObject mainBtn;
	public GameObject objSureTips;
	public GameObject objUserInfo;
	public GameObject objBigPileJack;   //大池奖
	public GameObject objJiShuJiang;    //集数奖
	public GameObject objJihe;
	public GameObject objTotalBetMoney; //总下注筹码 
	public GameObject objPlayerMoney;   //玩家的携带筹码 上面的下注筹码和左侧的用户携带筹码显示
	public GameObject objPassGou;
	public GameObject objGiveUpGou;
	public GameObject guidFirstLimit;
	public GameObject sprFirstAllinLimit;
	public GameObject objJiepinTips;
	private GameObject objCountdown;
    private GameObject objBetCountdown;
    private GameObject objSelectChip;         
    private GameObject objBetChip;            
    private GameObject objWaiting;
    private GameObject objGuid;
    private GameObject objBull;
    private GameObject objHaveCow;			          
    private GameObject objHelp;	
    private GameObject objBankerResult;	
    private GameObject objlizi;
    private GameObject objDealerCountDown;
    private GameObject objCantDealer;
    private GameObject objXinshouTips;
    public UISprite btnBackground;
    public UISprite backgroundDealer;
    public UILabel labFirstLimit;
    public UILabel labFirstAllinLimit;
    /// <summary>
    /// Every handler is attached to onPress, which NGUI raises on both press and release. Each
    /// handler therefore returns early when isPressed is false, so an action fires once per click.
    /// The camera button also gets a hover handler that shows and hides its tip.
    /// </summary>
    private void Awake()
    {
    	UIEventListener.Get(betBtn.gameObject).onPress = ClickBetHandler;
    	UIEventListener.Get(raiseBtn.gameObject).onPress = ClickRaiseHandler;
    	UIEventListener.Get(addBtn.gameObject).onPress = ClickAddHandler;
    	UIEventListener.Get(reduceBtn.gameObject).onPress = ClickReduceHandler;
    	UIEventListener.Get(passBtn.gameObject).onPress = ClickPassHandler;
    	UIEventListener.Get(callBtn.gameObject).onPress = ClickCallHandler;
    	UIEventListener.Get(allinBtn.gameObject).onPress = ClickAllInHandler;
    	UIEventListener.Get(giveUpBtn.gameObject).onPress = ClickGiveUpHandler;
    	UIEventListener.Get(jiheBtn.gameObject).onPress = ClickJiheHandler;
    	UIEventListener.Get(cameraBtn.gameObject).onPress = ClickCameraHandler;
    	UIEventListener.Get(cameraBtn.gameObject).onHover = HoverCameraHandler;
    	UIEventListener.Get(bagBtn.gameObject).onPress = ClickBagHandler;
    	UIEventListener.Get(helpBtn.gameObject).onPress = ClickHelpHandler;
    	UIEventListener.Get(hurryBtn.gameObject).onPress = ClickHurryHandler;
    	UIEventListener.Get(chatBtn.gameObject).onPress = ClickChatHandler;
    	UIEventListener.Get(settingBtn.gameObject).onPress = ClickSettingHandler;
    	
    	UIEventListener.Get(preGiveUpBtn.gameObject).onPress = ClickPreGiveUpHandler;
    	UIEventListener.Get(prePassBtn.gameObject).onPress = ClickPrePassHandler;
    }

    /// <summary>
    /// Activates the panel. ResetBigPileJack has an empty body, so the only effect here is showing
    /// the game object.
    /// </summary>
    public void Init()
    {
    	gameObject.SetActive(true);
    	ResetBigPileJack();
    }
    
    /// <summary>
    /// Closes the help panel only if it has been built by ClickHelpHandler.
    /// </summary>
    public void ResetHelp()
    {
    	if(objHelp != null)
    	{
    		objHelp.GetComponent<HelpPanel>().Close();
    	}
    }
    
    /// <summary>
    /// Between-hands cleanup. It clears the chips, the total, every seat's banker lamp and frame,
    /// the times markers, both jackpot widgets and every seat's money display, then closes help.
    /// The jackpot widgets stay active here, unlike in Remove.
    /// </summary>
    public void Reset()
    {
    	RemoveBetChip();
    	removTotalBetMoney();
    	RemoveHaveCowEff();
    	for(int i = 0; i < GameConstant.PLAYER_NUM; i++)
    	{
    		RemovePlayerGetBanker(i);
    	}
    	RemoveBankerResult();
    	ResetBankerBetTips();
    	objJiShuJiang.GetComponent<JiShuJiang>().ResetJiShuJiang();
    	objBigPileJack.GetComponent<BigPileJack>().ResetBigPileJack();
    	for(int i = 0; i < GameConstant.PLAYER_NUM; i++)
    	{
    		removePlayerMoney(i);
    	}
    	if(objHelp != null)
    	{
    		objHelp.GetComponent<HelpPanel>().Close();
    	}
    	
    }
    
    /// <summary>
    /// Leave-table cleanup. It shares the chip and money teardown with Reset, but also deactivates
    /// both jackpot widgets and the user info panel. Banker lamps, frames and times markers are not
    /// touched here.
    /// </summary>
    public void Remove()
    {
    	RemoveBetChip();
    	removTotalBetMoney();
	    RemoveHaveCowEff();
	    objJiShuJiang.GetComponent<JiShuJiang>().ResetJiShuJiang();
	    objJiShuJiang.SetActive(false);
	    objBigPileJack.GetComponent<BigPileJack>().ResetBigPileJack();
    	objBigPileJack.SetActive(false);
    	for(int i = 0; i < GameConstant.PLAYER_NUM; i++)
    	{
    		removePlayerMoney(i);
    	}
    	if(objHelp != null)
    	{
    		objHelp.GetComponent<HelpPanel>().Close();
    	}
    	objUserInfo.SetActive(false);
    }
    
    public void AddJackPotEffect(int iJackPotNum)
    {
    	// Loaded and instantiated on every call and centered in the panel. JubaopenEffect is given
    	// the amount to display.
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/jubaopen.asset") as GameObject;
    	GameObject objTemp = Instantiate(temp) as GameObject;
    	
    	objTemp.transform.parent = gameObject.transform;
        objTemp.transform.localPosition = Vector3.zero;
        objTemp.transform.localScale = Vector3.one;
        objTemp.GetComponent<JubaopenEffect>().SetIntegral(iJackPotNum);
    }
    
    /// <summary>
    /// Only one countdown exists at a time: a second call while one is showing does nothing. The
    /// countdown sits at the panel center whatever index is passed.
    /// </summary>
    public void AddCountdown(int iClientIndex)
    {
        if(objCountdown != null)
        {
            return;
        }
        
        objCountdown = Instantiate(objPrefabCountdown) as GameObject;
        
        objCountdown.transform.parent = gameObject.transform;
        objCountdown.transform.localPosition = Vector3.zero;
        objCountdown.transform.localScale = Vector3.one;
    }
    
    public void RemoveCountdown()
    {
        if(objCountdown == null)
        {
            return;
        }
        
        // Detaching before DestroyObject takes the object out of the hierarchy at once, because
        // Unity defers the actual destruction to the end of the frame. The field is then nulled so
        // that AddCountdown can create a fresh one.
        objCountdown.transform.parent = null;
        DestroyObject(objCountdown);
        objCountdown = null;
    }
    
    /// <summary>
    /// Creates the single bet chip once, until RemoveBetChip clears it. Its position comes from the
    /// chip_pos config entry with suffix 1, whatever the argument.
    /// </summary>
    public void AddBetChip(int index)
    {
        if(objBetChip != null)
        {
            return;
        }
        
        objBetChip = Instantiate(objPrefabBetChip) as GameObject;
        
        objBetChip.transform.parent = gameObject.transform;
        objBetChip.transform.localPosition = ResourcesPrefs.GetVector3("Configs/chip_pos","player_bet_money_"+1);
        objBetChip.transform.localScale = Vector3.one;
        objBetChip.GetComponent<BetChip>().Init();
    }
    
    /// <summary>
    /// Same detach, destroy and null pattern as RemoveCountdown, so a later AddBetChip builds a new
    /// chip.
    /// </summary>
    public void RemoveBetChip()
    {
        if(objBetChip != null)
        {
            objBetChip.transform.parent = null;
            DestroyObject(objBetChip);
            objBetChip = null;
        }
    }
    
    /// <summary>
    /// Creates the bet chip on demand, so callers can update it without calling AddBetChip first.
    /// </summary>
    public void UpdateBetChip(int selectMoney)
    {
    	if(objBetChip == null)
	    {
	    	AddBetChip(1);
	    }
	    objBetChip.GetComponent<BetChip>().UpdateBetChip(selectMoney);
    }
    
    /// <summary>
    /// Same lazy creation as UpdateBetChip; it then shows the win amount on the chip.
    /// </summary>
    public void updateBetWinMoney(int winMoney)
    {
    	if(objBetChip == null)
	    {
	    	AddBetChip(1);
	    }
	    objBetChip.GetComponent<BetChip>().updateWinMoney(winMoney);
    }
    
    /// <summary>
    /// Replaces any running bet countdown. The new one is placed at the per-seat config position
    /// bet_countdown_pos_N.
    /// </summary>
    public void AddBetCountdown(int iClientIndex)
    {
        RemoveBetCountdown();
        
        objBetCountdown = Instantiate(objPrefabBetCountdown) as GameObject;
        
        objBetCountdown.transform.parent = gameObject.transform;
        objBetCountdown.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","bet_countdown_pos_"+iClientIndex);
        objBetCountdown.transform.localScale = Vector3.one;

    }
    
    public void RemoveBetCountdown()
    {
        if(objBetCountdown == null)
        {
            return;
        }
        
        objBetCountdown.transform.parent = null;
        DestroyObject(objBetCountdown);
        objBetCountdown = null;
    }
   
    /// <summary>
    /// Newbie guide. The hand count is the self player's wins plus losses; once it reaches guid_num
    /// from config, the guide is skipped entirely. The pointer starts at beginPos with z flattened
    /// and ends straight above it. For stacks of more than five chips the end point rises 0.02 per
    /// extra chip. Example: chipNum 8 and endPos.y 0.5 give 0.5 + 3 × 0.02 − 0.1 = 0.46.
    /// </summary>
    public void AddGuidSelectChip(int index,int chipNum,Vector3 beginPos,Vector3 endPos)
	{
		int handCards = 0;
		handCards += GameInfo.GetInstance().m_SelfPlayerNode.iWinNum;
		handCards += GameInfo.GetInstance().m_SelfPlayerNode.iLostNum;
		int guidNum = ResourcesPrefs.GetInt("Configs/function","guid_num");
		if(handCards >= guidNum )
		{
			return;
		}
		beginPos = new Vector3(beginPos.x,beginPos.y,0);
		if(chipNum > 5)
		{
			endPos = new Vector3(beginPos.x,endPos.y + (chipNum - 5)*0.02f - 0.1f,0);
		}else
		{
			endPos = new Vector3(beginPos.x,endPos.y - 0.1f,0);
		}
		
		NGUILogger.Log("beginPos:"+beginPos+",endPos:"+endPos);
		objGuid.GetComponent<Guid>().MoveMouse(beginPos,endPos);
	}
	
	/// <summary>
	/// The see-card hint is placed from guid_see_card_pos_N for the given seat.
	/// </summary>
	public void AddGuidSeeCard(int index)
	{
		
		Vector3 seeCardPos = ResourcesPrefs.GetVector3("Configs/function","guid_see_card_pos_"+index);
		
		objGuid.GetComponent<Guid>().SetSeeCard(seeCardPos);
		// Invoke works by method name: the hint clears itself after five seconds through
		// RemoveGuidSeeCard, so that method must keep its exact name.
		Invoke("RemoveGuidSeeCard",5.0f);
	}
	
	public void RemoveGuidSeeCard()
	{
		if(objGuid != null)
		{
			objGuid.GetComponent<Guid>().ResetSeeCard();
		}
	}
	
	/// <summary>
	/// Stops the guide pointer animation started by AddGuidSelectChip, if the guide object exists.
	/// </summary>
	public void RemoveGuidMouse()
	{
		if(objGuid != null)
		{
			objGuid.GetComponent<Guid>().ResetMouseAnim();
		}
	}
    /// <summary>
    /// Moves the shared pleaseBet hint under the given button so it follows that button's position.
    /// The hint is shown only while the self player has played fewer hands than guid_num; past that
    /// count it is hidden instead.
    /// </summary>
    private void AddGuid(GameObject obj)
    {
    	
    	if(pleaseBet == null)
    	{
    		return;
    	}
    	int handCards = 0;
		handCards += GameInfo.GetInstance().m_SelfPlayerNode.iWinNum;
		handCards += GameInfo.GetInstance().m_SelfPlayerNode.iLostNum;
    	int guidNum = ResourcesPrefs.GetInt("Configs/function","guid_num");
    	if(handCards >= guidNum)
    	{
    		RemoveGuid();
    		return;
    	}
    	// Re-parenting keeps a single hint object: whichever Determine layout ran last decides
    	// which button it sits on.
    	pleaseBet.transform.parent = obj.gameObject.transform;
    	pleaseBet.SetActive(true);
    }
    public  void RemoveGuid()
    {
    	if(pleaseBet == null)
    	{
    		return;
    	}
    	pleaseBet.SetActive(false);
    }
    /// <summary>
    /// Hides every action control and both pre-action checkmarks, clears the self player's
    /// pre-action flags, and parks mainBtn and bankerBtn at y −75, inactive. Determine and
    /// GetBankerBtn later slide them back to y 0 with MoveTo. Any newbie tips object is also
    /// destroyed here.
    /// </summary>
    public void ResetBet()
    {
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	pNode.iPreGiveUP = false;
    	pNode.iPrePass = false;
    	objGiveUpGou.SetActive(false);
    	objPassGou.SetActive(false);
    	preGiveUpBtn.gameObject.SetActive(false);
    	prePassBtn.gameObject.SetActive(false);
    	
    	passBtn.gameObject.SetActive(false);
    	callBtn.gameObject.SetActive(false);
    	allinBtn.gameObject.SetActive(false);
    	giveUpBtn.gameObject.SetActive(false);
    	betBtn.gameObject.SetActive(false);
    	raiseBtn.gameObject.SetActive(false);
    	
    	bar.SetActive(false);
    	 guidFirstLimit.gameObject.SetActive(false);

		mainBtn.gameObject.transform.localPosition = new Vector3(0,-75);
		mainBtn.gameObject.SetActive(false);
		bankerBtn.gameObject.transform.localPosition = new Vector3(0,-75);
		bankerBtn.gameObject.SetActive(false);
		if(objXinshouTips != null)
		{
			objXinshouTips.transform.parent = null;
			DestroyObject(objXinshouTips);
			objXinshouTips = null;
		}
    }
    
    /// <summary>
    /// Runs while others act. It first clears queued pre-actions when cCallIn is 0, when the self
    /// player has cIfShowHand 1, or when ifAbandon is 1. It then finds the largest iTotalBetMoney
    /// among the other seats, skipping index 1, and offers pre-pass only if the self total plus
    /// current bet already reaches it. Example: others at 800 and 1200, self total 1000 plus bet
    /// 200 gives 1200, so pre-pass shows.
    /// </summary>
    public void PreDetermine(int iClientIndex)
    {
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	if(GameInfo.GetInstance().m_TableItem.cCallIn == 0||pNode.cIfShowHand == 1 || pNode.ifAbandon == 1)
    	{
    		pNode.iPreGiveUP = false;
    		pNode.iPrePass = false;
    		objGiveUpGou.SetActive(false);
    		objPassGou.SetActive(false);
    		preGiveUpBtn.gameObject.SetActive(false);
    		prePassBtn.gameObject.SetActive(false);
    	}
    	
    	
    	int maxBet = 0;
    	for(int i = 0; i < GameConstant.PLAYER_NUM; i++)
		{
			if(i == 1)
			{
				continue;
			}
			
			LRPlayerNode node = GameInfo.GetInstance().GetPlayerNode(i);
			if(node != null)
    		{
				if(node.iTotalBetMoney > maxBet)
				{
					maxBet = node.iTotalBetMoney;
				}
    		}
		}
    	// When the self player is behind the largest total, passing is impossible, so a queued
    	// pre-pass is dropped together with its checkmark.
    	if(maxBet <= pNode.iTotalBetMoney+pNode.iBetMoney)
    	{
			prePassBtn.gameObject.SetActive(true);
    	}else
    	{
    		pNode.iPrePass = false;
    		objPassGou.SetActive(false);
    		prePassBtn.gameObject.SetActive(false);
    	}
    	// The pre-give-up button is shown at the end in every case, including after the first
    	// block hid it.
    	preGiveUpBtn.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Runs at the self player's turn. A queued give-up is carried out first and takes priority
    /// over a queued pass. Each of them fires the same handler as the real button and then clears
    /// both flags and both pre-buttons. Otherwise one of four layouts is built, tested in this
    /// order: cIfGameMoney 1, the capped first-round case, the opening case with iMainPoint 0, and
    /// the call-and-raise case.
    /// </summary>
    public void Determine()
    {
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	if(pNode.iPreGiveUP)
    	{
    		
    		ClickGiveUpHandler(giveUpBtn.gameObject,true);
    		pNode.iPreGiveUP = false;
    		pNode.iPrePass = false;
    		objGiveUpGou.SetActive(false);
    		objPassGou.SetActive(false);
    		preGiveUpBtn.gameObject.SetActive(false);
    		prePassBtn.gameObject.SetActive(false);
    		return;
    	}
    	
    	if(pNode.iPrePass)
    	{

    		ClickPassHandler(passBtn.gameObject,true);
    		pNode.iPreGiveUP = false;
    		pNode.iPrePass = false;
    		objGiveUpGou.SetActive(false);
    		objPassGou.SetActive(false);
    		preGiveUpBtn.gameObject.SetActive(false);
    		prePassBtn.gameObject.SetActive(false);


    		return;
    	}
    	// No pre-action was queued, so the pre-buttons give way to the full action bar.
    	preGiveUpBtn.gameObject.SetActive(false);
    	prePassBtn.gameObject.SetActive(false);
 		mainBtn.gameObject.SetActive(true);
 		// When cIfGameMoney is 1, only give up and all-in are offered. Each button is placed right
 		// of the previous one by the gap plus both half widths, and the background spans both with
 		// padding. Example: with widths of 100 and give up at −38, all-in lands at −38 + 30 + 50 +
 		// 50 = 92, and the background is 130 + 80 + 100 = 310 wide, centered at 27.
 		if(GameInfo.GetInstance().m_SelfPlayerNode.cIfGameMoney == 1)
 		{
 			giveUpBtn.transform.localPosition = new Vector3(-38,giveUpBtn.transform.localPosition.y);
			giveUpBtn.gameObject.SetActive(true);
			
			allinBtn.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x+30+giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+allinBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,allinBtn.transform.localPosition.y) ;
			allinBtn.gameObject.SetActive(true);
			
			btnBackground.width = (int)(allinBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x + 80 + giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+allinBtn.GetComponent<ButtonSprite>().getBtnWidth()/2);
			
			btnBackground.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x + (allinBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x)/2,btnBackground.transform.localPosition.y);
			
			AddGuid(allinBtn.gameObject);
			
			callBtn.gameObject.SetActive(false);
			bar.gameObject.SetActive(false);
			raiseBtn.gameObject.SetActive(false);
			passBtn.gameObject.SetActive(false);
			betBtn.gameObject.SetActive(false);
 		}
 		else if(
		GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint == GameInfo.GetInstance().m_TableItem.iFirstPointLimit && 
		GameInfo.GetInstance().m_TableItem.iBoutNum == 3 && 
		pNode.iBuffB1+pNode.iBetMoney > GameInfo.GetInstance().m_TableItem.iFirstPointLimit )//自己携带的足够，但是前面已经打完了
 		{
 			//弃牌
			giveUpBtn.transform.localPosition = new Vector3(-38,giveUpBtn.transform.localPosition.y);
			// This branch applies when iBoutNum is 3, the main point already equals
			// iFirstPointLimit, and the player could put in more than that. No raise is possible,
			// so only give up and a call of iMainPoint − iBetMoney are offered, with the
			// background shifted 10 units right.
			giveUpBtn.gameObject.SetActive(true);
			//跟注
			callBtn.GetComponent<ButtonSprite>().updateNum((GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint-GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney));
			callBtn.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x+30+giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+callBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,callBtn.transform.localPosition.y) ;
			callBtn.gameObject.SetActive(true);
			
			btnBackground.width = (int)(callBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x + 80 + giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+callBtn.GetComponent<ButtonSprite>().getBtnWidth()/2);
			
			btnBackground.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x + (callBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x)/2 + 10,btnBackground.transform.localPosition.y);
			AddGuid(callBtn.gameObject);
			
			bar.gameObject.SetActive(false);
			raiseBtn.gameObject.SetActive(false);
			passBtn.gameObject.SetActive(false);
			betBtn.gameObject.SetActive(false);
			allinBtn.gameObject.SetActive(false);
 		}
    	//没有底注，证明是首注，允许过牌
    	else if(GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint == 0)
    		{
				//弃牌
				giveUpBtn.transform.localPosition = new Vector3(-284,giveUpBtn.transform.localPosition.y);
				// Opening layout, used when iMainPoint is 0. It shows give up, pass, the amount
				// slider, bet and all-in from left to right, starting at −284 with 13-unit gaps.
				// The slider bar center sits 96 units past the pass button's right edge.
				giveUpBtn.gameObject.SetActive(true);
				//过牌
				passBtn.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x+13+giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+passBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,passBtn.transform.localPosition.y) ;
				passBtn.gameObject.SetActive(true);
				
				bar.transform.localPosition = new Vector3(passBtn.transform.localPosition.x+13+passBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+96,bar.transform.localPosition.y);
				bar.gameObject.SetActive(true);
				
				LRPlayerNode pNode1 = GameInfo.GetInstance().m_SelfPlayerNode;
				// dealNum is the most the player can add beyond the main point, iBuffB1 +
				// iBetMoney − iMainPoint. When iBoutNum is 3 it is also capped at iFirstPointLimit
				// − iMainPoint.
				int dealNum = 0;
				if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
				{
					if((pNode1.iBuffB1 + pNode1.iBetMoney -pNode1.iMainPoint ) < (GameInfo.GetInstance().m_TableItem.iFirstPointLimit-pNode1.iMainPoint))
					{
						dealNum = pNode1.iBuffB1 + pNode1.iBetMoney -pNode1.iMainPoint ;
					}else
					{
						dealNum = GameInfo.GetInstance().m_TableItem.iFirstPointLimit-pNode1.iMainPoint;
					}
				}else
				{
					dealNum = pNode1.iBuffB1 + pNode1.iBetMoney -pNode1.iMainPoint ;
				} 
				// Default amount: all of dealNum up to 2000, a flat 2000 below 10000, otherwise
				// 20% of dealNum after flooring it to ten thousands by integer division. Example:
				// 35000 / 10000 = 3, and 3 × 10000 × 0.20 = 6000; 9000 gives 2000.
				int cJettons ;
				if(dealNum <= 2000)
				{
					cJettons = dealNum;
				}else if(dealNum <10000)
				{
					cJettons = 2000;
				}else
				{
					cJettons = ((int)((dealNum/10000)*10000*0.20));
				}
				// When iBoutNum is 3, the default is cut so that iMainPoint plus it stays within
				// iFirstPointLimit.
				if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
				{
					if(pNode1.iMainPoint + cJettons > GameInfo.GetInstance().m_TableItem.iFirstPointLimit)
					{
						cJettons = GameInfo.GetInstance().m_TableItem.iFirstPointLimit-pNode1.iMainPoint;
					}
				}
				// The slider starts at the default divided by the full stack, so UpdateSliderMoney
				// maps it back to about the same amount.
				moneySlider.value = ((float)cJettons / (pNode1.iBuffB1 + pNode1.iBetMoney - pNode1.iMainPoint));
				betBtn.GetComponent<ButtonSprite>().updateNum(cJettons);
				// The bet button sits 96 units right of the bar center, plus a 13-unit gap and its
				// own half width, mirroring the 96 used to place the bar.
				betBtn.transform.localPosition = new Vector3(bar.transform.localPosition.x+13+96+betBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,betBtn.transform.localPosition.y);
				betBtn.gameObject.SetActive(true);
				
				allinBtn.transform.localPosition = new Vector3(betBtn.transform.localPosition.x+13+betBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+allinBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,allinBtn.transform.localPosition.y,0) ;
				allinBtn.gameObject.SetActive(true);
				
				// The background width is the span between the give-up and all-in centers, plus 46
				// units of padding and both half widths; it is centered between the two.
				btnBackground.width = (int)(allinBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x + 46 + giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+allinBtn.GetComponent<ButtonSprite>().getBtnWidth()/2);
			
			btnBackground.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x + (allinBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x)/2 ,btnBackground.transform.localPosition.y);
				
				AddGuid(betBtn.gameObject);
				
				callBtn.gameObject.SetActive(false);
				raiseBtn.gameObject.SetActive(false);
			}else
			{
				//弃牌
				giveUpBtn.transform.localPosition = new Vector3(-284,giveUpBtn.transform.localPosition.y);
				giveUpBtn.gameObject.SetActive(true);
				//跟注
				callBtn.GetComponent<ButtonSprite>().updateNum((GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint-GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney));
				callBtn.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x+13+giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+callBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,callBtn.transform.localPosition.y) ;
				callBtn.gameObject.SetActive(true);
				
				bar.transform.localPosition = new Vector3(callBtn.transform.localPosition.x+13+callBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+96,bar.transform.localPosition.y);
				
				bar.gameObject.SetActive(true);
				
				//加注
				LRPlayerNode pNode2 = GameInfo.GetInstance().m_SelfPlayerNode;
				int dealNum = 0; 
				if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
				{
					if((pNode2.iBuffB1 + pNode2.iBetMoney-pNode2.iMainPoint) < (GameInfo.GetInstance().m_TableItem.iFirstPointLimit-pNode2.iMainPoint))
					{
						dealNum = pNode2.iBuffB1 +pNode2.iBetMoney-pNode2.iMainPoint ;
					}else
					{
						dealNum = GameInfo.GetInstance().m_TableItem.iFirstPointLimit-pNode2.iMainPoint;
					}
				}else
				{
					dealNum = pNode2.iBuffB1 + pNode2.iBetMoney-pNode2.iMainPoint ;
				}
				// Same default rule as the opening bet, except the flat 2000 holds below 20000.
				// That gives the same result, because any dealNum from 10000 to 19999 floors to
				// 10000, and 20% of that is 2000.
				int cJettons ;
				if(dealNum <= 2000)
				{
					cJettons = dealNum;
				}else if(dealNum<20000)
				{
					cJettons = 2000;
				}else
				{
					cJettons = ((int)((dealNum/10000)*10000*0.20));
				}
				if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
				{
					if(pNode2.iMainPoint + cJettons > GameInfo.GetInstance().m_TableItem.iFirstPointLimit)
					{
						cJettons = GameInfo.GetInstance().m_TableItem.iFirstPointLimit-pNode2.iMainPoint;
					}
				}
				NGUILogger.Log("!!!!!!!!!!!!updateMoney",cJettons);
				moneySlider.value = ((float)cJettons / (pNode2.iBuffB1 + pNode2.iBetMoney-pNode2.iMainPoint));
				raiseBtn.GetComponent<ButtonSprite>().updateNum(cJettons);
				raiseBtn.transform.localPosition  = new Vector3(bar.transform.localPosition.x+13+96+raiseBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,raiseBtn.transform.localPosition.y) ;
				
				raiseBtn.gameObject.SetActive(true);
				
				allinBtn.transform.localPosition = new Vector3(raiseBtn.transform.localPosition.x+13+raiseBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+allinBtn.GetComponent<ButtonSprite>().getBtnWidth()/2,allinBtn.transform.localPosition.y,0) ;
				allinBtn.gameObject.SetActive(true);
				
				btnBackground.width = (int)(allinBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x + 46 + giveUpBtn.GetComponent<ButtonSprite>().getBtnWidth()/2+allinBtn.GetComponent<ButtonSprite>().getBtnWidth()/2);
			
			btnBackground.transform.localPosition = new Vector3(giveUpBtn.transform.localPosition.x + (allinBtn.transform.localPosition.x-giveUpBtn.transform.localPosition.x)/2 ,btnBackground.transform.localPosition.y);
				
				// The guide hint is moved onto the raise button, the suggested action in this
				// layout.
				AddGuid(raiseBtn.gameObject);
				
				passBtn.gameObject.SetActive(false);
				betBtn.gameObject.SetActive(false);
			}
			// Slides the whole action bar from the y −75 set in ResetBet to y 0 over 0.2 seconds.
			MoveTo(mainBtn,0);
    }
    
    /// <summary>
    /// Hides the guide pointer and shows the bet chip at zero, creating it if needed.
    /// </summary>
    public void CheckBetMoeny()
    {
        RemoveGuidMouse();
    	UpdateBetChip(0);
    }
    
    public void AutoDetermine()
    {
    	
    	
    }
    
    
    /// <summary>
    /// When iBoutNum is 3 and the current bet already exceeds iFirstPointLimit, it shows a
    /// first-round-limit notice and hands the bet over to GameController.AutoBet.
    /// </summary>
    public void CheckFirstPointLimit()
    {
    	LRPlayerNode pNode =GameInfo.GetInstance().m_SelfPlayerNode;
    	if(pNode.iBetMoney > GameInfo.GetInstance().m_TableItem.iFirstPointLimit && GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
		{
			objSureTips.GetComponent<SureTips>().UpdateSureTips("首轮限注"+ GameInfo.GetInstance().m_TableItem.iFirstPointLimit+"筹码,帮您自动下注");
			GameController.GetInstance().AutoBet();
			return;
		}
    }
    
    
    /// <summary>
    /// Checks the current bet, in order, before sending it. A bet over the first-round limit goes
    /// to AutoBet, and an empty stack (iBuffB1 0) is sent as is. A bet below the main point asks
    /// for all-in or at least the main point. A raise smaller than main point plus base point is
    /// refused unless it equals the main point, and an opening bet under the base point is refused
    /// in the same way. Example: main 1000 and base 200 refuse 1100 but accept 1000 or 1200.
    /// </summary>
    private void ClickDetermineHandler(GameObject button,bool isPressed)
	{
		if(!isPressed  || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
		LRPlayerNode pNode =GameInfo.GetInstance().m_SelfPlayerNode;
		if(pNode.iBetMoney > GameInfo.GetInstance().m_TableItem.iFirstPointLimit && GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
		{
			objSureTips.GetComponent<SureTips>().UpdateSureTips("首轮限注"+ GameInfo.GetInstance().m_TableItem.iFirstPointLimit+"筹码,帮您自动下注");
			RemoveBetCountdown();
			GameController.GetInstance().AutoBet();
			return;
		}
		if(pNode.iBuffB1 == 0)
		{
			objSureTips.gameObject.SetActive(false);
			RemoveBetCountdown();
			GameController.GetInstance().DetermineBet();
			return;
		}
		
		if((pNode.iMainPoint > 0 && (pNode.iBetMoney < pNode.iMainPoint)))
		{
			
			
			
			// If the whole stack cannot even reach the required amount, the tip asks for all-in
			// rather than naming an amount the player cannot pay.
			if(pNode.iBuffB1 + pNode.iBetMoney <= pNode.iMainPoint)
			{
				objSureTips.GetComponent<SureTips>().UpdateSureTips("您需要全押所有筹码");
			}else
			{
				objSureTips.GetComponent<SureTips>().UpdateSureTips("您至少需要下注"+pNode.iMainPoint+"筹码");
			}
			// Every refusal plays the error sound and leaves the countdown running, so the player
			// can fix the amount.
			SoundFactory.GetInstance().Play(SoundFactory.SLOT_ERROR);
		}else if((pNode.iMainPoint > 0 && (pNode.iBetMoney < (pNode.iMainPoint + GameInfo.GetInstance().m_TableItem.iBasePoint)))&&(pNode.iBetMoney != pNode.iMainPoint))
		{
			
			
			objSureTips.GetComponent<SureTips>().UpdateSureTips("加注时至少比上家多"+ GameInfo.GetInstance().m_TableItem.iBasePoint+"底注");
			SoundFactory.GetInstance().Play(SoundFactory.SLOT_ERROR);
		}else if(pNode.iMainPoint == 0 && ((pNode.iBetMoney < GameInfo.GetInstance().m_TableItem.iBasePoint)))
		{
			if(pNode.iBuffB1 + pNode.iBetMoney <= GameInfo.GetInstance().m_TableItem.iBasePoint)
			{
				objSureTips.GetComponent<SureTips>().UpdateSureTips("您需要全押所有筹码");
			}else
			{
				objSureTips.GetComponent<SureTips>().UpdateSureTips("您至少需要下注"+GameInfo.GetInstance().m_TableItem.iBasePoint+"筹码");
			}
			SoundFactory.GetInstance().Play(SoundFactory.SLOT_ERROR);
		}else
		{
			objSureTips.gameObject.SetActive(false);
			RemoveBetCountdown();
			GameController.GetInstance().DetermineBet();
		}
	}
    
	/// <summary>
	/// Shows the first-limit hint for 1.5 seconds. Overlapping runs each hide it at their own end.
	/// </summary>
	private IEnumerator FirstLimitTips()
	{
		guidFirstLimit.gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		guidFirstLimit.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Turns the slider position into an amount. The stack is iBuffB1 + iBetMoney − iMainPoint. The
	/// raw amount is rounded to multiples of 100 when iBoutNum is 3, and to multiples of iBasePoint
	/// otherwise. Example: stack 5000 and slider 0.38 give 19 × 100 = 1900. The result is then
	/// clamped, and the slider is moved only if clamping changed the amount by at least one base
	/// point.
	/// </summary>
	public void UpdateSliderMoney()
	{
		
		LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
		NGUILogger.Log("udpateSliderMOney:",pNode.iBuffB1+ "," +pNode.iBetMoney+ "," + pNode.iMainPoint);
		int money = 0;
		NGUILogger.Log("moneySlider.value:",moneySlider.value);
		if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
		{
			money = (int)System.Math.Round((float)((pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint) * moneySlider.value/100))*100;
		}else
		{
			money = (int)System.Math.Round((float)((pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint) * moneySlider.value/GameInfo.GetInstance().m_TableItem.iBasePoint))*GameInfo.GetInstance().m_TableItem.iBasePoint;

		}
		 NGUILogger.Log("moneySlider................money:",money);
		// At 0.99 or more the amount snaps to the full stack, so rounding cannot leave a few chips
		// behind at the far right.
		if(moneySlider.value >= 0.99)
		{
			money = (pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint);
		}
		if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
		{
			int tempNum = money;
			// Amounts under the base point rise to the base point, or to the whole stack when the
			// stack itself is below it.
			if(money < GameInfo.GetInstance().m_TableItem.iBasePoint)
			{
				if(pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint < GameInfo.GetInstance().m_TableItem.iBasePoint)
				{
					money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
				}else
				{
					money = GameInfo.GetInstance().m_TableItem.iBasePoint;
				}
				
			}
			// Caps the amount at the first-round limit. With limit 5000 and main point 1000,
			// anything over 4000 becomes 4000 and the limit hint flashes.
			if(money + pNode.iMainPoint > GameInfo.GetInstance().m_TableItem.iFirstPointLimit)
			{
				money = GameInfo.GetInstance().m_TableItem.iFirstPointLimit - pNode.iMainPoint;
				StartCoroutine(FirstLimitTips());
			}
			// The knob snaps back only on a change of at least one base point, so small drags
			// inside a rounding step do not make it jump.
			if(System.Math.Abs(tempNum - money) >= GameInfo.GetInstance().m_TableItem.iBasePoint)
				{
				// The knob is set back to money divided by the stack, clamped into 0..1.
				float temp = ((float)money / (pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint));
				if(temp > 1)
				{
					temp = 1;
				}
				if(temp < 0)
				{
					temp = 0;
				}
				moneySlider.value = temp;
			}
		}else
		{
			// Outside iBoutNum 3 there is no round limit, but the amount is still capped at the
			// stack, and the first-limit hint is hidden.
			int temp = money;
			if(money < GameInfo.GetInstance().m_TableItem.iBasePoint)
			{
				if(pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint < GameInfo.GetInstance().m_TableItem.iBasePoint)
				{
					money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
				}else
				{
					money = GameInfo.GetInstance().m_TableItem.iBasePoint;
				}
				
			}
			if(money > pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint)
			{
				money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
			}
			if(System.Math.Abs(temp - money) >= GameInfo.GetInstance().m_TableItem.iBasePoint)
			{
				float temp1 = ((float)money / (pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint));
				if(temp1 > 1)
				{
					temp1 = 1;
				}
				if(temp1 < 0)
				{
					temp1 = 0;
				}
				moneySlider.value = temp1;
			}
			guidFirstLimit.gameObject.SetActive(false);
		}
		
		// Whichever of bet or raise is visible shows the amount. The send handlers read it back
		// with returnMoney.
		if(betBtn.gameObject.activeSelf)
		{
			betBtn.GetComponent<ButtonSprite>().updateNum(money);
		}
		
		if(raiseBtn.gameObject.activeSelf)
		{
			raiseBtn.GetComponent<ButtonSprite>().updateNum(money);
		}
	}
    
    /// <summary>
    /// Lowers the visible bet or raise amount by one base point through changeMoney. The slider
    /// only ever moves left here, so a clamp that pushes the amount back up does not move the knob.
    /// </summary>
    private void ClickReduceHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	int moneyNum = -GameInfo.GetInstance().m_TableItem.iBasePoint;
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	if(betBtn.gameObject.activeSelf)
    	{
    		moneyNum = changeMoney(betBtn,moneyNum);
    	}
    	if(raiseBtn.gameObject.activeSelf)
    	{
    		moneyNum = changeMoney(raiseBtn,moneyNum);
    	}
    	// The knob follows the new amount as a share of the stack. Example: 800 of a 4000 stack
    	// gives 0.2.
    	float temp = ((float)moneyNum / (pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint));;
    	if(temp < moneySlider.value)
    	{
    		moneySlider.value = temp;
    	}
    	
    }
    
    /// <summary>
    /// Raises the visible amount by one base point through changeMoney. The slider only ever moves
    /// right here.
    /// </summary>
    private void ClickAddHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	int moneyNum = GameInfo.GetInstance().m_TableItem.iBasePoint;
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	if(betBtn.gameObject.activeSelf)
    	{
    		moneyNum = changeMoney(betBtn,moneyNum);
    	}
    	if(raiseBtn.gameObject.activeSelf)
    	{
    		moneyNum = changeMoney(raiseBtn,moneyNum);
    	}
    
    	float temp = ((float)moneyNum / (pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint));
    	if(temp > moneySlider.value)
    	{
    		moneySlider.value = temp;
    	}
    }
    
    /// <summary>
    /// Adds the delta to the amount shown on the button, then clamps it: not below 0, then at least
    /// the base point (or the whole stack if that is smaller), at most the stack, and, when
    /// iBoutNum is 3, at most iFirstPointLimit − iMainPoint, flashing the hint. It writes the
    /// result back to the button and returns it. Example: shown 900, delta 200, base 200 and stack
    /// 1000 give 1000.
    /// </summary>
    private int changeMoney(UIImageButton obj,int money)
    {
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	money = obj.GetComponent<ButtonSprite>().returnMoney()+ money;
    	if(money<0)
    	{
    		money = 0;
    	}
    	if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3)
		{
			if(money < GameInfo.GetInstance().m_TableItem.iBasePoint)
			{
				if(pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint < GameInfo.GetInstance().m_TableItem.iBasePoint)
				{
					money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
				}else
				{
					money = GameInfo.GetInstance().m_TableItem.iBasePoint;
				}
				
			}
			if(money > pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint)
			{
				money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
			}
			if(money + pNode.iMainPoint > GameInfo.GetInstance().m_TableItem.iFirstPointLimit)
			{
				money = GameInfo.GetInstance().m_TableItem.iFirstPointLimit - pNode.iMainPoint;
				StartCoroutine(FirstLimitTips());
				
			}
				
		}else
		{
			if(money < GameInfo.GetInstance().m_TableItem.iBasePoint)
			{
				if(pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint < GameInfo.GetInstance().m_TableItem.iBasePoint)
				{
					money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
				}else
				{
					money = GameInfo.GetInstance().m_TableItem.iBasePoint;
				}
				
			}
			if(money > pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint)
			{
				money = pNode.iBuffB1 + pNode.iBetMoney - pNode.iMainPoint;	
			}
		}
    	
    	
		obj.GetComponent<ButtonSprite>().updateNum(money);
		return money;
    }
	
    /// <summary>
    /// All-in sends the whole iBuffB1. The exception is iBoutNum 3 when the total would pass the
    /// limit: it then sends iFirstPointLimit − iBetMoney and shows the limit sprite for three
    /// seconds. Example: limit 5000, bet 1000 and stack 10000 send 4000.
    /// </summary>
    private void ClickAllInHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	// Like the other send handlers, it clears ifPlayerBet, hides the controls through ResetBet
    	// and stops the bet countdown before recording the press and calling GameController.
    	GameInfo.GetInstance().ifPlayerBet = false;
		ResetBet();	
    	RemoveBetCountdown();
    	
    	LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	int moneyNum = pNode.iBuffB1;
    	if(GameInfo.GetInstance().m_TableItem.iBoutNum == 3 && pNode.iBetMoney + pNode.iBuffB1 > GameInfo.GetInstance().m_TableItem.iFirstPointLimit)
    	{
    		moneyNum = GameInfo.GetInstance().m_TableItem.iFirstPointLimit - pNode.iBetMoney;
    		sprFirstAllinLimit.SetActive(true);
    	}
    	LRGameRecorderAdapter.GetInstance().OperatorBtn( );
    	GameController.GetInstance().DetermineBet(moneyNum);
    	StartCoroutine(RemoveAllinLimit(3f));
    }
    
    /// <summary>
    /// Coroutine overload that hides the limit sprite after a delay; the public overload below
    /// hides it at once.
    /// </summary>
    private IEnumerator RemoveAllinLimit(float waitTime)
    {
    	yield return new WaitForSeconds(waitTime);
    	sprFirstAllinLimit.SetActive(false);
    }
    
    public void RemoveAllinLimit()
    {
    	sprFirstAllinLimit.SetActive(false);
    }
    
    
    /// <summary>
    /// The raise button shows only the amount above the main point. The value sent adds iMainPoint
    /// and subtracts what is already in. Example: main 2000, raise 1000 and 500 already in send
    /// 2500.
    /// </summary>
    private void ClickRaiseHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	GameInfo.GetInstance().ifPlayerBet = false;
		ResetBet();	
    	RemoveBetCountdown();
    	
    	int betMoney = raiseBtn.GetComponent<ButtonSprite>().returnMoney();
    	NGUILogger.Log("GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint + betMoney - GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney:", GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint + "," + betMoney + "," + GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney);
    	LRGameRecorderAdapter.GetInstance().OperatorBtn( );
    	GameController.GetInstance().DetermineBet(GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint + betMoney - GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney);
    }
    
    /// <summary>
    /// Sends the bet button's shown amount unchanged.
    /// </summary>
    private void ClickBetHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	GameInfo.GetInstance().ifPlayerBet = false;
		ResetBet();	
    	RemoveBetCountdown();
    	
    	int betMoney = betBtn.GetComponent<ButtonSprite>().returnMoney();
    	LRGameRecorderAdapter.GetInstance().OperatorBtn( );
    	GameController.GetInstance().DetermineBet(betMoney);
    	
    }
    
    /// <summary>
    /// Pass also hides the pleaseBet hint before GameController.PassBet.
    /// </summary>
    private void ClickPassHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
		GameInfo.GetInstance().ifPlayerBet = false;
		RemoveGuid();
		ResetBet();	
    	RemoveBetCountdown();
    	
    	LRGameRecorderAdapter.GetInstance().OperatorBtn();
    	GameController.GetInstance().PassBet();
    }
    
    /// <summary>
    /// Call sends exactly iMainPoint − iBetMoney and also removes the selected-chip marker.
    /// </summary>
    private void ClickCallHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	GameInfo.GetInstance().ifPlayerBet = false;
		RemoveGuid();
		ResetBet();	
    	RemoveBetCountdown();
    	RemoveSelectChip();
    	
    	LRGameRecorderAdapter.GetInstance().OperatorBtn( );
    	GameController.GetInstance().DetermineBet(GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint - GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney);
    }
    
    /// <summary>
    /// Give-up also clears the have-cow effect before notifying GameController.
    /// </summary>
    private void ClickGiveUpHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed || GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
    	GameInfo.GetInstance().ifPlayerBet = false;
		RemoveGuid();
		ResetBet();	
    	RemoveBetCountdown();
    	RemoveHaveCowEff();
    	
    	LRGameRecorderAdapter.GetInstance().OperatorBtn( );
    	GameController.GetInstance().GiveUpBet( );    	
    }
    
    /// <summary>
    /// Toggles pre-give-up on the node at index 1. Turning it on also clears pre-pass and its
    /// checkmark, so at most one pre-action is queued. Both branches flip the flag; only turning it
    /// on touches the other flag. Determine reads these flags at the player's turn.
    /// </summary>
    private void ClickPreGiveUpHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(1);
		if(pNode.iPreGiveUP)
		{
			pNode.iPreGiveUP = !pNode.iPreGiveUP;
			objGiveUpGou.gameObject.SetActive(pNode.iPreGiveUP);
		}else
		{
			pNode.iPreGiveUP = !pNode.iPreGiveUP;
			objGiveUpGou.gameObject.SetActive(pNode.iPreGiveUP);
			objPassGou.gameObject.SetActive(false);
			pNode.iPrePass = false;
		}
    	
    }
    
    /// <summary>
    /// Mirror of the pre-give-up toggle: turning pre-pass on clears pre-give-up.
    /// </summary>
    private void ClickPrePassHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(1);
		if(pNode.iPrePass)
		{
			pNode.iPrePass = !pNode.iPrePass;
			objPassGou.gameObject.SetActive(pNode.iPrePass);
		}else
		{
			pNode.iPrePass = !pNode.iPrePass;
			objPassGou.gameObject.SetActive(pNode.iPrePass);
			objGiveUpGou.gameObject.SetActive(false);
			pNode.iPreGiveUP = false;
		}
		
    }
    
    /// <summary>
    /// Toggles the menu panel objJihe and the button's state, closes help and notifies the lobby.
    /// The camera, bag, help and settings handlers call this first, so each of them also flips the
    /// panel.
    /// </summary>
    private void ClickJiheHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
		
		objJihe.SetActive(!objJihe.activeSelf);
		jiheBtn.gameObject.GetComponent<ButtonC>().Upset();
		if (objHelp != null) 
		{
			objHelp.GetComponent<HelpPanel>().Close();
		}
		LobbyController.GetInstance().Jihe();
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
    }
	
	
	private void ClickCameraHandler(GameObject button,bool isPressed)
	{
		if(!isPressed)
		{
			return;
		}
		ClickJiheHandler(objJihe.gameObject,true);
		SoundFactory.GetInstance().Play(SoundFactory.ITEMCAMERA);
		
		// Screenshot saved to the desktop. Trailing null characters are trimmed from the game
		// number. The nickname and number are then split on characters invalid in file names and
		// rejoined with underscores, so each such character becomes an underscore.
		Application.CaptureScreenshot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)+"//斗牛_v1.1.0 _"+string.Join("_", (GameInfo.GetInstance().m_SelfPlayerNode.szNickName+"_"+GameInfo.GetInstance().m_TableItem.szGameNum.TrimEnd('\0')).Split(System.IO.Path.GetInvalidFileNameChars()))+".jpg");
	}
	
	/// <summary>
	/// Shows the screenshot tip while the camera button is hovered and hides it on exit.
	/// </summary>
	private void HoverCameraHandler(GameObject go,bool state)
	{
		objJiepinTips.SetActive(state);
	}
    
    private void ClickBagHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
		ClickJiheHandler(objJihe.gameObject,true);
		LobbyController.GetInstance().Bag();
		if (objHelp != null) 
		{
			objHelp.GetComponent<HelpPanel>().Close();
		}
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
    }
    
    /// <summary>
    /// The help panel is built once, at a fixed offset, and reused. Each press re-inits it rather
    /// than toggling it.
    /// </summary>
    private void ClickHelpHandler(GameObject game,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
		ClickJiheHandler(objJihe.gameObject,true);
		LobbyController.GetInstance().Help();
    	if(objHelp == null)
    	{
	    	GameObject prefabObj = StreamingAssets.GetInstance().Load("Models/UI/helpPanel.asset") as GameObject;
			objHelp = Instantiate(prefabObj) as GameObject;
			
			objHelp.transform.parent = gameObject.transform;
			objHelp.transform.localPosition = new Vector3(413,0,0);
			objHelp.transform.localScale = Vector3.one;
    	}
		objHelp.GetComponent<HelpPanel>().Init();
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
    }
    
    private void ClickHurryHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
		LobbyController.GetInstance().Hurry();
		if (objHelp != null) 
		{
			objHelp.GetComponent<HelpPanel>().Close();
		}
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
    }
    
    private void ClickChatHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
    	LobbyController.GetInstance().Chat();
		if (objHelp != null) 
		{
			objHelp.GetComponent<HelpPanel>().Close();
		}
    	SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
    }
    private void ClickSettingHandler(GameObject button,bool isPressed)
    {
    	if(!isPressed)
		{
			return;
		}
    	ClickJiheHandler(objJihe.gameObject,true);
		LobbyController.GetInstance().Setting();
		if (objHelp != null) 
		{
			objHelp.GetComponent<HelpPanel>().Close();
		}
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
    }
    
    /// <summary>
    /// Init shows the big pot widget. SetBigPileJackMoney below only updates it and skips a missing
    /// reference.
    /// </summary>
    public void InitBigPileJackMoney(int iBigPileJackAllNum)
    {
    	objBigPileJack.SetActive(true);
    	objBigPileJack.GetComponent<BigPileJack>().SetBigPileJackMoney(iBigPileJackAllNum);
    }
    
    public void SetBigPileJackMoney(int iBigPileJackAllNum)
    {
    	if(null != objBigPileJack)
    	{
    		objBigPileJack.GetComponent<BigPileJack>().SetBigPileJackMoney(iBigPileJackAllNum);
    	}
    }
    
    /// <summary>
    /// Only the first call while the widget is hidden initialises it; later values go through
    /// SetJiShuJiangMoney.
    /// </summary>
    public void InitJiShuJiangMoney(int selfMoney,int needMoney)
    {
    	if(!objJiShuJiang.activeSelf)
    	{
	    	objJiShuJiang.SetActive(true);
	    	objJiShuJiang.GetComponent<JiShuJiang>().init(selfMoney,needMoney);
    	}
    }
    
    public void SetJiShuJiangMoney(int resultMoney,int selfMoney,int needMoney)
    {    	
    	objJiShuJiang.GetComponent<JiShuJiang>().OnJiShuJiang(resultMoney,selfMoney,needMoney);
    }
    
    
    
    
    private void ResetJubaopenTips(bool stage)
    {
    	
    }
    public void ResetBigPileJack()
    {
    }
    
    /// <summary>
    /// Card types 0 to 10 use the normal banner for two seconds; higher types use the big banner at
    /// 1.5 scale for 2.8 seconds. Negative types or an empty seat show nothing. Both prefabs load
    /// on first use.
    /// </summary>
    public void AddCardType(int iClientIndex)
    {

        LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
	
		if(pNode==null)
		{
			return ;
		}
		if(pNode.iCardType < 0)
		{
			return ;
		}
		if(pNode.iCardType <=10)
		{
			if(objPrefabCardType == null)
		    {
		        objPrefabCardType = StreamingAssets.GetInstance().Load("Effects/UI/paixing_effect.asset") as GameObject;
		    } 			
	        GameObject card = Instantiate(objPrefabCardType) as GameObject;
	        card.transform.parent = gameObject.transform;
	        card.transform.localPosition = Vector3.zero;
	        card.transform.localScale = Vector3.one ;
	        card.GetComponent<CardType>().init(pNode.iCardType);
	        card.AddComponent<AutoDestroy>().SetDestroyTime(2);
		}else
		{
			if(objPrefabBigCardType == null)
		    {
		        objPrefabBigCardType = StreamingAssets.GetInstance().Load("Effects/UI/sizhaniu.asset") as GameObject;
		    } 			
	        GameObject card = Instantiate(objPrefabBigCardType) as GameObject;
	        card.transform.parent = gameObject.transform;
	        card.transform.localPosition = Vector3.zero;
	        card.transform.localScale = new Vector3(1.5f,1.5f,1.5f) ;
	        card.GetComponent<BigCardType>().init(pNode.iCardType);
	        card.AddComponent<AutoDestroy>().SetDestroyTime(2.8f);
		}
    }
    
    /// <summary>
    /// Skips only type −1. The label is named after its seat, placed from card_pos config and kept
    /// in objSmallCardTypes.
    /// </summary>
    public void AddSmallCardType(int iClientIndex)
    {
    	LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		if(pNode == null)
		{
			return ;
		}
		if(pNode.iCardType == -1)
		{
			return ;
		}
        GameObject card = Instantiate(objPrefabSmallCardType) as GameObject;
        card.name = "small_card_type_" + iClientIndex;
        card.transform.parent = gameObject.transform;
        card.transform.localPosition = ResourcesPrefs.GetVector3("Configs/card_pos","small_card_type_" + iClientIndex);
        card.transform.localScale = Vector3.one ;
        card.GetComponent<SmallCardType>().init(pNode.iCardType);
        objSmallCardTypes[iClientIndex] = card;
    }
    
    public void removeSmallCardType()
    {
    	for(int i = 0; i < objSmallCardTypes.Length; i++)
    	{
    		if(objSmallCardTypes[i] != null)
		    {
		        objSmallCardTypes[i].transform.parent = null;
		        DestroyObject(objSmallCardTypes[i]);
		        objSmallCardTypes[i] = null;
		    }
    	}
        
    }
    
    /// <summary>
    /// Spotlight effect at the seat's bipai_effect_pos_N, destroyed after 2.8 seconds. Index 1
    /// never gets one.
    /// </summary>
    public void AddPlayerBiPaiEffect(int iClientIndex)
    {
    	if(iClientIndex == 1)
    	{
    		return;
    	}
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/touguang.asset") as GameObject;
    	GameObject objTemp = Instantiate(temp) as GameObject;
        
        objTemp.transform.parent = gameObject.transform;
        objTemp.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","bipai_effect_pos_"+iClientIndex);
        objTemp.transform.localScale = Vector3.one;
        
        objTemp.AddComponent<AutoDestroy>().SetDestroyTime(2.8f);
    }
    
    /// <summary>
    /// The same spotlight asset, but kept until RemovePlayerBetMoneyEff, with one per seat. Index 1
    /// is skipped by both methods.
    /// </summary>
    public void AddPlayerBetMoneyEff(int iClientIndex)
    {
    	if(iClientIndex == 1 || objPlayerBetMoneyEff[iClientIndex] != null)
    	{
    		return;
    	}
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/touguang.asset") as GameObject;
    	objPlayerBetMoneyEff[iClientIndex] = Instantiate(temp) as GameObject;
        
        objPlayerBetMoneyEff[iClientIndex].transform.parent = gameObject.transform;
        objPlayerBetMoneyEff[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","bipai_effect_pos_"+iClientIndex);
        objPlayerBetMoneyEff[iClientIndex].transform.localScale = Vector3.one;
    }
    
    public void RemovePlayerBetMoneyEff(int iClientIndex)
    {
    	if(iClientIndex == 1 || objPlayerBetMoneyEff[iClientIndex] == null)
    	{
    		return;
    	}
    	objPlayerBetMoneyEff[iClientIndex].transform.parent = null;
        DestroyObject(objPlayerBetMoneyEff[iClientIndex]);
        objPlayerBetMoneyEff[iClientIndex] = null;
    }
    
    /// <summary>
    /// For each occupied table slot, shows that seat's iMoneyResult as a floating number for three
    /// seconds. AddBankerResultNum does the same with iAmountResult.
    /// </summary>
    public void AddResultNum()
    {
    	for(int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++)
    	{
    		if(GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null)
    		{
    			continue;
    		}
    		AddResultNum(i,GameInfo.GetInstance().GetPlayerNode(i).iMoneyResult);
    	}
    }
    public void AddBankerResultNum()
    {
    	for(int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++)
    	{
    		if(GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null)
    		{
    			continue;
    		}
    		AddResultNum(i,GameInfo.GetInstance().GetPlayerNode(i).iAmountResult);
    	}
    }
    
    /// <summary>
    /// Each call makes a new number object placed from result_pos_N, so repeated calls stack until
    /// AutoDestroy clears them.
    /// </summary>
    private void AddResultNum(int iClientIndex,int iMoneyResult)
    {
        GameObject result = Instantiate(objPrefabResult) as GameObject;
        
        result.transform.parent = gameObject.transform;
        result.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","result_pos_"+iClientIndex);
        result.transform.localScale = Vector3.one ;
        result.GetComponent<ResultNum>().Init(iClientIndex,iMoneyResult);
        result.AddComponent<AutoDestroy>().SetDestroyTime(3);
    }
    
    /// <summary>
    /// The tip is placed from bet_tips_pos_N; the type and amount are passed to BetTips.
    /// </summary>
    public  void AddBetTips(int iClientIndex,sbyte  type,int betMoney)
    {
        if(objBetTips[iClientIndex] != null)
        {
            return;
        }
        
        objBetTips[iClientIndex] = Instantiate(objPrefabBetTips) as GameObject;
        
        objBetTips[iClientIndex].transform.parent = gameObject.transform;
        objBetTips[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","bet_tips_pos_"+iClientIndex);
        objBetTips[iClientIndex].transform.localScale = Vector3.one;
        
        objBetTips[iClientIndex].GetComponent<BetTips>().Init(iClientIndex,type,betMoney);
    }
    
    public void AddHurry(int iClientIndex,int iWordID,int iCharterID)
    {
        RemoveHurryChat(iClientIndex);
        
        objHurryChats[iClientIndex] = Instantiate(objPrefabHurry) as GameObject;
        
        objHurryChats[iClientIndex].transform.parent = gameObject.transform;
        objHurryChats[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","hurry_pos_"+iClientIndex);
        objHurryChats[iClientIndex].transform.localScale = Vector3.one;
        
        objHurryChats[iClientIndex].GetComponent<PlayerHurry>().Init(iClientIndex,iWordID,iCharterID);
        objHurryChats[iClientIndex].AddComponent<AutoDestroy>().SetDestroyTime(5);
    }
    
    /// <summary>
    /// Coroutine version of AddHurry that waits one second before showing a random-hurry bubble. It
    /// must be started with StartCoroutine.
    /// </summary>
    public IEnumerator AddRandomHurry(int iClientIndex,int iWordID,int iCharterID)
    {
        yield return new WaitForSeconds(1);
        RemoveHurryChat(iClientIndex);
        
        objHurryChats[iClientIndex] = Instantiate(objPrefabHurry) as GameObject;
        
        objHurryChats[iClientIndex].transform.parent = gameObject.transform;
        objHurryChats[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","hurry_pos_"+iClientIndex);
        objHurryChats[iClientIndex].transform.localScale = Vector3.one;
        
        objHurryChats[iClientIndex].GetComponent<PlayerHurry>().InitRandomHurry(iClientIndex,iWordID,iCharterID);
        objHurryChats[iClientIndex].AddComponent<AutoDestroy>().SetDestroyTime(5);
    }
    
    public void AddChat(int iClientIndex,int iWordID)
    {
        RemoveHurryChat(iClientIndex);
        
        objHurryChats[iClientIndex] = Instantiate(objPrefabChat) as GameObject;
        
        objHurryChats[iClientIndex].transform.parent = gameObject.transform;
        objHurryChats[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","chat_pos_"+iClientIndex);
        objHurryChats[iClientIndex].transform.localScale = Vector3.one;
        
        objHurryChats[iClientIndex].GetComponent<ChatAnim>().Init(iWordID);
        objHurryChats[iClientIndex].AddComponent<AutoDestroy>().SetDestroyTime(5);
    }
    
    /// <summary>
    /// Locks both buttons through their ButtonLock components.
    /// </summary>
    public void LockHurryChat()
    {
        hurryBtn.gameObject.GetComponent<ButtonLock>().Lock();
        chatBtn.gameObject.GetComponent<ButtonLock>().Lock();
    }
    
    public void RemoveHurryChat(int iClientIndex)
    {
        if(objHurryChats[iClientIndex] != null)
        {
            objHurryChats[iClientIndex].transform.parent = null;
            DestroyObject(objHurryChats[iClientIndex]);
            objHurryChats[iClientIndex] = null;
        }
    }
    
    /// <summary>
    /// Shows the oldest queued notice and removes it from vcBullNotice. While objBull exists,
    /// further calls return and leave the rest queued.
    /// </summary>
    public void AddGameBull()
    {
        if(GameInfo.GetInstance().m_TableItem.vcBullNotice.Count == 0)
        {
        	return;
        }
        if(objBull != null)
        {
        	return;
        }
        
        objBull = Instantiate(objPrefabBull) as GameObject;
        
        objBull.transform.parent = gameObject.transform;
        objBull.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","bull_pos");
        objBull.transform.localScale = Vector3.one;
        
        objBull.GetComponent<Bull>().SetBullContent(GameInfo.GetInstance().m_TableItem.vcBullNotice[0]);
        
        GameInfo.GetInstance().m_TableItem.vcBullNotice.RemoveAt(0);
    }
    
    /// <summary>
    /// Shows the user info panel with the self player's current iBuffB1.
    /// </summary>
    public void UpdateUserInfo()
    {
    	objUserInfo.SetActive(true);
    	objUserInfo.GetComponent<UIUserInfo>().UpdateMoney(GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1);
    }
    
    /// <summary>
    /// Both limit labels show the same iFirstPointLimit value.
    /// </summary>
    public void UpdateFirstLimit()
	{
		labFirstLimit.text  = (GameInfo.GetInstance().m_TableItem.iFirstPointLimit).ToString();
		labFirstAllinLimit.text = (GameInfo.GetInstance().m_TableItem.iFirstPointLimit).ToString();
	}
    
    /// <summary>
    /// An amount of zero removes the selected-chip marker. Otherwise the marker is created if
    /// needed and moved to select_chip_pos_KEY, raised by chipNum × offset. Example: base y 10,
    /// offset 4 and chipNum 3 place it at y 22.
    /// </summary>
    public void UpdateSelectMoney(string key,int chipNum,int selectMoney)
    {
    	if(selectMoney == 0)
    	{
    		RemoveSelectChip();
    	}else
    	{
    		AddSelectChip();
    		UpdateSelectChip(key,chipNum,selectMoney);
    	}
    	
    }
    
    private void UpdateSelectChip(string key,int chipNum,int selectMoney)
    {
    	Vector3 selectChipPos = ResourcesPrefs.GetVector3("Configs/function","select_chip_pos_"+key);
    	float   offset = ResourcesPrefs.GetFloat("Configs/function","select_chip_offset_"+key);
    	objSelectChip.transform.localPosition = new Vector3(selectChipPos.x,selectChipPos.y+chipNum*offset,selectChipPos.z);
    	
    	objSelectChip.GetComponent<SelectChip>().UpdateSelectMoney(selectMoney);
    }
    
    private void AddSelectChip()
    {
    	if(objSelectChip == null)
    	{
    		objSelectChip = Instantiate(objPrefabSelectChip) as GameObject;
        
	        objSelectChip.transform.parent = gameObject.transform;
	        objSelectChip.transform.localPosition = Vector3.zero;
	        objSelectChip.transform.localScale = Vector3.one;
    	}
    }
    
    public void RemoveSelectChip()
    {
    	 if(objSelectChip != null)
        {
            objSelectChip.transform.parent = null;
            DestroyObject(objSelectChip);
            objSelectChip = null;
        }
    }
    
    /// <summary>
    /// One waiting overlay at a time, centered; repeated calls are ignored until RemoveWaiting.
    /// </summary>
    public void AddWaiting()
    {
        if(objWaiting != null)
        {
            return;
        }
        GameObject selfEffect = StreamingAssets.GetInstance().Load("Models/UI/dengdaiqitawaijia.asset") as GameObject;
        
        objWaiting = Instantiate(selfEffect) as GameObject;
        
        objWaiting.transform.parent = gameObject.transform;
        objWaiting.transform.localPosition = Vector3.zero;
        objWaiting.transform.localScale = Vector3.one;
        objWaiting.gameObject.SetActive(true);
    }
    
    public void RemoveWaiting()
    {
        if(objWaiting != null)
        {
            objWaiting.transform.parent = null;
            DestroyObject(objWaiting);
            objWaiting = null;
        }
    }
    
    /// <summary>
    /// Picks a position tier from iTotalMoneyIndex: 0–3 gives 1, 4–8 gives 2, 9–12 gives 3, and 13
    /// or more gives 4. For example, 10 picks total_bet_money_3. It shows the table's
    /// iTotalBetMoney.
    /// </summary>
    public void updateTotalBetMoney()
    {

    	objTotalBetMoney.SetActive(true);
    	int index = 1;
    	int tempIndex = GameInfo.GetInstance().m_TableItem.iTotalMoneyIndex;
    	if(tempIndex >= 13)
    	{
    		index = 4;
    	}else if(tempIndex >= 9)
    	{
    		index = 3;
    	}else if(tempIndex >= 4)
    	{
    		index = 2;
    	}
    	objTotalBetMoney.transform.localPosition = ResourcesPrefs.GetVector3("Configs/chip_pos","total_bet_money_"+index);
    	objTotalBetMoney.GetComponent<TotalBetMoney>().UpdateMoney(GameInfo.GetInstance().m_TableItem.iTotalBetMoney);
    }
    
    /// <summary>
    /// Same tiers as the overload above, but it shows a caller-given amount instead of the table
    /// total.
    /// </summary>
    public void updateTotalBetMoney(int iMoney)
    {
    	objTotalBetMoney.SetActive(true);
    	int index = 1;
    	int tempIndex = GameInfo.GetInstance().m_TableItem.iTotalMoneyIndex;
    	if(tempIndex >= 13)
    	{
    		index = 4;
    	}else if(tempIndex >= 9)
    	{
    		index = 3;
    	}else if(tempIndex >= 4)
    	{
    		index = 2;
    	}
    	objTotalBetMoney.transform.localPosition = ResourcesPrefs.GetVector3("Configs/chip_pos","total_bet_money_"+index);
    	objTotalBetMoney.GetComponent<TotalBetMoney>().UpdateMoney(iMoney);
    }
    
    public void removTotalBetMoney()
    {
    	if(objTotalBetMoney != null)
    	{
    		objTotalBetMoney.SetActive(false);
    	}
    }
    
    /// <summary>
    /// Seat money display, delegated to the PlayerBetMoney component on objPlayerMoney.
    /// </summary>
    public void updatePlayerMoney(int iClientIndex,int iSpareMoney,int iBetMoney)
    {
    	
    	objPlayerMoney.GetComponent<PlayerBetMoney>().UpdateMoney(iClientIndex,iSpareMoney,iBetMoney);
    }
    
    public void updatePlayerBetMoney(int iClientIndex,int iBetMoney)
    {
    	objPlayerMoney.GetComponent<PlayerBetMoney>().udpateBetMoney(iClientIndex,iBetMoney);
    }
    
    
    public void removePlayerMoney(int iClientIndex)
    {
    	objPlayerMoney.GetComponent<PlayerBetMoney>().RemoveMoney(iClientIndex);
    }
    
    public void removeSpareMoney(int iClientIndex)
    {
    	objPlayerMoney.GetComponent<PlayerBetMoney>().RemoveSpareMoney(iClientIndex);
    	
    }
    
    
    /// <summary>
    /// Shows iCentNum from the table in the collect-reward effect and removes it after 3.9 seconds.
    /// </summary>
    public void addJishujiangEff()
    {
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/getjishujiang.asset") as GameObject;
    	GameObject objTemp = Instantiate(temp) as GameObject;
    	
    	objTemp.transform.parent = gameObject.transform;
        objTemp.transform.localPosition = Vector3.zero;
        objTemp.transform.localScale = Vector3.one;
        
    	objTemp.GetComponent<GetJishujiang>().UpdateMoney(GameInfo.GetInstance().m_TableItem.iCentNum);
    	objTemp.AddComponent<AutoDestroy>().SetDestroyTime(3.9f);
    }
    public void addYouWinEff(int num)
    {
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/youwin.asset") as GameObject;
    	GameObject objTemp = Instantiate(temp) as GameObject;
    	
    	objTemp.transform.parent = gameObject.transform;
        objTemp.transform.localPosition = Vector3.zero;
        objTemp.transform.localScale = Vector3.one;
        
    	objTemp.GetComponent<YouWinEff>().UpdateMoney(num);
    	objTemp.AddComponent<AutoDestroy>().SetDestroyTime(3f);
    }    
    
    
    /// <summary>
    /// Index 1 gets a full-size effect on its seat position; other seats get it at 0.4 scale, 20
    /// units lower.
    /// </summary>
    public void addAllInEff(int iClientIndex)
    {
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/allin.asset") as GameObject;
    	GameObject objTemp = Instantiate(temp) as GameObject;
    	
    	objTemp.transform.parent = gameObject.transform;
    	Vector3 pos = ResourcesPrefs.GetVector3("Configs/player","player_pos_"+iClientIndex);
    	if(iClientIndex == 1)
    	{
       		
        	objTemp.transform.localScale = Vector3.one;
	        objTemp.transform.localPosition = pos;
    	}else
    	{
        	objTemp.transform.localPosition = new Vector3(pos.x,pos.y-20,pos.z);
        	objTemp.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
    	}
        
        objTemp.GetComponent<AllInEff>().Init(iClientIndex);
        objTemp.AddComponent<AutoDestroy>().SetDestroyTime(3);
        
    }
    
    
    public void AddSelfPochanEff()
    {
    	GameObject temp = StreamingAssets.GetInstance().Load("Effects/UI/bankruptcy_effect.asset") as GameObject;
    	GameObject objTemp = Instantiate(temp) as GameObject;
    	
    	objTemp.transform.parent = gameObject.transform;
        objTemp.transform.localPosition = new Vector3(0,-65,0);
        objTemp.transform.localScale = Vector3.one;
        
        objTemp.AddComponent<AutoDestroy>().SetDestroyTime(2.5f);
    }
    
    /// <summary>
    /// One have-cow marker at a time; repeated calls are ignored until RemoveHaveCowEff.
    /// </summary>
    public void AddHaveCowEff()
    {
    	if(objHaveCow != null)
        {
            return;
        }
        GameObject haveCow = StreamingAssets.GetInstance().Load("Models/UI/haveCow.asset") as GameObject;
        
        objHaveCow = Instantiate(haveCow) as GameObject;
        
        objHaveCow.transform.parent = gameObject.transform;
        objHaveCow.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","have_cow");
        objHaveCow.transform.localScale = Vector3.one;
        
    }
    
    public void RemoveHaveCowEff()
    {
    	if(objHaveCow != null)
        {
            objHaveCow.transform.parent = null;
            DestroyObject(objHaveCow);
            objHaveCow = null;
        }
    	
    }
    
    
    
    
    
    /// <summary>
    /// Linear tween of local y only, over 0.2 seconds; x and z are left as they are.
    /// </summary>
    private void MoveTo(GameObject obj,float y)
	{
		iTween.MoveTo(obj,iTween.Hash("y",y,"islocal",true,"time",0.2f,"easetype", iTween.EaseType.linear));
	}
	
	
	
	/// <summary>
	/// Builds or reuses four bid buttons under bankerBtn. A button whose iBankerTimes[i] is above
	/// the player's iBankMaxTimes loses its handler; otherwise the handler is set with '=',
	/// replacing any earlier one. Every button is shown either way. Newbie tips appear when no
	/// hands have been played. The shared dealer countdown is reused with Init(0, 8), and the bar
	/// slides up.
	/// </summary>
	public void GetBankerBtn()
	{
		LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
		if(objPrefabGetBanker == null)
		{
			
			objPrefabGetBanker = StreamingAssets.GetInstance().Load("Models/UI/getBankerBtn.asset") as GameObject;
		}
		backgroundDealer.width = 534;
		for(int i = 0; i < 4;i++)
		{
			if(objGetBankers[i] == null)
			{
	        	objGetBankers[i] = Instantiate(objPrefabGetBanker) as GameObject;
			
				
				objGetBankers[i].transform.parent = bankerBtn.transform;
				
				objGetBankers[i].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","banker_times_"+i);
				objGetBankers[i].transform.localScale = Vector3.one ;
			}
			
			objGetBankers[i].GetComponent<GetBanker>().init(i);
			
			objGetBankers[i].SetActive(true);
			
			if(pNode.iBankMaxTimes < GameInfo.GetInstance().iBankerTimes[i])
			{
				// Removing with -= does nothing if the handler is not attached, so rerunning this
				// on a disabled button is harmless.
				UIEventListener.Get(objGetBankers[i].gameObject).onPress -= ClickGetBankerHandler;
			}else
			{
				UIEventListener.Get(objGetBankers[i].gameObject).onPress = ClickGetBankerHandler;
			}
		}
		if(GameInfo.GetInstance().m_SelfPlayerNode.iWinNum + GameInfo.GetInstance().m_SelfPlayerNode.iLostNum < 1)
		{
			GameObject prefabTips = StreamingAssets.GetInstance().Load("Models/UI/xinshoutips.asset") as GameObject;
			objXinshouTips = Instantiate(prefabTips) as GameObject;
			
			objXinshouTips.transform.parent = gameObject.transform;
			
			objXinshouTips.transform.localPosition = Vector3.zero ;
			objXinshouTips.transform.localScale = Vector3.one ;
			objXinshouTips.GetComponent<Xinshoutips>().Init(0);
		}
		
		 if(objPrefabDealerCountDown == null)
        {
            objPrefabDealerCountDown = StreamingAssets.GetInstance().Load("Models/UI/dealerCountDown.asset") as GameObject;
        }
        
        if(objDealerCountDown == null)
        {
            objDealerCountDown = Instantiate(objPrefabDealerCountDown) as GameObject;
            objDealerCountDown.transform.parent = gameObject.transform;
           
            objDealerCountDown.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","dealer_countdown");
            objDealerCountDown.transform.localScale = Vector3.one;
        }
        
        
        // The same countdown object serves every banker phase; only the Init arguments change
        // between callers.
        objDealerCountDown.GetComponent<DealerCountdown>().Init(0,8);
        objDealerCountDown.SetActive(true);

		bankerBtn.gameObject.SetActive(true);
		MoveTo(bankerBtn,0);
	}
	
	public void RemoveDealerCountdown()
	{
		if(objDealerCountDown != null)
        {
            objDealerCountDown.transform.parent = null;
            DestroyObject(objDealerCountDown);
            objDealerCountDown = null;
        }
	}
	
	/// <summary>
	/// Builds the tip once and lets AutoDestroy remove it after two seconds. While it exists,
	/// further presses do nothing, and Unity's null check reports it missing again once destroyed.
	/// </summary>
	private void HoverCantGetBankerHandler(GameObject button,bool isPressed)
	{
		if(!isPressed)
		{
			return;
		}
		if(objCantDealer == null)
		{
			GameObject temp = StreamingAssets.GetInstance().Load("Models/UI/cant_dealer_tips.asset") as GameObject;
			objCantDealer = Instantiate(temp) as GameObject;
			
			objCantDealer.transform.parent = gameObject.transform;
        	objCantDealer.transform.localPosition = Vector3.zero;
			objCantDealer.transform.localScale = Vector3.one;
			
			
			
			objCantDealer.AddComponent<AutoDestroy>().SetDestroyTime(2);
		}
	}
	
	/// <summary>
	/// Hides the bar and the bid buttons, stops the countdown, removes any cannot-deal tip and
	/// records the press. It then sends the multiplier read from the pressed button's
	/// GetBanker.ibankTimes.
	/// </summary>
	private void ClickGetBankerHandler(GameObject button,bool isPressed)
	{
		if(!isPressed)
		{
			return;
		}
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
		ResetBet();
		ResetGetBankerBtn();
		RemoveBetCountdown();
		
		
		if(objCantDealer != null)
		{
			objCantDealer.transform.parent = null;
			DestroyObject(objCantDealer);
			objCantDealer = null;
		}
		
		
		
		if(objDealerCountDown != null)
        {
            objDealerCountDown.GetComponent<DealerCountdown>().StopInvoke();
        }
        
        
        LRGameRecorderAdapter.GetInstance().OperatorBankerBtn();
		
		int bankerTimes = button.GetComponent<GetBanker>().ibankTimes;
		
		GameController.GetInstance().SendGetBankerReq(bankerTimes);
	}
	
	/// <summary>
	/// Reuses the shared dealer countdown, creating it if needed, with Init(4, 10).
	/// SeeCardOtherCountdown only re-inits one that already exists.
	/// </summary>
	public void SeeCardCountdown()
	{
        if(objPrefabDealerCountDown == null)
        {
            objPrefabDealerCountDown = StreamingAssets.GetInstance().Load("Models/UI/dealerCountDown.asset") as GameObject;
        }
        
        if(objDealerCountDown == null)
        {
            objDealerCountDown = Instantiate(objPrefabDealerCountDown) as GameObject;
            objDealerCountDown.transform.parent = gameObject.transform;
           
            objDealerCountDown.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","dealer_countdown");
            objDealerCountDown.transform.localScale = Vector3.one;
        }
        objDealerCountDown.GetComponent<DealerCountdown>().Init(4,10);
    	objDealerCountDown.SetActive(true);
	}
	
	public void SeeCardOtherCountdown()
	{
		if(objDealerCountDown != null)
		{
			objDealerCountDown.GetComponent<DealerCountdown>().Init(5,0);
			objDealerCountDown.SetActive(true);
		}
	}
	
	/// <summary>
	/// A timeout acts as a press on bid button 0, so GetBankerBtn must have built it first. The
	/// call goes straight to the handler, so it works even when that button's listener was removed.
	/// </summary>
	public void QiangZhuangTimeout()
	{
		ClickGetBankerHandler(objGetBankers[0].gameObject,true);
	}
	
	/// <summary>
	/// Works like ClickGetBankerHandler, but also hides the countdown and sends the times read from
	/// PlayerTimesBtn.
	/// </summary>
	private void ClickPlayerTimesHandler(GameObject button,bool isPressed)
	{
		if(!isPressed)
		{
			return;
		}
		SoundFactory.GetInstance().Play(SoundFactory.MENU_BUTTON);
		ResetBet();
		ResetPlayerTimesBtn();
		RemoveBetCountdown();
		
		if(objDealerCountDown != null)
		{
			objDealerCountDown.GetComponent<DealerCountdown>().StopInvoke();
			objDealerCountDown.SetActive(false);
		}
		
		LRGameRecorderAdapter.GetInstance().OperatorPlayerBtn();
		int bankerPointTimes = button.GetComponent<PlayerTimesBtn>().iPlayerTimes;
		GameController.GetInstance().SendBankerPointDemandReq(bankerPointTimes);
	}
	
	/// <summary>
	/// The default is the first times button, which AddBankerResult builds only when the banker is
	/// not index 1.
	/// </summary>
	public void DealerPlayerDefaultBet()
	{
		ClickPlayerTimesHandler(objPlayerTimesBtn[0].gameObject,true);
	}
	
	
	private void ResetGetBankerBtn()
	{
		for(int i = 0; i < 4; i++)
		{
			if(objGetBankers[i] != null)
			{
				objGetBankers[i].SetActive(false);
			}
		}
	}
	
	private void ResetPlayerTimesBtn()
	{
		for(int i = 0; i < 4; i++)
		{
			if(objPlayerTimesBtn[i] != null)
			{
				objPlayerTimesBtn[i].SetActive(false);
			}
		}
	}
	
	//在座位上加载上庄框
	public IEnumerator AddBankerResult(int iClientIndex,List<int> bankerList,int iTime)
	{
		// Banker reveal coroutine; it must run through StartCoroutine. It drops the bid countdown,
		// animates a roulette when several seats bid, confirms the winner, and then either offers
		// times buttons or waits as the banker.
		RemoveDealerCountdown();
		yield return new WaitForSeconds(0.2f);

		if(bankerList.Count > 1)
		{
			// Lamp roulette: five full passes, each lighting one candidate at a time for 0.05
			// seconds. Seats without a lamp are skipped but still cost a step.
			for(int k=0;k<5;k++)
			{
				for(int j=0;j<bankerList.Count;j++)
				{	
					for(int i=0;i<bankerList.Count;i++)		
					{	
						if(objDealerLamp[bankerList[i]] != null)
						{
							if(bankerList[i] == bankerList[j])
							{
								SoundFactory.GetInstance().Play(SoundFactory.RAND_LAMP);
								objDealerLamp[bankerList[i]].GetComponent<DealerLampAnim>().SetGlow(true);
							}else
							{
								objDealerLamp[bankerList[i]].GetComponent<DealerLampAnim>().SetGlow(false);
							}
						}
	    			}
	    			yield return new WaitForSeconds(0.05f);
				}
			}
			// A final pass that stops on the winner. Example: candidates 0, 2 and 3 with winner 2
			// give 15 + 2 = 17 steps, about 0.85 seconds in all.
			for(int j=0;j<bankerList.Count;j++)
			{	
				for(int i=0;i<bankerList.Count;i++)		
				{	
					if(objDealerLamp[bankerList[i]] != null)
					{
						if(bankerList[i] == bankerList[j])
						{
							SoundFactory.GetInstance().Play(SoundFactory.RAND_LAMP);
							objDealerLamp[bankerList[i]].GetComponent<DealerLampAnim>().SetGlow(true);
						}else
						{
							objDealerLamp[bankerList[i]].GetComponent<DealerLampAnim>().SetGlow(false);
						}
					}
	    		}
	    		yield return new WaitForSeconds(0.05f);
	    		if(bankerList[j] == iClientIndex)
	    		{
	    			break;
	    		}
	    	}
    	}
    	
    	
    	yield return new WaitForSeconds(0.5f);
    	
        SoundFactory.GetInstance().Play(SoundFactory.DEALER_SURE);
    	// The confirm effect appears at the winner's lamp for three seconds, then the lamp itself
    	// is hidden.
    	GameObject objPrefabLampGet = StreamingAssets.GetInstance().Load("Models/UI/dealer_lamp_get.asset") as GameObject;
    	GameObject objLampGet = Instantiate(objPrefabLampGet) as GameObject;
    	objLampGet.transform.parent = gameObject.transform;
        objLampGet.transform.localPosition = objDealerLamp[iClientIndex].transform.localPosition;
        objLampGet.transform.localScale = Vector3.one;
        objLampGet.AddComponent<AutoDestroy>().SetDestroyTime(3);
        objDealerLamp[iClientIndex].GetComponent<DealerLampAnim>().SetGlow(false);
		objDealerLamp[iClientIndex].SetActive(false);
		yield return new WaitForSeconds(0.2f);
		
		// Clears the lamps and frames of every other seat. The first check also hides the frame,
		// which relies on a seat with a lamp also having a frame, as AddPlayerGetBanker creates
		// both.
		for(int i = 0; i < GameConstant.PLAYER_NUM; i++)
		{
			if(objDealerLamp[i] != null && i != iClientIndex)
			{
			
				objDealerLamp[i].GetComponent<DealerLampAnim>().SetGlow(false);
				objDealerLamp[i].SetActive(false);
				objPlayerBanker[i].SetActive(false);
			}
			if(objPlayerBanker[i] != null && i != iClientIndex)
			{
				objPlayerBanker[i].SetActive(false);
			}
		}
    	if(objPrefabBankerResult == null)
        {
            objPrefabBankerResult = StreamingAssets.GetInstance().Load("Models/UI/dealar_lamp_EF.asset") as GameObject;
        }
    	// Only one banker result effect exists at a time; any earlier one is destroyed first.
    	RemoveBankerResult();
        objBankerResult = Instantiate(objPrefabBankerResult) as GameObject;
        
        objBankerResult.transform.parent = gameObject.transform;
        objBankerResult.transform.localPosition = objDealerLamp[iClientIndex].transform.localPosition;
        objBankerResult.transform.localScale = Vector3.one;
		
		
		if(objPrefabPlayerBanker == null)
        {
            objPrefabPlayerBanker = StreamingAssets.GetInstance().Load("Models/UI/rob.asset") as GameObject;
        }
        
        if(objPlayerBanker[iClientIndex] == null)
        {
            objPlayerBanker[iClientIndex] = Instantiate(objPrefabPlayerBanker) as GameObject;
            objPlayerBanker[iClientIndex].transform.parent = gameObject.transform;
           
            objPlayerBanker[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","get_banker_"+iClientIndex);
            objPlayerBanker[iClientIndex].transform.localScale = Vector3.one ;
        }
        // The winner's frame shows iTime.
        objPlayerBanker[iClientIndex].GetComponent<PlayerBanker>().Init(iTime);
    	objPlayerBanker[iClientIndex].SetActive(true);
		
		GameController.GetInstance().AddBankerEff(iClientIndex);
		
		yield return new WaitForSeconds(0.8f);
		
		// GameController's message lock is released only here, after the whole reveal has played.
		GameController.GetInstance().LockMsg(false);
		LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
    	// When the banker is not index 1, four times buttons are offered, using the same enable
    	// rule against iPlayerMaxTimes and iPlayerTimes, with countdown Init(2, 10). Otherwise the
    	// countdown uses Init(3, 10).
    	if(iClientIndex != 1)
		{
		 	backgroundDealer.width = 534;
		 	backgroundDealer.transform.localPosition = new Vector3(0,-315,0);
		 	
		 	if(objPrefabPlayerTimesBtn == null)
		    {
		        objPrefabPlayerTimesBtn = StreamingAssets.GetInstance().Load("Models/UI/playerTimesBtn.asset") as GameObject;
		    }
		   
		    for(int i = 0; i < 4;i++)
			{
				if(objPlayerTimesBtn[i] == null)
				{
		        	objPlayerTimesBtn[i] = Instantiate(objPrefabPlayerTimesBtn) as GameObject;
				
					
					objPlayerTimesBtn[i].transform.parent = bankerBtn.transform;
					
					objPlayerTimesBtn[i].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","player_times_btn_"+i);
					objPlayerTimesBtn[i].transform.localScale = Vector3.one ;
				}
				
				objPlayerTimesBtn[i].GetComponent<PlayerTimesBtn>().Init(i);
				if(GameInfo.GetInstance().m_SelfPlayerNode.iPlayerMaxTimes < GameInfo.GetInstance().iPlayerTimes[i])
				{
					UIEventListener.Get(objPlayerTimesBtn[i].gameObject).onPress -= ClickPlayerTimesHandler;
				}else
				{
					UIEventListener.Get(objPlayerTimesBtn[i].gameObject).onPress = ClickPlayerTimesHandler;
				}
				objPlayerTimesBtn[i].SetActive(true);
			}

			
			bankerBtn.gameObject.SetActive(true);
			MoveTo(bankerBtn,0);
			
			if(GameInfo.GetInstance().m_SelfPlayerNode.iWinNum + GameInfo.GetInstance().m_SelfPlayerNode.iLostNum < 1)
			{
				GameObject prefabTips = StreamingAssets.GetInstance().Load("Models/UI/xinshoutips.asset") as GameObject;
				objXinshouTips = Instantiate(prefabTips) as GameObject;
				
				objXinshouTips.transform.parent = gameObject.transform;
				
				objXinshouTips.transform.localPosition = Vector3.zero ;
				objXinshouTips.transform.localScale = Vector3.one ;
				objXinshouTips.GetComponent<Xinshoutips>().Init(1);
			}
			
			if(objPrefabDealerCountDown == null)
	        {
	            objPrefabDealerCountDown = StreamingAssets.GetInstance().Load("Models/UI/dealerCountDown.asset") as GameObject;
	        }
	        
	        if(objDealerCountDown == null)
	        {
	            objDealerCountDown = Instantiate(objPrefabDealerCountDown) as GameObject;
	            objDealerCountDown.transform.parent = gameObject.transform;
	           
	            objDealerCountDown.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","dealer_countdown");
	            objDealerCountDown.transform.localScale = Vector3.one;
	        }
	        objDealerCountDown.GetComponent<DealerCountdown>().Init(2,10);
	        objDealerCountDown.SetActive(true);
		}else
		{
			if(objPrefabDealerCountDown == null)
	        {
	            objPrefabDealerCountDown = StreamingAssets.GetInstance().Load("Models/UI/dealerCountDown.asset") as GameObject;
	        }
	        
	        if(objDealerCountDown == null)
	        {
	            objDealerCountDown = Instantiate(objPrefabDealerCountDown) as GameObject;
	            objDealerCountDown.transform.parent = gameObject.transform;
	           
	            objDealerCountDown.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","dealer_countdown");
	            objDealerCountDown.transform.localScale = Vector3.one;
	        }
	        objDealerCountDown.GetComponent<DealerCountdown>().Init(3,10);
        	objDealerCountDown.SetActive(true);
			
		}
	}
	
    /// <summary>
    /// Interpolates x and z by t but keeps y at the target. Example: from (0,0,0) to (10,5,2) at t
    /// 0.5 gives (5,5,1).
    /// </summary>
    private Vector3 getHighChipPos(Vector3 from,Vector3 to,float t)
    {
    	float x = (to.x - from.x)* t + from.x;
    	float y = to.y;
    	float z = (to.z - from.z) * t + from.z;
    	return new Vector3(x,y,z);
    }
	
	/// <summary>
	/// Destroys the result effect and hides the current banker's frame when iBanker is 0 or more.
	/// </summary>
	public void RemoveBankerResult()
	{
		if(objBankerResult != null)
		{
			objBankerResult.transform.parent = null;
			DestroyObject(objBankerResult);
			objBankerResult = null;
		}
		if(GameInfo.GetInstance().m_TableItem.iBanker >= 0 && objPlayerBanker[GameInfo.GetInstance().m_TableItem.iBanker]!=null)
		{
			objPlayerBanker[GameInfo.GetInstance().m_TableItem.iBanker].SetActive(false);
		}
		
	}

	
    /// <summary>
    /// Lamp and frame per seat, created lazily and reused. The frame is hidden when times is 0. For
    /// index 1 the countdown is re-inited with Init(1, 0).
    /// </summary>
    public void AddPlayerGetBanker(int iClientIndex,int times)
    {
    	if(objPrefabDealerLamp == null)
        {
            objPrefabDealerLamp = StreamingAssets.GetInstance().Load("Models/UI/dealer_lamp.asset") as GameObject;
        }
        
        if(objDealerLamp[iClientIndex] == null)
        {
            objDealerLamp[iClientIndex] = Instantiate(objPrefabDealerLamp) as GameObject;
            objDealerLamp[iClientIndex].transform.parent = gameObject.transform;
           
            objDealerLamp[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","banker_light_"+iClientIndex);
            objDealerLamp[iClientIndex].transform.localScale = Vector3.one ;
            
        }
        objDealerLamp[iClientIndex].GetComponent<DealerLampAnim>().Init(times);
        objDealerLamp[iClientIndex].SetActive(true);
        if(objDealerCountDown != null && iClientIndex == 1)
        {
        	objDealerCountDown.GetComponent<DealerCountdown>().Init(1,0);
        	objDealerCountDown.SetActive(true);
        }
        
        
        
        if(objPrefabPlayerBanker == null)
        {
            objPrefabPlayerBanker = StreamingAssets.GetInstance().Load("Models/UI/rob.asset") as GameObject;
        }
        
        if(objPlayerBanker[iClientIndex] == null)
        {
            objPlayerBanker[iClientIndex] = Instantiate(objPrefabPlayerBanker) as GameObject;
            objPlayerBanker[iClientIndex].transform.parent = gameObject.transform;
           
            objPlayerBanker[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","get_banker_"+iClientIndex);
            objPlayerBanker[iClientIndex].transform.localScale = Vector3.one ;
        }
        objPlayerBanker[iClientIndex].GetComponent<PlayerBanker>().Init(times);
        if(times == 0)
        {
        	objPlayerBanker[iClientIndex].SetActive(false);
        }else
        {
        	objPlayerBanker[iClientIndex].SetActive(true);
        }
    }
    
    /// <summary>
    /// Hides, but keeps, the seat's lamp and frame, so AddPlayerGetBanker can show them again
    /// without reloading.
    /// </summary>
    public void RemovePlayerGetBanker(int iClientIndex)
    {
    	if(objDealerLamp[iClientIndex] != null)
    	{
    		objDealerLamp[iClientIndex].SetActive(false);
    	}
    	
    	if(objPlayerBanker[iClientIndex] != null)
    	{
    		objPlayerBanker[iClientIndex].SetActive(false);
    	}
    }
    
    /// <summary>
    /// Shows the seat's chosen times marker, built once per seat. For index 1 the countdown is
    /// re-inited with Init(3, 0).
    /// </summary>
    public void BankerAddBetTips(int iClientIndex,int playerTimes)
    {
    	if(objDealerCountDown != null && iClientIndex == 1)
    	{
    		objDealerCountDown.GetComponent<DealerCountdown>().Init(3,0);
    		objDealerCountDown.SetActive(true);
    	}
    	
        if(objPrefabPlayerTimes == null)
        {
            objPrefabPlayerTimes = StreamingAssets.GetInstance().Load("Models/UI/player_times.asset") as GameObject;
        }
        
        if(objPlayerTimes[iClientIndex] == null)
        {
            objPlayerTimes[iClientIndex] = Instantiate(objPrefabPlayerTimes) as GameObject;
            objPlayerTimes[iClientIndex].transform.parent = gameObject.transform;
           
            objPlayerTimes[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","player_times_"+iClientIndex);
            objPlayerTimes[iClientIndex].transform.localScale = Vector3.one ;
        }
        objPlayerTimes[iClientIndex].GetComponent<PlayerTimes>().Init(playerTimes);
        objPlayerTimes[iClientIndex].SetActive(true);
    }
    
    /// <summary>
    /// Hides, but keeps, every seat's times marker.
    /// </summary>
    public void ResetBankerBetTips()
    {
    	for(int i = 0; i < GameConstant.PLAYER_NUM; i++)
    	{
    		if(objPlayerTimes[i] != null)
    		{
    			objPlayerTimes[i].SetActive(false);
    		}
    	}
    }
    
    /**
     * 再次显示上庄情况
     */
    public void AgainBankerResult(int iClientIndex)
    {
    	// Redraws the banker result without the roulette. The position comes from banker_light
    	// config rather than the lamp object, so it works even when no lamp exists. The frame
    	// shows iBankTimes for that seat.
    	if(objPrefabBankerResult == null)
        {
            objPrefabBankerResult = StreamingAssets.GetInstance().Load("Models/UI/dealar_lamp_EF.asset") as GameObject;
        }
    	RemoveBankerResult();
        objBankerResult = Instantiate(objPrefabBankerResult) as GameObject;
        
        objBankerResult.transform.parent = gameObject.transform;
        objBankerResult.transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","banker_light_"+iClientIndex);
        objBankerResult.transform.localScale = Vector3.one;
    	
    	GameController.GetInstance().AddBankerEff(iClientIndex);
    	if(objPrefabPlayerBanker == null)
        {
            objPrefabPlayerBanker = StreamingAssets.GetInstance().Load("Models/UI/rob.asset") as GameObject;
        }
        
        if(objPlayerBanker[iClientIndex] == null)
        {
            objPlayerBanker[iClientIndex] = Instantiate(objPrefabPlayerBanker) as GameObject;
            objPlayerBanker[iClientIndex].transform.parent = gameObject.transform;
           
            objPlayerBanker[iClientIndex].transform.localPosition = ResourcesPrefs.GetVector3("Configs/function","get_banker_"+iClientIndex);
            objPlayerBanker[iClientIndex].transform.localScale = Vector3.one ;
        }
        objPlayerBanker[iClientIndex].GetComponent<PlayerBanker>().Init(GameInfo.GetInstance().m_TableItem.iBankTimes[iClientIndex]);
    	objPlayerBanker[iClientIndex].SetActive(true);
   }
}
