/*
 * Drives the 3D chip display for a table game: the local player's chip stacks by denomination,
 * chips moved to each player's bet spots, the shared pot, and winnings returning to players.
 * Amounts are split into per-denomination counts by GetMoneyList. Then either existing chips are
 * gathered into objTempChipList by GetCallMoney, or new chips are instantiated from the prefab.
 * Every move is an iTween path through a raised midpoint. Shared counters (playBetChipNum,
 * playWinChipNum, allBetChips) hand out stacking places, so positions depend on call order and
 * stay taken until the reset methods run. Init must run before anything instantiates chips, and
 * several steps are chained through Invoke delays of 0.6 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UIComm;


/// <summary>
/// Awake only reads positions and pot slot capacities; Init has to be called afterwards to load the
/// chip prefab and build the local stacks.
/// </summary>
public class ChipController : MonoBehaviour
{
	/// <summary>
	/// Chip prefab loaded by AddPrefabClip; every Instantiate call in this class uses it, so it
	/// stays null until Init runs.
	/// </summary>
	private GameObject objPrefabClip;
	/// <summary>
	/// Chip lists by key. Denomination strings hold the local player's stacks, bottom chip first
	/// and top chip last, while keys such as Player_1_BeforeBet_Chip and win_chip_N hold chips on
	/// the table; the container GameObject for a key is looked up by the same name.
	/// </summary>
	private Dictionary<string, List<GameObject>> objChipList = new Dictionary<string, List<GameObject>>();
	/// <summary>
	/// Scratch selection shared between methods: GetCallMoney and its helpers fill it, and the
	/// caller or a handler such as MouseDownChipHandler consumes it right after, so nothing may
	/// refill it in between.
	/// </summary>
	private List<GameObject> objTempChipList = new List<GameObject>();
	/// <summary>
	/// Chips placed on each player's bet spots and not yet swept into the pot; playerBetPointOver
	/// empties a player's entry and sureBet appends the local player's chips to index 1.
	/// </summary>
	private List<GameObject>[] playerBetMoney = new List<GameObject>[GameConstant.PLAYER_NUM];
	/// <summary>
	/// Fifteen pot slots, one per total_bet_chip_pos_ position, each bound to a single chip value
	/// once getAllBetChipPos claims it.
	/// </summary>
	private List<BetChip> allBetChips = new List<BetChip>();
	/// <summary>
	/// Every chip currently in the pot; GetWinChipList draws winnings from it and GetMaxChipValue
	/// scans it.
	/// </summary>
	private List<GameObject> allChipsList = new List<GameObject>();
	/// <summary>
	/// Per player, three counters of chips stacked on the bet spots; created by getPlayBetPos on
	/// first use and set back to null by resetPlayBetChipNum.
	/// </summary>
	private List<int>[] playBetChipNum = new List<int>[GameConstant.PLAYER_NUM];
	/// <summary>
	/// Per player, three counters used by getWinChipPos to lay out winnings; null until that
	/// player's first win chip.
	/// </summary>
	private List<int>[] playWinChipNum = new List<int>[GameConstant.PLAYER_NUM];
	/// <summary>
	/// Positions read once from Configs/chip_pos: bet_chip_pos_P_S for players 0 to 4 and spots 0
	/// to 2, plus total_bet_chip_pos_0 to 14 for the pot.
	/// </summary>
	private Dictionary<string, Vector3> allChipPos = new Dictionary<string, Vector3>();
	
	/// <summary>
	/// Reads positions and creates the empty pot slots before Update or any handler of this
	/// component can run.
	/// </summary>
	void Awake()
	{
		ReadPosition();
		InitAllBetChips();
	}
	
	#region 重置可见玩家数据
	/// <summary>
	/// Nulling each entry makes getWinChipPos start that player's layout again from three zero
	/// counters.
	/// </summary>
	public void resetPlayWinChipNum()
	{
		for(int i=0; i<playWinChipNum.Length; i++)
		{
			playWinChipNum[i] = null;
		}
	}
	
	/// <summary>
	/// Nulling each entry makes getPlayBetPos fill that player's spots again from spot 0 at zero
	/// height. MouseDownBetChipHandler needs playBetChipNum[1] to exist, and after this call it
	/// exists again only once getPlayBetPos(1) has run.
	/// </summary>
	public void resetPlayBetChipNum()
	{
		for(int i=0; i<playBetChipNum.Length; i++)
		{
			playBetChipNum[i] = null;
		}
	}
	#endregion
	
	#region 读取位置信息
	/// <summary>
	/// Fills allChipPos with fixed keys; a lookup outside these sets, such as a player index above
	/// 4 in getPlayBetPos or getEndWinChipPos, throws KeyNotFoundException.
	/// </summary>
	private void ReadPosition()
	{
		allChipPos = new Dictionary<string, Vector3>();
		allChipPos["bet_chip_pos_0_0"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_0_0");
		allChipPos["bet_chip_pos_0_1"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_0_1");
		allChipPos["bet_chip_pos_0_2"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_0_2");
		allChipPos["bet_chip_pos_1_0"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_1_0");
		allChipPos["bet_chip_pos_1_1"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_1_1");
		allChipPos["bet_chip_pos_1_2"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_1_2");
		allChipPos["bet_chip_pos_2_0"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_2_0");
		allChipPos["bet_chip_pos_2_1"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_2_1");
		allChipPos["bet_chip_pos_2_2"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_2_2");
		allChipPos["bet_chip_pos_3_0"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_3_0");
		allChipPos["bet_chip_pos_3_1"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_3_1");
		allChipPos["bet_chip_pos_3_2"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_3_2");
		allChipPos["bet_chip_pos_4_0"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_4_0");
		allChipPos["bet_chip_pos_4_1"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_4_1");
		allChipPos["bet_chip_pos_4_2"] = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_4_2");
		
		// Fifteen pot positions, matching the fifteen BetChip slots from InitAllBetChips and the i
		// == 14 catch-all in getAllBetChipPos.
		for(int i=0; i<15; i++)
		{
			string key = "total_bet_chip_pos_" + i;
			allChipPos[key] = ResourcesPrefs.GetVector3("Configs/chip_pos", key);
		}
	}
	#endregion

	
	#region 初始化所有筹码数量
	/// <summary>
	/// 初始化所有筹码数量
	/// </summary>
	private void InitAllBetChips()
	{
		// Each argument is the capacity of one pot slot, in the order of total_bet_chip_pos_0 to
		// 14; building a fresh list also makes every slot unclaimed with zero chips. The last
		// capacity is never checked, because getAllBetChipPos accepts any chip at slot 14.
		allBetChips = new List<BetChip>();
		allBetChips.Add(new BetChip(10));
		allBetChips.Add(new BetChip(10));
		allBetChips.Add(new BetChip(12));
		allBetChips.Add(new BetChip(11));
		allBetChips.Add(new BetChip(12));
		allBetChips.Add(new BetChip(13));
		allBetChips.Add(new BetChip(3));
		allBetChips.Add(new BetChip(5));
		allBetChips.Add(new BetChip(12));
		allBetChips.Add(new BetChip(12));
		allBetChips.Add(new BetChip(8));
		allBetChips.Add(new BetChip(10));
		allBetChips.Add(new BetChip(15));
		allBetChips.Add(new BetChip(12));
		allBetChips.Add(new BetChip(10));
	}
	#endregion

	#region 检测
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Watches the stack chosen by MouseExitHandler through szChipValue and drops the selection
		// once the pointer leaves it. It returns early while a message box is open or when the key
		// is empty, absent, names an empty list or has a null bottom chip.
		if ((CMsgBox.sharedInst() != null) && CMsgBox.sharedInst().IsVisible())
		{
			return;
		}
		
		if (GameInfo.GetInstance().szChipValue == string.Empty)
		{
			return;
		}
		
		if (!objChipList.ContainsKey(GameInfo.GetInstance().szChipValue))
		{
			return;
		}
		
		if (objChipList[GameInfo.GetInstance().szChipValue].Count == 0)
		{
			return;
		}
		
		if (objChipList[GameInfo.GetInstance().szChipValue][0] == null)
		{
			return;
		}
		
		// Both points are in the UI camera's world space, so the margins below are in those units.
		Vector3 mouseP = GetUIWorldMousePos();
		Vector3 p = GetUIWorldChipPos(objChipList[GameInfo.GetInstance().szChipValue][0]);
		// The allowed box is 0.12 either side of the bottom chip horizontally, and vertically from
		// 0.06 under the bottom chip to 0.06 above the top chip. E.g. bottom chip at (1.00, 0.50)
		// and top chip at (1.00, 0.90): the pointer must stay within x 0.88 to 1.12 and y 0.44 to
		// 0.96.
		if (mouseP.x > (p.x + 0.12f))
		{
			ResetChipPos(objChipList[GameInfo.GetInstance().szChipValue]);
			ResetSelectChip();
			return;
		}
		
		if (mouseP.x < (p.x - 0.12f))
		{
			ResetChipPos(objChipList[GameInfo.GetInstance().szChipValue]);
			ResetSelectChip();
			return;
		}
		
		if (mouseP.y < (p.y - 0.06f))
		{
			ResetChipPos(objChipList[GameInfo.GetInstance().szChipValue]);
			ResetSelectChip();
			return;
		}
		
		// The top chip is the last entry of the stack list, hence index Count - 1.
		p = GetUIWorldChipPos(objChipList[GameInfo.GetInstance().szChipValue][objChipList[GameInfo.GetInstance().szChipValue].Count - 1]);
		if (mouseP.y > (p.y + 0.06f))
		{
			ResetChipPos(objChipList[GameInfo.GetInstance().szChipValue]);
			ResetSelectChip();
			return;
		}
	}
	#endregion


	#region MouseButtonDown
	/// <summary>
	/// Clears the current chip selection if one exists.
	/// </summary>
	private void MouseButtonDownHandler()
	{
		if (GameInfo.GetInstance().objSelectChip != null)
		{
			ResetSelectChip();
		}
	}
	#endregion
	
	#region 初始化自己筹码
	/// <summary>
	/// Must run after Awake; AddPlayerChip instantiates objPrefabClip, so the prefab is loaded
	/// first.
	/// </summary>
	public void Init()
	{
		AddPrefabClip();
		AddPlayerChip();
	}
	
	private void AddPrefabClip()
	{
		objPrefabClip = StreamingAssets.GetInstance().Load("Models/Game/chip.asset") as GameObject;
	}
	#endregion

	#region 自动下注
	/// <summary>
	/// Both steps run by name through Invoke after 0.6 s, so renaming HandleDetermineBet or
	/// AddPlayerChip breaks these calls without a compile error.
	/// </summary>
	public void DetermineBet()
	{
		Invoke("HandleDetermineBet", 0.6f);
		Invoke("AddPlayerChip", 0.6f);
	}

	/// <summary>
	/// Moves betMoney worth of the local player's chips to the Player_1_BeforeBet_Chip spot. It
	/// first tries to pay from the existing stacks. If that fails, it creates the needed chips on
	/// the stacks and lets MouseAutoDownChipHandler move them, so on both paths iBetMoney grows and
	/// iBuffB1 shrinks by the values moved. Units are dropped by GetMoneyList, e.g. 125 is split as
	/// [2,1,0,0,0].
	/// </summary>
	private void AutoBetChip(int betMoney)
	{
		List<int> moneyList = GetMoneyList(betMoney);
		
		// The before-bet container is found by name, and its list is created along with it; the
		// check below also creates the list when the container exists but the key does not.
		string allBeforeBet = "Player_1_BeforeBet_Chip";
		GameObject allBeforeBetChip = GameObject.Find(allBeforeBet);
		if (allBeforeBetChip == null)
		{
			allBeforeBetChip = new GameObject(allBeforeBet);
			allBeforeBetChip.transform.parent = this.gameObject.transform;
			allBeforeBetChip.transform.position = Vector3.zero;
			objChipList[allBeforeBet] = new List<GameObject>();
		}
		
		if (!objChipList.ContainsKey(allBeforeBet) || (objChipList[allBeforeBet] == null))
		{
			objChipList[allBeforeBet] = new List<GameObject>();
		}
		
		Vector3 endPos = Vector3.zero;
		
		
		// GetCallMoney changes moneyList in place while carrying shortfalls to smaller
		// denominations, which is why the else branch splits betMoney again.
		if (GetCallMoney(moneyList, 1))
		{
			for(int i=0; i<objTempChipList.Count; i++)
			{
				
				// Reparent first so the container owns the chip, then move it from its
				// denomination stack, keyed by its value as a string, to the before-bet list.
				objTempChipList[i].transform.parent = allBeforeBetChip.transform;
				objChipList[allBeforeBet].Add(objTempChipList[i]);
				
				string index = objTempChipList[i].GetComponent<Chip>().chipValue.ToString();
				objChipList[index].Remove(objTempChipList[i]);
				
				// The totals change by each chip's own value as it moves, not by betMoney
				// directly.
				GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney += objTempChipList[i].GetComponent<Chip>().chipValue;
				GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 -= objTempChipList[i].GetComponent<Chip>().chipValue;
				
				int tempPos=0;
				// getPlayBetPos hands out the next free height on spot 0, 1 or 2 and reports which
				// spot; tempBetPos stores it so MouseDownBetChipHandler can free that place later.
				endPos = getPlayBetPos(1, out tempPos);
				objTempChipList[i].GetComponent<Chip>().tempBetPos = tempPos;
				
				Vector3 highPos = getHighChipPos(objTempChipList[i].transform.position, endPos);
				
				List<Vector3> path = new List<Vector3>();
				path.Add(objTempChipList[i].transform.position);
				path.Add(highPos);
				path.Add(endPos);
				float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
				// MoveChip sets nowPos to endPos at once, so hover resets aim at the bet spot even
				// while the tween runs.
				MoveChip(objTempChipList[i], path, time);
				RotateChip(objTempChipList[i], new Vector3(0f, 0, 0f), 0.2f);
				// Chips on the bet spot lose their ChipCollider and with it the hover and click
				// handlers.
				RemoveChipCollider(objTempChipList[i]);
			}			
		}
		else
		{
			// Fallback when the stacks cannot cover the amount: new chips of each needed
			// denomination are created on top of that denomination's stack, then moved like
			// selected chips.
			moneyList = GetMoneyList(betMoney);
			for(int i=0; i<moneyList.Count; i++)
			{
				if (moneyList[i] == 0)
				{
					continue;
				}
				
				int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
				// Reset per denomination, because MouseAutoDownChipHandler moves whatever
				// objTempChipList holds out of the stack named by chipValue.
				objTempChipList = new List<GameObject>();
				GameObject changeChip = GameObject.Find(chipValue.ToString());
				if (changeChip == null)
				{
					changeChip = new GameObject(chipValue.ToString());
					changeChip.transform.parent = this.gameObject.transform;
					changeChip.transform.position = Vector3.zero;
					objChipList[chipValue.ToString()] = new List<GameObject>();
				}
				
				// In room type 6 the position key uses the chip value divided by ten; e.g. a value
				// of 500 reads chip_pos_1_50.
				Vector3 p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue);
				if (GameInfo.GetInstance().m_TableItem.iRoomType == 6)
				{
					p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue / 10);
				}
				
				for(int j=0; j<moneyList[i]; j++)
				{
					GameObject chip = (GameObject)Instantiate(objPrefabClip);
					chip.transform.parent = changeChip.transform;
					chip.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					// The height continues the existing stack at 0.36 per chip, the spacing
					// AddPlayerChip uses, with up to 0.25 of random horizontal offset.
					chip.transform.position = new Vector3(p.x + Random.Range(-0.25f, 0.25f), 
					                                      p.y + objChipList[chipValue.ToString()].Count * 0.36f, 
					                                      p.z);

					chip.GetComponent<Chip>().Init(chipValue);
					// The new chips get no active mesh collider, since they leave the stack at
					// once.
					chip.GetComponent<Chip>().SetMeshCollider(false);
					objChipList[chipValue.ToString()].Add(chip);
					objTempChipList.Add(chip);
				}
				MouseAutoDownChipHandler(chipValue.ToString());
			}
		}
		// One delayed collect sound per call, whichever path ran.
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}
	
	/// <summary>
	/// Calls up to the current main point: the amount is iMainPoint minus what is already bet,
	/// floored at 0 and capped by iBuffB1. E.g. main point 500, bet 200 and iBuffB1 250 give 300,
	/// capped to 250.
	/// </summary>
	public void AddCallBetChip()
	{
		LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
		int betMoney = pNode.iMainPoint - pNode.iBetMoney;
		if (betMoney < 0)
		{
			betMoney = 0;
		}
		
		if (pNode.iBuffB1 < betMoney)
		{
			betMoney = pNode.iBuffB1;
		}
		
		AutoBetChip(betMoney);
	}
	
	/// <summary>
	/// Clamps betMoney into the range 0 to iBuffB1, places it, then after 0.6 s reports the bet and
	/// rebuilds the stacks from the new iBuffB1.
	/// </summary>
	public void AddBetChip(int betMoney)
	{
		LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
		if (betMoney < 0)
		{
			betMoney = 0;
		}
		
		if (pNode.iBuffB1 < betMoney)
		{
			betMoney = pNode.iBuffB1;
		}
		
		AutoBetChip(betMoney);
		Invoke("HandleDetermineBet", 0.6f);
		Invoke("AddPlayerChip", 0.6f);
	}
	#endregion
	
	#region Pass Bet

	/// <summary>
	/// Returns every chip on the before-bet spot to the stacks and reports how long to wait: 0.1 s,
	/// plus 0.6 s when any chips were returned.
	/// </summary>
	public  float PassBet()
	{
		float time = 0.1f;
		time += PassHandler("Player_1_BeforeBet_Chip");
		return time;
	}
	#endregion
	
	#region CallBet
	/// <summary>
	/// Returns the before-bet chips, then, after that delay, places the call amount; 0.5 s later it
	/// rebuilds the stacks, and 0.6 s later it commits the before-bet chips to playerBetMoney[1].
	/// With chips to return, these run at 0.7, 1.2 and 1.3 s and 1.3 is returned; with none, at
	/// 0.1, 0.6 and 0.7 s and 0.7 is returned.
	/// </summary>
	public  float CallBet()
	{
		float time = 0.1f;
		time += PassHandler("Player_1_BeforeBet_Chip");
		Invoke("AddCallBetChip", time);
		Invoke("AddPlayerChip", time + 0.5f);
		Invoke("sureBet", time + 0.6f);
		time += 0.6f;
		return time;
	}
	#endregion
	
	#region Pass 所有下注筹码
	/// <summary>
	/// Lists whose key does not contain mKey are settled back to rest. For a key that contains
	/// mKey, its chips are copied into objTempChipList and MouseDownBetChipHandler sends them back
	/// to their denomination stacks, moving their values from iBetMoney to iBuffB1. Returns 0.6
	/// when chips were moved, else 0.
	/// </summary>
	private float PassHandler(string mKey)
	{
		float passTime = 0f;
		// The keys are copied because MouseDownBetChipHandler can add denomination keys, and
		// changing a Dictionary while enumerating its Keys throws InvalidOperationException.
		foreach (string key in new List<string>(objChipList.Keys))
		{
			if (key.IndexOf(mKey) == -1)
			{
				ResetChipPos(objChipList[key]);
			}
			else
			{
				// A fresh list for each matching key, so chips selected for an earlier key are not
				// carried over.
				objTempChipList = new List<GameObject>();
				if (!objChipList.ContainsKey(key) || (objChipList[mKey] == null))
				{
					continue;
				}
				
				if (objChipList[key].Count == 0)
				{
					continue;
				}
				
				for(int i=0; i<objChipList[mKey].Count; i++)
				{
					objTempChipList.Add(objChipList[key][i]);
				}
				
				if (objTempChipList.Count > 0)
				{
					passTime = 0.6f;
					SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
				}
				MouseDownBetChipHandler(key);
				// After chips return, only the top chip of each list gets its mesh collider back.
				ResetUpChipMeshCollider();
			}
		}
		return passTime;
	}
	#endregion

	#region 移除筹码监听
	/// <summary>
	/// 移除图层监听
	/// </summary>
	/// <param name="key"></param>
	private void RemoveChipCollider(string key)
	{
		// An absent key or null list is ignored, and chips without a ChipCollider are skipped; the
		// three handlers are unsubscribed before each component is destroyed.
		if (!objChipList.ContainsKey(key) || (objChipList[key] == null))
		{
			return;
		}
		
		for(int i=0; i<objChipList[key].Count; i++)
		{
			ChipCollider cColl = objChipList[key][i].GetComponent<ChipCollider>();
			if (cColl == null)
			{
				continue;
			}
			cColl.MouseDownEvent -= MouseDownHandler;
			cColl.MouseEnterEvent -= MouseEnterHandler;
			cColl.MouseExitEvent -= MouseExitHandler;
			MonoBehaviour.Destroy(cColl);
		}
	}
	
	/// <summary>
	/// 移除图层监听
	/// </summary>
	/// <param name="objChip"></param>
	private void RemoveChipCollider(GameObject objChip)
	{
		// Single-chip form of the same detachment; a null chip or one without ChipCollider is left
		// as is.
		if (objChip != null)
		{
			ChipCollider cColl = objChip.GetComponent<ChipCollider>();
			if (cColl != null)
			{
				cColl.MouseDownEvent -= MouseDownHandler;
				cColl.MouseEnterEvent -= MouseEnterHandler;
				cColl.MouseExitEvent -= MouseExitHandler;
				MonoBehaviour.Destroy(cColl);
			}
		}		
	}
	#endregion
	
	#region 断线重连

	#region 重连玩家
	/// <summary>
	/// 重新登录的玩家的下注筹码显示
	/// </summary>
	public void AgainLoginPlayerBet()
	{
		// For each table seat with a positive iBetMoney, rebuilds that seat's chips on its bet
		// spots, then rebuilds the pot; nothing is animated.
		for(int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++)
		{
			LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
			if (pNode == null)
			{
				continue;
			}
			if (pNode.iBetMoney > 0)
			{
				AgainLoginPlayerBet(i, pNode.iBetMoney);
			}
		}
		AgainLoginPublicBet();
	}
	#endregion
	
	#region 重连allbet筹码
	
	/// <summary>
	/// When iTotalBetMoney is positive, rebuilds the pot from the player totals: chips are created
	/// directly in their pot slots without animation and added to allChipsList.
	/// </summary>
	public void AgainLoginPublicBet()
	{
		NGUILogger.Log("AgainLoginPublicBet");
		if (GameInfo.GetInstance().m_TableItem.iTotalBetMoney > 0)
		{
			GameObject allBetMoney = GameObject.Find("all_bet_money");
			if (allBetMoney == null)
			{
				allBetMoney = new GameObject("all_bet_money");
				allBetMoney.transform.parent = this.gameObject.transform;
				allBetMoney.transform.position = Vector3.zero;
			}
			
			int[] allMoney = new int[GameConstant.PLAYER_NUM];
			for(int i=0; i<GameConstant.PLAYER_NUM; i++)
			{
				LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
				if (pNode == null)
				{
					continue;
				}
				
				// Each player's share is split as the base point plus the remainder, and the two
				// splits are added index by index. E.g. base 100 and total 350 give [0,1,0,0,0]
				// plus [5,2,0,0,0], so five chips of index 0 and three of index 1.
				List<int> tmpList = GetMoneyList(GameInfo.GetInstance().m_TableItem.iBasePoint);
				List<int> moneyList = GetMoneyList(pNode.iTotalBetMoney - GameInfo.GetInstance().m_TableItem.iBasePoint);
				for(int j=0; j<moneyList.Count; j++)
				{
					allMoney[j] += moneyList[j];
					allMoney[j] += tmpList[j];
				}
			}
			
			Vector3 allPos = Vector3.zero;
			for(int k=0; k<allMoney.Length; k++)
			{
				if (allMoney[k] == 0)
				{
					continue;
				}
				int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + k);
				for(int i=0; i<allMoney[k]; i++)
				{
					GameObject chip = (GameObject)Instantiate(objPrefabClip);
					int index = 0;
					// getAllBetChipPos claims slots chip by chip, so the rebuilt pot layout
					// follows the order here, smallest denomination first.
					allPos = getAllBetChipPos(chipValue, out index);
					allChipsList.Add(chip);
					chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					chip.transform.parent = allBetMoney.transform;
					chip.transform.position = allPos;
					chip.AddComponent<ChipCollider>();
					chip.GetComponent<Chip>().Init(chipValue);
				}
			}
		}
	}
	#endregion
	
	#region 玩家下注
	/// <summary>
	/// 重新登录的玩家的下注筹码显示
	/// </summary>
	/// <param name="iClientIndex"></param>
	/// <param name="betMoney"></param>
	public void AgainLoginPlayerBet(int iClientIndex, int betMoney)
	{
		// Recreates a player's bet chips at once on the bet spots, appending them to
		// playerBetMoney so betNormalPointOver can later sweep them into the pot.
		NGUILogger.Log("AgainLoginPlayerBet" + iClientIndex + "," + betMoney);
		if (playerBetMoney[iClientIndex] == null)
		{
			playerBetMoney[iClientIndex] = new List<GameObject>();
		}
		
		GameObject playerBetPoint = GameObject.Find("player_bet_point_" + iClientIndex);
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("player_bet_point_" + iClientIndex);
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		List<int> moneyList = GetMoneyList(betMoney);
		
		Vector3 p = Vector3.zero;
		for(int i=0; i<moneyList.Count; i++)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			for(int j=0; j<moneyList[i]; j++)
			{
				GameObject chip = (GameObject)Instantiate(objPrefabClip);
				
				int tmpPos=0;
				// Positions come from the shared playBetChipNum counters, so these chips stack on
				// top of any already placed for that player.
				p = getPlayBetPos(iClientIndex, out tmpPos);
				chip.GetComponent<Chip>().tempBetPos = tmpPos;
				
				// Index 1 is the local player, whose chips use scale 1.2 as on the stacks; other
				// seats use 1.1.
				if (iClientIndex == 1)
				{
					chip.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				}
				else
				{
					chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				}
				chip.transform.parent = playerBetPoint.transform;
				chip.transform.position = p;
				chip.AddComponent<ChipCollider>();
				chip.GetComponent<Chip>().Init(chipValue);
				playerBetMoney[iClientIndex].Add(chip);
			}
		}
	}
	#endregion
	
	#region AgainLoginPlayerBet By KeyValue
	/// <summary>
	/// 重新登陆的玩家下注
	/// </summary>
	private void AgainLoginPlayerBet(int betMoney, string key)
	{
		// Rebuilds one of the local player's table lists named by key and snaps it to its spot; a
		// new container is created here even if one with that name exists, and the list under key
		// is replaced.
		GameObject playerBetPoint = new GameObject(key);
		playerBetPoint.transform.parent = this.gameObject.transform;
		playerBetPoint.transform.position = Vector3.zero;
		
		List<int> moneyList = GetMoneyList(betMoney);
		
		// Chips are created at chip_pos_1 first; the loop further down places them on their target
		// stack.
		Vector3 startPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1");
		
		List<GameObject> tempList = new List<GameObject>();
		objChipList[key] = new List<GameObject>();
		for(int i=0; i<moneyList.Count; i++)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			for(int j=0; j<moneyList[i]; j++)
			{
				GameObject chip = (GameObject)Instantiate(objPrefabClip);
				chip.transform.parent = playerBetPoint.transform;
				chip.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				chip.transform.position = new Vector3(startPos.x + Random.Range(-0.25f, 0.25f), 
				                                      startPos.y + j * (chip.transform.localScale.x * 0.3f), 
				                                      startPos.z);
				chip.GetComponent<Chip>().Init(chipValue);
				tempList.Add(chip);
				objChipList[key].Add(chip);
			}
		}
		
		// The key's bet type picks the target position and which betMoneys entry grows: 0 for
		// BeforeBet, 1 for MosaicBet, 2 for AfterBet. A key matching none keeps Vector3.zero and
		// adds to no entry, while iBuffB1 is still reduced.
		Vector3 ioPos = Vector3.zero;
		if (key.IndexOf("Player_1_BeforeBet_Chip") != -1)
		{
			ioPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "before_bet_chip_pos_1");
		}
		else if (key.IndexOf("Player_1_MosaicBet_Chip") != -1)
		{
			ioPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "mosaic_bet_chip_pos_1");
		}
		else if (key.IndexOf("Player_1_AfterBet_Chip") != -1)
		{
			ioPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "after_bet_chip_pos_1");
		}
		
		for(int i=0; i<tempList.Count; i++)
		{
			if (key.IndexOf("Player_1_BeforeBet_Chip") != -1)
			{
				GameInfo.GetInstance().betMoneys[0] += tempList[i].GetComponent<Chip>().chipValue;
			}
			else if (key.IndexOf("Player_1_MosaicBet_Chip") != -1)
			{
				GameInfo.GetInstance().betMoneys[1] += tempList[i].GetComponent<Chip>().chipValue;
			}
			else if (key.IndexOf("Player_1_AfterBet_Chip") != -1)
			{
				GameInfo.GetInstance().betMoneys[2] += tempList[i].GetComponent<Chip>().chipValue;
			}
			
			GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 -= tempList[i].GetComponent<Chip>().chipValue;
			// Chips stack 0.3 apart in list order; nowPos is set too, so hover resets return them
			// to this spot.
			Vector3 endPos = new Vector3(ioPos.x, ioPos.y + i * 0.3f, ioPos.z);
			
			tempList[i].transform.position = endPos;
			tempList[i].GetComponent<Chip>().nowPos = endPos;
		}
	}
	#endregion
	#endregion
	
	#region 玩家下注
	/// <summary>
	/// In bout 0 the same amount is shown twice, once flying to the BeforeBet spot and once to the
	/// MosaicBet spot; in any other bout it goes to the AfterBet spot.
	/// </summary>
	public void PlayerBet(int iClientIndex, int betMoney, int iBoutNum)
	{
		if (iBoutNum == 0)
		{
			PlayerBet(iClientIndex, betMoney, "Player_" + iClientIndex + "_BeforeBet_Chip");
			PlayerBet(iClientIndex, betMoney, "Player_" + iClientIndex + "_MosaicBet_Chip");
		}
		else
		{
			PlayerBet(iClientIndex, betMoney, "Player_" + iClientIndex + "_AfterBet_Chip");
		}
	}
	
	/// <summary>
	/// Creates the chips at the player's chip_pos and flies them over 0.4 s to the bet-type
	/// position, passing through chip_move_bet_hight_pos_ for that player. The chips are kept in no
	/// list, and each call adds another container with this key's name.
	/// </summary>
	private void PlayerBet(int iClientIndex, int betMoney, string key)
	{
		GameObject playerBetPoint = new GameObject(key);
		playerBetPoint.transform.parent = this.gameObject.transform;
		playerBetPoint.transform.position = Vector3.zero;
		
		List<int> moneyList = GetMoneyList(betMoney);
		
		Vector3 startPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_" + iClientIndex);
		Vector3 highPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_move_bet_hight_pos_" + iClientIndex);
		
		List<GameObject> tempList = new List<GameObject>();
		for(int i=0; i<moneyList.Count; i++)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			for(int j=0; j<moneyList[i]; j++)
			{
				GameObject chip = (GameObject)Instantiate(objPrefabClip);
				chip.transform.parent = playerBetPoint.transform;
				// Chips of one denomination stack 0.3 apart with up to 0.05 of sideways jitter;
				// the height starts again at zero for each denomination.
				chip.transform.position = new Vector3(startPos.x + Random.Range(-0.05f, 0.05f), 
				                                      startPos.y + j * 0.3f, 
				                                      startPos.z);
				chip.GetComponent<Chip>().Init(chipValue);
				tempList.Add(chip);
			}
		}
		
		Vector3 ioPos = Vector3.zero;
		if (key.IndexOf("Player_" + iClientIndex + "_BeforeBet_Chip") != -1)
		{
			ioPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "before_bet_chip_pos_" + iClientIndex);
		}
		else if (key.IndexOf("Player_" + iClientIndex + "_MosaicBet_Chip") != -1)
		{
			ioPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "mosaic_bet_chip_pos_" + iClientIndex);
		}
		else if (key.IndexOf("Player_" + iClientIndex + "_AfterBet_Chip") != -1)
		{
			ioPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "after_bet_chip_pos_" + iClientIndex);
		}
		
		// Chip i, counted across all denominations, sits at height i × 0.3 both at the midpoint
		// and at the target, so the stack arrives in creation order.
		for(int i=0; i<tempList.Count; i++)
		{
			List<Vector3> path = new List<Vector3>();
			path.Add(tempList[i].transform.position);
			path.Add(new Vector3(highPos.x, highPos.y + i * 0.3f, highPos.z));
			path.Add(new Vector3(ioPos.x, ioPos.y + i * 0.3f, ioPos.z));
			MoveChip(tempList[i], path, 0.4f);
		}
	}
	#endregion
	
	#region MouseEnter
	private void MouseEnterChipHandler(GameObject vo)
	{}
	#endregion
	
	#region MouseExit
	private void MouseExitChipHandler(GameObject vo)
	{}
	#endregion
	#region 赢家筹码结束动画
	/// <summary>
	/// Lays out winnings over total_bet_chip_pos_0 to 2: positions 0 and 1 take up to totalCount /
	/// 3 chips each, and position 2 takes the rest. E.g. totalCount 7 gives a limit of 2, so chips
	/// 1–2 go to 0, chips 3–4 to 1 and chips 5–7 to 2. With fewer than three chips the limit is 0
	/// and all go to 2. The position index and height index are stored on the chip.
	/// </summary>
	private Vector3 getWinChipPos(int index, int totalCount, GameObject chip)
	{
		Vector3 p =  new Vector3();
		
		int totalCnt = totalCount/3;
		
		if (playWinChipNum[index] == null)
		{
			playWinChipNum[index] = new List<int>();
			playWinChipNum[index].Add(0);
			playWinChipNum[index].Add(0);
			playWinChipNum[index].Add(0);
		}
		
		for(int i=0; i<3; i++)
		{
			if(i == 2)
			{
				p = allChipPos["total_bet_chip_pos_" + i];
				// Heights step 0.33 per chip (0.3 × 1.1).
				p.y += playWinChipNum[index][i] * 0.3f * 1.1f;
				chip.GetComponent<Chip>().tempBetPos = i;
				chip.GetComponent<Chip>().tempHighPos = playWinChipNum[index][i];
				playWinChipNum[index][i]++;
				break;
			}
			
			if (playWinChipNum[index][i] >= totalCnt)
			{
				continue;
			}
			
			if (playWinChipNum[index][i] < totalCnt)
			{
				p = allChipPos["total_bet_chip_pos_" + i];
				p.y += playWinChipNum[index][i] * 0.3f * 1.1f;
				chip.GetComponent<Chip>().tempBetPos = i;
				chip.GetComponent<Chip>().tempHighPos = playWinChipNum[index][i];
				playWinChipNum[index][i]++;
				break;
			}
		}
		
		// Up to 0.25 of random horizontal offset, added after the place is chosen.
		p.x += Random.Range(-0.25f, 0.25f);
		
		return p;
	}
	
	/// <summary>
	/// Returns the bet-spot position for a player and spot at the given stack height; the local
	/// player (index 1) steps 0.36 per chip, others 0.3.
	/// </summary>
	private Vector3 getEndWinChipPos(int index, int tempPos, int tempHigh)
	{
		Vector3 p =  new Vector3();
		
		p = allChipPos["bet_chip_pos_" + index + "_" + tempPos];
		
		p.x += Random.Range(-0.25f, 0.25f);
		
		if (index == 1)
		{
			p.y += tempHigh * 0.3f * 1.2f;
		}
		else
		{
			p.y += tempHigh * 0.3f;
		}
		
		return p;
	}
	#endregion
	
	/// <summary>
	/// 清理桌面上所有的筹码
	/// </summary>
	public void clearAllBetChips()
	{
		// Destroys the pot container together with its chip children, forgets the pot chips and
		// makes all fifteen slots unclaimed again; the bet-spot and win counters are not touched.
		GameObject going = GameObject.Find("all_bet_money");
		if (going != null)
		{
			going.transform.parent = null;
			GameObject.DestroyObject(going);
			going = null;
		}
		allChipsList.Clear();
		InitAllBetChips();
	}
	#region 自己输的筹码结束动画
	/// <summary>
	/// 玩家输的筹码
	/// </summary>
	/// <param name="iClientIndex"></param>
	/// <param name="betMoney"></param>
	public void MeLoseChips(int iClientIndex, int betMoney)
	{
		// The local player's losing chips go to the pot. They are taken from the stacks when these
		// can cover betMoney, otherwise created at the stack positions; either way each chip gets
		// a pot slot and joins allChipsList.
		GameObject playerBetPoint = GameObject.Find("all_bet_money");
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("all_bet_money");
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		Vector3 endPos = new Vector3();
		
		List<int> moneyList = GetMoneyList(betMoney);
		// On success the chips come from objTempChipList as filled by GetCallMoney; they shrink to
		// the pot scale of 1.1 and lose their ChipCollider.
		if (GetCallMoney(moneyList, 1))
		{
			for(int i=0; i<objTempChipList.Count; i++)
			{
				objTempChipList[i].transform.parent = playerBetPoint.transform;
				
				allChipsList.Add(objTempChipList[i]);
				
				int index = 0;
				endPos = getAllBetChipPos(objTempChipList[i].GetComponent<Chip>().chipValue, out index);
				Vector3 highPos = getHighChipPos(objTempChipList[i].transform.position, endPos);
				List<Vector3> path = new List<Vector3>();
				path.Add(objTempChipList[i].transform.position);
				path.Add(highPos);
				path.Add(endPos);
				float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
				MoveChip(objTempChipList[i], path, time);
				RotateChip(objTempChipList[i], new Vector3(0, 0, 0f), 0.2f);
				ScaleCard(objTempChipList[i], new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
				RemoveChipCollider(objTempChipList[i]);
			}
		}
		else
		{
			// Fallback: new chips start at the stack position for their value, 0.3 apart with 0.1
			// of jitter, and fly for 0.5 s.
			moneyList =  GetMoneyList(betMoney);
			for(int i=0; i<moneyList.Count; i++)
			{
				if (moneyList[i] == 0)
				{
					continue;
				}
				int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
				Vector3 p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue);
				if (GameInfo.GetInstance().m_TableItem.iRoomType == 6)
				{
					p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue / 10);
				}
				
				for(int j=0; j<moneyList[i]; j++)
				{
					GameObject chip = (GameObject)Instantiate(objPrefabClip);
					chip.transform.parent = playerBetPoint.transform;
					chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					chip.transform.position = new Vector3(p.x + Random.Range(-0.1f, 0.1f), 
					                                      p.y + j * 0.3f, 
					                                      p.z);
					chip.GetComponent<Chip>().Init(chipValue);
					
					allChipsList.Add(chip);
					
					int index = 0;
					endPos = getAllBetChipPos(chipValue, out index);
					Vector3 highPos = getHighChipPos(chip.transform.position, endPos);
					List<Vector3> path = new List<Vector3>();
					path.Add(chip.transform.position);
					path.Add(highPos);
					path.Add(endPos);
					MoveChip(chip, path, 0.5f);
					RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
				}
			}
		}
	}

	#endregion
	
	#region 别人输的筹码结束动画
	/// <summary>
	/// 玩家输的筹码
	/// </summary>
	/// <param name="iClientIndex"></param>
	/// <param name="betMoney"></param>
	public void PlayerLoseChips(int iClientIndex, int betMoney)
	{
		// Chips for another player's loss are created at that player's chip_pos and fly to pot
		// slots in 0.5 s; they get a ChipCollider with no handlers attached.
		GameObject playerBetPoint = GameObject.Find("all_bet_money");
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("all_bet_money");
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		Vector3 endPos = new Vector3();
		
		List<int> moneyList =  GetMoneyList(betMoney);
		
		Vector3 p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_" + iClientIndex);
		for(int i=0; i<moneyList.Count; i++)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			
			for(int j=0; j<moneyList[i]; j++)
			{
				GameObject chip = (GameObject)Instantiate(objPrefabClip);
				chip.transform.parent = playerBetPoint.transform;
				chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				chip.transform.position = new Vector3(p.x + Random.Range(-0.25f, 0.25f), 
				                                      p.y + j * 0.3f, 
				                                      p.z);
				chip.AddComponent<ChipCollider>();
				chip.GetComponent<Chip>().Init(chipValue);
				
				allChipsList.Add(chip);
				
				int index = 0;
				endPos = getAllBetChipPos(chipValue, out index);
				Vector3 highPos = getHighChipPos(chip.transform.position, endPos);
				List<Vector3> path = new List<Vector3>();
				path.Add(chip.transform.position);
				path.Add(highPos);
				path.Add(endPos);
				MoveChip(chip, path, 0.5f);
				RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
			}
		}
	}
	
	#endregion
	
	#region 赢家结束动画
	/// <summary>
	/// 筹码向前移动
	/// </summary>
	/// <param name="iClientIndex"></param>
	/// <param name="iMoney"></param>
	public void GetWinChips(int iClientIndex, int iMoney)
	{
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		
		NGUILogger.Log("winchips:pNode.iMoneyResult + pNode.iTotalBetMoney:", iClientIndex, iMoney);
		//获取筹码数量列表
		List<int> moneyList = GetMoneyList(iMoney);
		
		// Winnings are drawn from pot chips when the pot holds enough of the needed values
		// (GetCallMoney type 2); otherwise new chips are created on the win layout.
		if (GetCallMoney(moneyList, 2))
		{
			string endChipKey = "win_chip_" + iClientIndex;
			GameObject endChip = GameObject.Find(endChipKey);
			if (endChip == null)
			{
				endChip = new GameObject(endChipKey);
				endChip.transform.parent = this.gameObject.transform;
				endChip.transform.position = Vector3.zero;
				objChipList[endChipKey] = new List<GameObject>();
			}
			
			for(int i=0; i<objTempChipList.Count; i++)
			{
				GameObject tmpChip = objTempChipList[i];
				objTempChipList[i].transform.parent = endChip.transform;
				objChipList[endChipKey].Add(tmpChip);
				// Removed from allChipsList so a later draw cannot pick the same chip; it now
				// belongs to win_chip_N.
				allChipsList.Remove(tmpChip);

				int tempPos = 0;
				// Winnings land on the winner's bet spots through getPlayBetPos, sharing the
				// counters with that player's bets.
				Vector3 endPos = getPlayBetPos(iClientIndex, out tempPos);
				Vector3 highPos = getHighChipPos(tmpChip.transform.position, endPos);
				List<Vector3> path = new List<Vector3>();
				path.Add(tmpChip.transform.position);
				path.Add(highPos);
				path.Add(endPos);
				float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
				MoveChip(tmpChip, path, time);
				RotateChip(tmpChip, new Vector3(0f, 0, 0f), 0.2f);
				
				// Scale 1.2 for the local player matches the stack chips; other players' chips go
				// to 1.
				if (iClientIndex == 1)
				{
					ScaleCard(tmpChip, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
				}
				else
				{
					ScaleCard(tmpChip, new Vector3(1f, 1f, 1f), 0.2f);
				}
			}
		}
		else
		{
			moneyList = GetMoneyList(iMoney);
			// Denominations whose value is above the largest one still in the pot are broken by
			// ResetMoneyList into ten times as many of the next smaller one. The created chips
			// then use no value bigger than those in the pot, as long as a smaller denomination
			// exists.
			int maxChipValue = GetMaxChipValue();
			
			ResetMoneyList(ref moneyList, maxChipValue);
			// totalCnt is the number of chips to create; getWinChipPos uses it to split them
			// across three positions.
			int totalCnt = 0;
			for(int i=0; i<moneyList.Count; i++)
			{
				totalCnt += moneyList[i];
			}
			
			for(int i=0; i<moneyList.Count; i++)
			{
				if (moneyList[i] == 0)
				{
					continue;
				}
				
				int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
				objTempChipList = new List<GameObject>();
				string endChipKey = "win_chip_" + iClientIndex;
				GameObject endChip = GameObject.Find(endChipKey);
				if (endChip == null)
				{
					endChip = new GameObject(endChipKey);
					endChip.transform.parent = this.gameObject.transform;
					endChip.transform.position = Vector3.zero;
					objChipList[endChipKey] = new List<GameObject>();
				}
				
				for(int j=0; j<moneyList[i]; j++)
				{
					GameObject chip = (GameObject)Instantiate(objPrefabClip);
					chip.transform.parent = endChip.transform;
					chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					// Each chip starts on the win layout and then flies to the bet spots; MoveChip
					// records the bet spot as nowPos.
					chip.transform.position =  getWinChipPos(iClientIndex, totalCnt, chip);
					
					chip.GetComponent<Chip>().Init(chipValue);
					chip.GetComponent<Chip>().SetMeshCollider(false);
					objChipList[endChipKey].Add(chip);
					
					int tempPos = 0;
					Vector3 endPos = getPlayBetPos(iClientIndex, out tempPos);
					Vector3 highPos = getHighChipPos(chip.transform.position, endPos);
					List<Vector3> path = new List<Vector3>();
					path.Add(chip.transform.position);
					path.Add(highPos);
					path.Add(endPos);
					float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
					MoveChip(chip, path, time);
					RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
					
					if (iClientIndex == 1)
					{
						ScaleCard(chip, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
					}
					else
					{
						ScaleCard(chip, new Vector3(1f, 1f, 1f), 0.2f);
					}
				}
			}
		}
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}
	

	/// <summary>
	/// 获得结束时最大的筹码值
	/// </summary>
	/// <returns></returns>
	private int GetMaxChipValue()
	{
		// Walks values from chip_value_4 down and returns the first one found in the pot. The
		// starting 100 is always overwritten, so an empty pot yields chip_value_0.
		int chipValue = 100;
		for(int i=4; i>=0; i--)
		{
			chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			for(int j=allChipsList.Count - 1; j>=0; j--)
			{
				if (allChipsList[j].GetComponent<Chip>().chipValue == chipValue)
				{
					return chipValue;
				}
			}
		}
		
		return chipValue;
	}

	/// <summary>
	/// 自己获得筹码随机抖动
	/// </summary>
	public void MeGetWinChipsOver()
	{
		// Moves the local player's won chips from win_chip_1 onto the tops of their denomination
		// stacks, creating a stack container and list when none is found.
		string keyMain = "win_chip_1";
		GameObject wGo = GameObject.Find(keyMain);
		if (wGo == null)
		{
			return;
		}
		
		// The chips are copied first, because the loop removes them from the win_chip_1 list.
		objTempChipList = new List<GameObject>();
		if (objChipList[keyMain] == null)
		{
			return;
		}
		for(int i=0; i<objChipList[keyMain].Count; i++)
		{
			objTempChipList.Add(objChipList[keyMain][i]);
		}
		
		for(int i=0; i<objTempChipList.Count; i++)
		{
			string key = objTempChipList[i].GetComponent<Chip>().chipValue.ToString();
			
			Vector3 gp = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + key);
			if (GameInfo.GetInstance().m_TableItem.iRoomType == 6)
			{
				gp = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + int.Parse(key) / 10);
			}
			
			GameObject going = GameObject.Find(key);
			if (going == null)
			{
				going = new GameObject(key);
				going.transform.parent = this.gameObject.transform;
				going.transform.position = Vector3.zero;
				objChipList[key] = new List<GameObject>();
			}

			objChipList[keyMain].Remove(objTempChipList[i]);
			objTempChipList[i].transform.parent = going.transform;
			objChipList[key].Add(objTempChipList[i]);
			
			// The landing height is the chip's index in its stack times 0.3 of its x scale; at
			// scale 1.2 that is 0.36 per chip, matching AddPlayerChip. E.g. landing as the fourth
			// chip gives 3 × 0.36 = 1.08 above the stack position.
			Vector3 endPos = new Vector3(gp.x + Random.Range(-0.25f, 0.25f), 
			                             gp.y + (objChipList[key].Count - 1) * (objTempChipList[i].transform.localScale.x * 0.3f), 
			                             gp.z);
			
			Vector3 highPos = getHighChipPos(objTempChipList[i].transform.position, endPos);
			List<Vector3> path = new List<Vector3>();
			path.Add(objTempChipList[i].transform.position);
			path.Add(highPos);
			path.Add(endPos);
			float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
			MoveChip(objTempChipList[i], path, time);
			RotateChip(objTempChipList[i], new Vector3(0, 0, 0f), 0.2f);
		}
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}
	
	/// <summary>
	/// 玩家赢得的筹码直接飞到下注处
	/// </summary>
	public void GetWinChipsOver(int iClientIndex)
	{
		GameObject wGo = GameObject.Find("win_chip_" + iClientIndex);
		if (wGo == null)
		{
			return;
		}
		
		// The whole win_chip container is moved, not each chip. Its target is chip_pos minus
		// bet_chip_pos_N_0, so a child chip that sat on bet spot 0 ends at the player's chip_pos.
		// E.g. bet spot (2,0,1) and chip_pos (5,0,3) move the container from (0,0,0) to (3,0,2).
		Vector3 tempPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "bet_chip_pos_" + iClientIndex + "_0");
		Vector3 endPos = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_" + iClientIndex);
		endPos.x -= tempPos.x;
		endPos.y -= tempPos.y;
		endPos.z -= tempPos.z;
		Vector3 highPos = getHighChipPos(wGo.transform.position, endPos);
		List<Vector3> path = new List<Vector3>();
		path.Add(wGo.transform.position);
		path.Add(highPos);
		path.Add(endPos);
		
		float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
		// MoveChipByPath is used because MoveChip would read a Chip component that a container
		// made with new GameObject does not carry.
		MoveChipByPath(wGo, path, time);
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}
	
	/// <summary>
	/// 移除赢家筹码
	/// </summary>
	/// <param name="iClientIndex"></param>
	public void RemovePlayerGetChip(int iClientIndex)
	{
		// Destroys a player's win container with its chips and drops its list key; returns quietly
		// when no such container is found.
		GameObject wGo = GameObject.Find("win_chip_" + iClientIndex);
		if (wGo == null)
		{
			return;
		}
		
		wGo.transform.parent = null;
		GameObject.DestroyObject(wGo);
		wGo = null;
		objChipList.Remove("win_chip_" + iClientIndex);
	}
	#endregion
	
	#region 用于机器发牌后筹码显示
	/// <summary>
	/// Reports the local player's bet to GameController after detaching the before-bet chips from
	/// hover events. bePassPlay is 1 when iBuffB1 is zero or less. With a positive main point and a
	/// bet above it, callNum is the excess and bePushPlay is 1: main point 200 and bet 500 give
	/// 300. With main point 0 and a bet of at least iBasePoint, callNum is the whole bet: base 100
	/// and bet 150 give 150. Otherwise callNum stays 0.
	/// </summary>
	private void HandleDetermineBet()
	{
		//将下面的移除监听
		RemoveChipCollider("Player_1_BeforeBet_Chip");

		int callNum = 0; 
		sbyte bePassPlay = 0;
		sbyte bePushPlay = 0;
		LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
		if (pNode.iBuffB1 <= 0)
		{
			bePassPlay = 1;
		}
		
		if ((pNode.iMainPoint > 0) && (pNode.iBetMoney > pNode.iMainPoint))
		{
			callNum = pNode.iBetMoney - pNode.iMainPoint;
			bePushPlay = 1;
		}
		
		if (pNode.iMainPoint == 0 && pNode.iBetMoney >= GameInfo.GetInstance().m_TableItem.iBasePoint)
		{
			callNum = pNode.iBetMoney - pNode.iMainPoint;
		}
		
		GameController.GetInstance().DetermineBet(callNum, bePushPlay, bePassPlay);
	}
	
	/// <summary>
	/// Rebuilds every denomination stack from iBuffB1, floored at 0. GetMoneyList splits the amount
	/// and ResetMoneyList breaks larger chips so small counts get more chips. E.g. 320 splits to
	/// [2,3,0,0,0] and becomes [12,2,0,0,0]. Each stack is then recreated by AddPlayerChip(value,
	/// count).
	/// </summary>
	public void AddPlayerChip()
	{
		int moneyRest = GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1;
		
		if (moneyRest < 0)
		{
			moneyRest = 0;
		}
		List<int> moneyList = GetMoneyList(moneyRest);
		ResetMoneyList(ref moneyList);
		for(int i=0; i<moneyList.Count; i++)
		{
			AddPlayerChip(ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i), moneyList[i]);
		}

	}
	
	/// <summary>
	/// Destroys any container named by the value and builds a new stack of chipNum chips; a count
	/// of 0 leaves an empty list under that key. Earlier references to that value's chips and list
	/// are replaced, not updated.
	/// </summary>
	private void AddPlayerChip(int chipValue, int chipNum)
	{
		GameObject changeChip = GameObject.Find(chipValue.ToString());
		if (changeChip != null)
		{
			changeChip.transform.parent = null;
			GameObject.DestroyObject(changeChip);
			changeChip = null;
		}
		
		if (chipNum == 0)
		{
			objChipList[chipValue.ToString()] = new List<GameObject>();
			return;
		}
		
		changeChip = new GameObject(chipValue.ToString());
		changeChip.transform.parent = this.gameObject.transform;
		changeChip.transform.position = Vector3.zero;
		objChipList[chipValue.ToString()] = new List<GameObject>();
		for(int j=0; j<chipNum; j++)
		{
			GameObject chip = (GameObject)Instantiate(objPrefabClip);
			chip.transform.parent = changeChip.transform;
			chip.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			chip.AddComponent<ChipCollider>();
			// Each stack chip gets hover and click handlers here; RemoveChipCollider takes them
			// off again when the chip goes to the table.
			chip.GetComponent<ChipCollider>().MouseDownEvent += MouseDownHandler;
			chip.GetComponent<ChipCollider>().MouseEnterEvent += MouseEnterHandler;
			chip.GetComponent<ChipCollider>().MouseExitEvent += MouseExitHandler;
			
			if (GameInfo.GetInstance().m_TableItem.iRoomType == 6)
			{
				chip.transform.position = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue / 10);
			}
			else
			{
				chip.transform.position = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue);
			}
			
			// Stack height is 0.36 per chip, with up to 0.25 of horizontal jitter.
			chip.transform.position = new Vector3(chip.transform.position.x + Random.Range(-0.25f, 0.25f), 
			                                      chip.transform.position.y + j * 0.36f, 
			                                      chip.transform.position.z);

			chip.GetComponent<Chip>().Init(chipValue);
			// SetMeshCollider is true only for the top chip, the same rule ResetUpChipMeshCollider
			// restores later.
			if (j == chipNum - 1)
			{
				chip.GetComponent<Chip>().SetMeshCollider(true);
			}
			else
			{
				chip.GetComponent<Chip>().SetMeshCollider(false);
			}
			objChipList[chipValue.ToString()].Add(chip);

		}
	}
	#endregion

	
	/// <summary>
	/// Clears the ifMouseDown flag that makes both hover handlers return early.
	/// </summary>
	private void ResetIfMouseDown()
	{
		GameInfo.GetInstance().ifMouseDown = false;
	}
	#region Mouse Down
	private void MouseDownHandler(GameObject vo)
	{
	}
	#endregion
	
	/// <summary>
	/// 修改上面的筹码碰撞
	/// </summary>
	private void ResetUpChipMeshCollider()
	{
		// Applies the top-chip-only SetMeshCollider rule to every list in objChipList, including
		// the table keys; null chips are skipped.
		foreach(string key in objChipList.Keys)
		{
			for(int i=0; i<objChipList[key].Count; i++)
			{
				if (objChipList[key][i] == null)
				{
					continue;
				}
				if (i == objChipList[key].Count - 1)
				{
					objChipList[key][i].GetComponent<Chip>().SetMeshCollider(true);
				}
				else
				{
					objChipList[key][i].GetComponent<Chip>().SetMeshCollider(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Both variants move objTempChipList from the chipValue stack to the local player's before-bet
	/// spot.
	/// </summary>
	private void MouseAutoDownChipHandler(string chipValue)
	{
		MouseDownChipHandler(chipValue, "Player_1_BeforeBet_Chip");
	}
	
	private void MouseDownChipHandler(string chipValue)
	{
		MouseDownChipHandler(chipValue, "Player_1_BeforeBet_Chip");
	}
	
	#region 下注
	/// <summary>
	/// Commits the chips on the before-bet spot: they are appended to playerBetMoney[1], from where
	/// betNormalPointOver can sweep them into the pot, and the before-bet list is emptied so
	/// PassHandler no longer returns them. The chip objects themselves do not move.
	/// </summary>
	public void sureBet()
	{
		string beforeResult = "Player_1_BeforeBet_Chip";
		
		if (playerBetMoney[1] == null)
		{
			playerBetMoney[1] = new List<GameObject>();
		}
		
		if (!objChipList.ContainsKey(beforeResult) || (objChipList[beforeResult] == null))
		{
			return;
		}
		
		for(int i=0; i<objChipList[beforeResult].Count; i++)
		{
			playerBetMoney[1].Add(objChipList[beforeResult][i]);
		}
		
		objChipList[beforeResult] = new List<GameObject>();
		NGUILogger.Log("sureBet!!!!");
	}

	/// <summary>
	/// Moves each chip in objTempChipList from the chipValue stack to the key list and a bet spot,
	/// adding its value to iBetMoney and taking it from iBuffB1. objTempChipList must already hold
	/// chips of that stack, and objChipList[chipValue] must exist.
	/// </summary>
	private void MouseDownChipHandler(string chipValue, string key)
	{
		// The container is found by name and created with an empty list if not found; the second
		// check also creates the list when the container exists but the key does not.
		GameObject beforeBetChip = GameObject.Find(key);
		if (beforeBetChip == null)
		{
			beforeBetChip = new GameObject(key);
			beforeBetChip.transform.parent = this.gameObject.transform;
			beforeBetChip.transform.position = Vector3.zero;
			objChipList[key] = new List<GameObject>();
		}
		
		Vector3 endPos = Vector3.zero;
		
		if (!objChipList.ContainsKey(key) || (objChipList[key] == null))
		{
			objChipList[key] = new List<GameObject>();
		}
		
		//将下面的筹码添加到上面去
		for(int i=0; i<objTempChipList.Count; i++)
		{
			objChipList[chipValue].Remove(objTempChipList[i]);
			objTempChipList[i].transform.parent = beforeBetChip.transform;
			objChipList[key].Add(objTempChipList[i]);
			GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney += objTempChipList[i].GetComponent<Chip>().chipValue;
			GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 -= objTempChipList[i].GetComponent<Chip>().chipValue;
			
			int tempPos=0;
			endPos = getPlayBetPos(1, out tempPos);
			objTempChipList[i].GetComponent<Chip>().tempBetPos = tempPos;
			
			Vector3 highPos = getHighChipPos(objTempChipList[i].transform.position, endPos);
			List<Vector3> path = new List<Vector3>();
			path.Add(objTempChipList[i].transform.position);
			path.Add(highPos);
			path.Add(endPos);
			float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
			MoveChip(objTempChipList[i], path, time);
			RotateChip(objTempChipList[i], new Vector3(0f, 0, 0f), 0.2f);
		}
	}
	
	
	/// <summary>
	/// Reverses MouseDownChipHandler for each chip in objTempChipList: frees its bet-spot place,
	/// moves it from the key list back onto its denomination stack, and moves its value from
	/// iBetMoney back to iBuffB1.
	/// </summary>
	private void MouseDownBetChipHandler(string key)
	{
		for(int i=0; i<objTempChipList.Count; i++)
		{
			string chipValue = objTempChipList[i].GetComponent<Chip>().chipValue.ToString();
			
			int tempPos = objTempChipList[i].GetComponent<Chip>().tempBetPos;
			// Frees one place on the spot the chip used, floored at 0; requires playBetChipNum[1],
			// which getPlayBetPos(1) creates. Chips still on that spot keep their positions.
			playBetChipNum[1][tempPos]--;
			if (playBetChipNum[1][tempPos] < 0)
			{
				playBetChipNum[1][tempPos] = 0;
			}
			
			// Room type 6 uses the chip value divided by ten in the key, as elsewhere in this
			// class.
			Vector3 gp = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue);
			if (GameInfo.GetInstance().m_TableItem.iRoomType == 6)
			{
				gp = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + int.Parse(chipValue) / 10);
			}
			
			GameObject going = GameObject.Find(chipValue);
			if (going == null)
			{
				going = new GameObject(chipValue);
				going.transform.parent = this.gameObject.transform;
				going.transform.position = Vector3.zero;
				objChipList[chipValue] = new List<GameObject>();
			}
			
			objChipList[key].Remove(objTempChipList[i]);
			GameInfo.GetInstance().m_SelfPlayerNode.iBetMoney -= objTempChipList[i].GetComponent<Chip>().chipValue;
			GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 += objTempChipList[i].GetComponent<Chip>().chipValue;
			objTempChipList[i].transform.parent = going.transform;
			objChipList[chipValue].Add(objTempChipList[i]);
			
			// Lands on the new top of the stack, using the same height formula as
			// MeGetWinChipsOver.
			Vector3 endPos = new Vector3(gp.x + Random.Range(-0.25f, 0.25f), 
			                             gp.y + (objChipList[chipValue].Count - 1) * (objTempChipList[i].transform.localScale.x * 0.3f), 
			                             gp.z);
			
			Vector3 highPos = getHighChipPos(objTempChipList[i].transform.position, endPos);
			List<Vector3> path = new List<Vector3>();
			path.Add(objTempChipList[i].transform.position);
			path.Add(highPos);
			path.Add(endPos);
			float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
			MoveChip(objTempChipList[i], path, time);
			RotateChip(objTempChipList[i], new Vector3(0f, 0, 0f), 0.2f);
		}

		
	}
	#endregion
	
	
	#region MouseEnter	当前下注的金额
	/// <summary>
	/// Hovering a chip lifts it and every chip above it. Chips below the hovered index settle to
	/// nowPos with flat rotation, while chips from the hovered one upward rise 0.5 and tilt to
	/// (340,0,10), and every other list is settled. Input is ignored while a message box is shown,
	/// the mouse is down or AutoBet runs.
	/// </summary>
	private void MouseEnterHandler(GameObject vo)
	{
		if (CMsgBox.sharedInst().IsVisible())
		{
			return;
		}
		if (GameInfo.GetInstance().ifMouseDown)
		{
			return;
		}
		if (GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
		foreach(string key in objChipList.Keys)
		{
			int index = objChipList[key].IndexOf(vo);
			if (index == -1)
			{
				ResetChipPos(objChipList[key]);
			}
			else
			{
				// The selection key is cleared on enter; MouseExitHandler sets it again, and only
				// then does Update start watching the pointer.
				GameInfo.GetInstance().szChipValue = string.Empty;
				int moneyValue = 0;
				for(int i=0; i<objChipList[key].Count; i++)
				{
					if (i == index)
					{
						GameInfo.GetInstance().objSelectChip = objChipList[key][index];
						// The sound plays when the hovered chip is still near flat (x below 10
						// degrees), that is, on the first lift.
						if (GameInfo.GetInstance().objSelectChip.transform.rotation.eulerAngles.x < 10f)
						{
							SoundFactory.GetInstance().Play(SoundFactory.SELECT_CHIPS);
						}
					}
					if (i < index)
					{
						// A lower chip tilted to 340 reads above 330, so the sound also plays when
						// a lifted chip drops back.
						if (objChipList[key][i].transform.rotation.eulerAngles.x > 330f)
						{
							SoundFactory.GetInstance().Play(SoundFactory.SELECT_CHIPS);
						}
						// The single-point MoveChip leaves nowPos as it is, so lifts do not change
						// the rest positions.
						MoveChip(objChipList[key][i], objChipList[key][i].GetComponent<Chip>().nowPos, 0.2f);
						RotateChip(objChipList[key][i], new Vector3(0f, 0, 0f), 0.2f);
					}
					else
					{
						Vector3 p = objChipList[key][i].GetComponent<Chip>().nowPos;
						MoveChip(objChipList[key][i], new Vector3(p.x, p.y + 0.5f, p.z), 0.2f);
						RotateChip(objChipList[key][i], new Vector3(340, 0, 10), 0.2f);
						moneyValue += objChipList[key][i].GetComponent<Chip>().chipValue;
					}
				}
			}
		}
	}
	#endregion
	
	#region MouseExit	当前下注的金额
	/// <summary>
	/// On leaving a chip, every list that does not hold it is settled. For the list that does, its
	/// key becomes szChipValue and the loop stops, leaving later lists as they are. The three
	/// branches assign the same key for any index.
	/// </summary>
	private void MouseExitHandler(GameObject vo)
	{
		if (CMsgBox.sharedInst().IsVisible())
		{
			return;
		}
		if (GameInfo.GetInstance().ifMouseDown)
		{
			return;
		}
		if (GameInfo.GetInstance().ifAutoBet)
		{
			return;
		}
		foreach(string key in objChipList.Keys)
		{
			int index = objChipList[key].IndexOf(vo);
			if (index == -1)
			{
				ResetChipPos(objChipList[key]);
			}
			else
			{
				if (index == objChipList[key].Count - 1)
				{
					GameInfo.GetInstance().szChipValue = key;
					break;
				}
				else if (index > 0)
				{
					GameInfo.GetInstance().szChipValue = key;
					break;
				}
				else if (index == 0)
				{
					GameInfo.GetInstance().szChipValue = key;
					break;
				}
			}
		}
	}
	#endregion
	
	#region Reset筹码位置
	/// <summary>
	/// Tweens each chip back to nowPos with flat rotation over 0.2 s; null entries are skipped. The
	/// parameter hides the field of the same name.
	/// </summary>
	private void ResetChipPos(List<GameObject> objChipList)
	{
		for(int i=0; i<objChipList.Count; i++)
		{
			if (objChipList[i] != null)
			{
				MoveChip(objChipList[i], objChipList[i].GetComponent<Chip>().nowPos, 0.2f);
				RotateChip(objChipList[i], new Vector3(0f, 0, 0f), 0.2f);
			}
		}
	}
	
	/// <summary>
	/// Clears the displayed selection amount and both selection fields in GameInfo.
	/// </summary>
	private void ResetSelectChip()
	{
		GameController.GetInstance().UpdateSelectMoney(string.Empty, 0, 0);
		GameInfo.GetInstance().objSelectChip = null;
		GameInfo.GetInstance().szChipValue = string.Empty;
	}
	#endregion
	
	#region 检测数值是否出界
	/// <summary>
	/// Breaks one chip of the next larger denomination into ten of the current one whenever the
	/// current count is 8 or less, repeated Count times so breaks can cascade. A zero count at
	/// index 0 is left alone, and counts above 8 or at the last index are never increased. E.g.
	/// [2,3,0,0,0] becomes [12,2,0,0,0], and [0,0,1,0,0] becomes [0,10,0,0,0].
	/// </summary>
	private void ResetMoneyList(ref List<int> moneyList)
	{
		for(int j=0; j<moneyList.Count; j++)
		{
			for (int i = 0; i < moneyList.Count; i++)
			{
				if ((i == 0) && (moneyList[i] == 0))
				{
					continue;
				}
				
				if (moneyList[i] > 8)
				{
					continue;
				}
				
				if (i == moneyList.Count - 1)
				{
					continue;
				}
				
				if (moneyList[i + 1] > 0)
				{
					moneyList[i] += 10;
					moneyList[i + 1]--;
				}
			}
		}
	}

	/// <summary>
	/// From the largest denomination down, a non-zero count whose configured value exceeds
	/// maxChipValue becomes ten times as many of the next smaller denomination. This stops at the
	/// first non-zero count whose value is not above the maximum, and index 0 is never broken. E.g.
	/// [0,0,2,0,0], with chip_value_2 above the maximum and chip_value_1 not, becomes [0,20,0,0,0].
	/// </summary>
	private void ResetMoneyList(ref List<int> moneyList, int maxChipValue)
	{
		for(int i=moneyList.Count - 1; i>=0; i--)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			else
			{
				int value = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
				if (value <= maxChipValue)
				{
					return;
				}
				else
				{
					if (i == 0)
					{
						return;
					}
					moneyList[i - 1] += moneyList[i] * 10;
					moneyList[i] = 0;
				}
			}
		}
	}

	#endregion
	#region 获取与处理数组用于组合筹码
	/// <summary>
	/// 讲money分解成筹码列表
	/// </summary>
	/// <param name="iMoney"></param>
	/// <returns></returns>
	private List<int> GetMoneyList(int iMoney)
	{
		// Splits iMoney by decimal digit into five counts: tens, hundreds, thousands and
		// ten-thousands, with everything from 100000 up in the last entry; units are dropped. E.g.
		// 1234567 gives [6,5,4,3,12] and 9 gives all zeros. Index i pairs with the configured
		// chip_value_i.
		List<int> moneyList = new List<int>();
		moneyList.Add(iMoney % 100 / 10);
		moneyList.Add(iMoney % 1000 / 100);
		moneyList.Add(iMoney % 10000 / 1000);
		moneyList.Add(iMoney % 100000 / 10000);
		moneyList.Add(iMoney / 100000);
		return moneyList;
	}
	
	/// <summary>
	/// 获取筹码数量
	/// </summary>
	/// <param name="moneyList"></param>
	/// <returns></returns>
	private bool GetCallMoney(List<int> moneyList, int type)
	{
		// Clears objTempChipList and fills it with chips covering moneyList, largest denomination
		// first. A shortfall at index j is carried to j-1 as ten times the count, and a shortfall
		// left at index 0 returns false. Type 1 draws from the local stacks and type 2 from the
		// pot; any other type selects nothing and returns true. moneyList changes in place. E.g.
		// needing one chip of index 1, with that stack empty but 12 chips of index 0, takes ten
		// index-0 chips and returns true.
		objTempChipList = new List<GameObject>();
		for(int j=moneyList.Count - 1; j>=0; j--)
		{
			string chipValue;
			int ret;
			int chipIntValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + j);
			chipValue = chipIntValue.ToString();
			ret = 0;
			if (type == 1)
			{
				ret = HaveEnoughChip(chipValue, moneyList[j]);
			}
			else if (type == 2)
			{
				ret = GetWinChipList(int.Parse(chipValue), moneyList[j]);
			}
			
			if (ret > 0)
			{
				if (j > 0)
				{
					moneyList[j - 1] += ret * 10;
				}
			}
			
			if (type == 1)
			{
				if(j == 0 && ret > 0)
				{
					return false;
				}
			}
			else
			{
				if (j == 0 && ret > 0)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// 获取需要的筹码的数量
	/// </summary>
	/// <param name="chipValue"></param>
	/// <param name="needChip"></param>
	/// <returns></returns>
	private int HaveEnoughChip(string chipValue, int needChip)
	{
		// Takes up to needChip chips from the top (end) of the chipValue stack into
		// objTempChipList and returns how many are still lacking; an absent stack or needChip of 0
		// or less returns needChip unchanged. The chips stay in the stack list until the caller
		// moves them. E.g. a stack of 3 and a need of 5 give startPos 0, take all three and return
		// 2.
		if (!objChipList.ContainsKey(chipValue) || (objChipList[chipValue] == null))
		{
			return needChip;
		}
		if (needChip <= 0)
		{
			return needChip;
		}
		int startPos = objChipList[chipValue].Count - needChip;
		if (startPos < 0)
		{
			startPos = 0;
		}
		for(int i=objChipList[chipValue].Count - 1; i>=startPos; i--)
		{
			objTempChipList.Add(objChipList[chipValue][i]);
			needChip--;
			if (needChip == 0)
			{
				return 0;
			}
		}
		return needChip;
	}
	
	/// <summary>
	/// 获取需要的筹码的数量
	/// </summary>
	/// <param name="chipValue"></param>
	/// <param name="needChip"></param>
	/// <returns></returns>
	private int GetWinChipList(int chipValue, int needChip)
	{
		if (needChip <= 0)
		{
			return needChip;
		}
		
		// Same contract as HaveEnoughChip, but it scans the whole pot from the newest chip back
		// for that value; chips stay in allChipsList here.
		for(int i=allChipsList.Count - 1; i>=0; i--)
		{
			if (allChipsList[i].GetComponent<Chip>().chipValue == chipValue)
			{
				objTempChipList.Add(allChipsList[i]);
				needChip--;
				if (needChip == 0)
				{
					return 0;
				}
			}
		}
		return needChip;
	}
	#endregion
	
	#region 用于碰撞时抖动
	private Vector3 GetUIWorldMousePos()
	{
		// The mouse is projected into the main camera's world at a depth of minus the camera's z,
		// back to screen space, and then into the UI camera's world, so it can be compared with
		// GetUIWorldChipPos.
		Vector3 newMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 
		                                                                 Input.mousePosition.y, 
		                                                                 -Camera.main.transform.position.z));
		newMousePos = Camera.main.WorldToScreenPoint(newMousePos);
		newMousePos = UICamera.mainCamera.ScreenToWorldPoint(newMousePos);
		return newMousePos;
	}
	
	/// <summary>
	/// Uses the chip's nowPos, its resting target, rather than its animated transform, so a lifted
	/// chip does not move the hit box.
	/// </summary>
	private Vector3 GetUIWorldChipPos(GameObject go)
	{
		Vector3 newChipPos = go.GetComponent<Chip>().nowPos;
		newChipPos = Camera.main.WorldToScreenPoint(newChipPos);
		newChipPos = UICamera.mainCamera.ScreenToWorldPoint(newChipPos);
		return newChipPos;
	}
	#endregion
	#region 用于发牌的移动动画
	/// <summary>
	/// Linear tween to one point that leaves nowPos unchanged; used for hover lifts and returns to
	/// rest.
	/// </summary>
	private void MoveChip(GameObject vo, Vector3 newPos, float time)
	{
		iTween.MoveTo(vo, iTween.Hash("position", newPos, "time", time, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Plays the send sound, starts a linear tween along the path and immediately records path[2]
	/// as nowPos; the path needs at least three points, and index 2 is taken whatever its length.
	/// </summary>
	private void MoveChip(GameObject vo, List<Vector3> path, float time)
	{
		SoundFactory.GetInstance().Play(SoundFactory.SEND_CHIPS);
		MoveChipByPath(vo, path, time);
		vo.GetComponent<Chip>().nowPos = path[2];
	}
	
	private void MoveChipByPath(GameObject vo, List<Vector3> path, float time)
	{
		iTween.MoveTo(vo, iTween.Hash("path", path.ToArray(), "time", time, "easetype", iTween.EaseType.linear));
	}
	
	private void RotateChip(GameObject vo, Vector3 newRotate, float time)
	{
		iTween.RotateTo(vo, iTween.Hash("rotation", newRotate, "time", time, "easetype", iTween.EaseType.linear));
	}
	
	private void ScaleCard(GameObject vo, Vector3 newScale, float time)
	{
		iTween.ScaleTo(vo, iTween.Hash("scale", newScale, "time", time, "easetype", iTween.EaseType.linear));
	}
	#endregion
	
	
	#region 下注 循环
	/// <summary>
	/// Index 1 is the local player, whose chips may come from the stacks; other players' lost chips
	/// are always created.
	/// </summary>
	public void PutLoseChips(int iClientIndex, int betMoney)
	{
		NGUILogger.Log("PutLoseChips", iClientIndex, betMoney);
		if (iClientIndex == 1)
		{
			MeLoseChips(iClientIndex, betMoney);
		}
		else
		{
			PlayerLoseChips(iClientIndex, betMoney);
		}
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}
	
	/// <summary>
	/// 基础下注
	/// </summary>
	/// <param name="iClientIndex"></param>
	/// <param name="betMoney"></param>
	public void betBasePoint(int iClientIndex, int betMoney)
	{
		// For the local player the stacks are rebuilt from iBuffB1 0.6 s later, by name through
		// Invoke.
		if (iClientIndex == 1)
		{
			meBetBasePoint(iClientIndex, betMoney);
			Invoke("AddPlayerChip", 0.6f);
			Invoke("ResetPublicChip", 0.6f);
		}
		else
		{
			playerBetBasePoint(iClientIndex, betMoney);
		}
		
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}

	/// <summary>
	/// 正常下注
	/// </summary>
	/// <param name="iClientIndex"></param>
	/// <param name="betMoney"></param>
	public void betNormalPoint(int iClientIndex, int betMoney)
	{
		// Moves new chips for this player to the bet spots; betNormalPointOver later sweeps them
		// into the pot.
		playerBetPoint(iClientIndex, betMoney);
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}
	
	public void betNormalPointOver(int iClientIndex, int betMoney)
	{
		playerBetPointOver(iClientIndex, betMoney);
		SoundFactory.GetInstance().DelayPlayGetChip(0.6f);
	}

	/// <summary>
	/// Creates another player's base-point chips at chip_pos and flies them straight to pot slots
	/// in 0.5 s, adding them to allChipsList.
	/// </summary>
	private void playerBetBasePoint(int iClientIndex, int betMoney)
	{
		GameObject playerBetPoint = GameObject.Find("all_bet_money");
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("all_bet_money");
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		Vector3 endPos = new Vector3();
		
		List<int> moneyList = GetMoneyList(betMoney);
		
		Vector3 p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_" + iClientIndex);
		for(int i=0; i<moneyList.Count; i++)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			
			for(int j=0; j<moneyList[i]; j++)
			{
				GameObject chip = (GameObject)Instantiate(objPrefabClip);
				chip.transform.parent = playerBetPoint.transform;
				chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				chip.transform.position = new Vector3(p.x + Random.Range(-0.25f, 0.25f), 
				                                      p.y + j * 0.3f, 
				                                      p.z);
				chip.AddComponent<ChipCollider>();
				chip.GetComponent<Chip>().Init(chipValue);
				
				int index = 0;
				endPos = getAllBetChipPos(chipValue, out index);
				Vector3 highPos = getHighChipPos(chip.transform.position, endPos);
				List<Vector3> path = new List<Vector3>();
				allChipsList.Add(chip);
				path.Add(chip.transform.position);
				path.Add(highPos);
				path.Add(endPos);
				MoveChip(chip, path, 0.5f);
				RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
			}
		}
	}

	/// <summary>
	/// Gives the next stacking place on a player's three bet spots: spots 0 and 1 take 18 chips
	/// each and spot 2 takes any number. E.g. chips 1–18 go to spot 0, chips 19–36 to spot 1 and
	/// the rest to spot 2. Heights step 0.33 for the local player (index 1) and 0.3 for others, and
	/// tempPos returns the spot.
	/// </summary>
	private Vector3 getPlayBetPos(int index, out int tempPos)
	{
		Vector3 p =  new Vector3();
		
		tempPos = 0;
		
		if (playBetChipNum[index] == null)
		{
			playBetChipNum[index] = new List<int>();
			playBetChipNum[index].Add(0);
			playBetChipNum[index].Add(0);
			playBetChipNum[index].Add(0);
		}
		
		for(int i=0; i<3; i++)
		{
			if(i == 2)
			{
				p = allChipPos["bet_chip_pos_" + index + "_" + i];
				if (index == 1)
				{
					p.y += playBetChipNum[index][i] * 0.3f * 1.1f;
				}
				else
				{
					p.y += playBetChipNum[index][i] * 0.3f;
				}
				
				tempPos = i;
				playBetChipNum[index][i]++;
				break;
			}
			
			// A full spot is skipped; the check below is its complement, so the first spot among 0
			// and 1 with room is taken.
			if (playBetChipNum[index][i] >= 18)
			{
				continue;
			}
			
			if (playBetChipNum[index][i] < 18)
			{
				p = allChipPos["bet_chip_pos_" + index + "_" + i];
				if (index == 1)
				{
					p.y += playBetChipNum[index][i] * 0.3f * 1.1f;
				}
				else
				{
					p.y += playBetChipNum[index][i] * 0.3f;
				}
				
				tempPos = i;
				playBetChipNum[index][i]++;
				break;
			}
		}
		
		// Jitter of up to 0.25 is added after the height is fixed, so only the horizontal
		// placement is random.
		p.x += Random.Range(-0.25f, 0.25f);
		
		return p;
	}

	/// <summary>
	/// Chips are created at the player's chip_pos, recorded in playerBetMoney, and flown over 0.5 s
	/// to the bet spots, with each spot stored in tempBetPos.
	/// </summary>
	private void playerBetPoint(int iClientIndex, int betMoney)
	{
		if (playerBetMoney[iClientIndex] == null)
		{
			playerBetMoney[iClientIndex] = new List<GameObject>();
		}
		
		GameObject playerBetPoint = GameObject.Find("player_bet_point_" + iClientIndex);
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("player_bet_point_" + iClientIndex);
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		List<int> moneyList = GetMoneyList(betMoney);
		
		Vector3 p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_" + iClientIndex);
		Vector3 endPos = new Vector3();
		for(int i=0; i<moneyList.Count; i++)
		{
			if (moneyList[i] == 0)
			{
				continue;
			}
			int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
			for(int j=0; j<moneyList[i]; j++)
			{
				GameObject chip = (GameObject)Instantiate(objPrefabClip);
				chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				chip.transform.parent = playerBetPoint.transform;
				chip.transform.position = new Vector3(p.x + Random.Range(-0.25f, 0.25f), 
				                                      p.y + j * 0.3f, 
				                                      p.z);
				chip.AddComponent<ChipCollider>();
				chip.GetComponent<Chip>().Init(chipValue);
				playerBetMoney[iClientIndex].Add(chip);
				
				int tempPos=0;
				endPos = getPlayBetPos(iClientIndex, out tempPos);
				chip.GetComponent<Chip>().tempBetPos = tempPos;
				
				Vector3 highPos = getHighChipPos(chip.transform.position, endPos);
				List<Vector3> path = new List<Vector3>();
				path.Add(chip.transform.position);
				path.Add(highPos);
				path.Add(endPos);
				MoveChip(chip, path, 0.5f);
				RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
			}
		}
	}
	
	/// <summary>
	/// Sweeps every chip recorded in playerBetMoney for this player into pot slots, adds them to
	/// allChipsList and starts a new empty list. It returns early when nothing was ever recorded
	/// for the player, and null entries are skipped. The bet-spot counters stay as they are.
	/// </summary>
	private void playerBetPointOver(int iClientIndex, int betMoney)
	{
		Debug.Log("playerBetPointOver" + iClientIndex + "," + betMoney);
		GameObject playerBetPoint = GameObject.Find("all_bet_money");
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("all_bet_money");
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		if (playerBetMoney[iClientIndex] == null)
		{
			return;
		}
		
		for(int i=0; i<playerBetMoney[iClientIndex].Count; i++)
		{
			GameObject chip = playerBetMoney[iClientIndex][i];
			
			if (chip == null)
			{
				continue;
			}
			
			int chipValue = chip.GetComponent<Chip>().chipValue;
			chip.transform.parent = playerBetPoint.transform;
			Vector3 p =  new Vector3();
			int index = 0;
			p = getAllBetChipPos(chipValue, out index);
			allChipsList.Add(chip);
			
			
			Vector3 highPos = getHighChipPos(chip.transform.position, p);
			List<Vector3> path = new List<Vector3>();
			path.Add(chip.transform.position);
			path.Add(highPos);
			path.Add(p);
			MoveChip(chip, path, 0.5f);
			RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
			
			// The local player's chips shrink from 1.2 to the pot scale of 1.1.
			if (iClientIndex == 1)
			{
				ScaleCard(chip, new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
			}
		}
		
		playerBetMoney[iClientIndex] = new List<GameObject>();
	}

	/// <summary>
	/// Base-point counterpart of MeLoseChips: pays from the stacks when they can cover betMoney,
	/// else creates chips at the stack positions; either way the chips fly to pot slots.
	/// </summary>
	private void meBetBasePoint(int iClientIndex, int betMoney)
	{
		GameObject playerBetPoint = GameObject.Find("all_bet_money");
		if (playerBetPoint == null)
		{
			playerBetPoint = new GameObject("all_bet_money");
			playerBetPoint.transform.parent = this.gameObject.transform;
			playerBetPoint.transform.position = Vector3.zero;
		}
		
		Vector3 endPos = new Vector3();
		
		List<int> moneyList = GetMoneyList(betMoney);
		if (GetCallMoney(moneyList, 1))
		{
			for(int i=0; i<objTempChipList.Count; i++)
			{
				objTempChipList[i].transform.parent = playerBetPoint.transform;
				
				int index = 0;
				endPos = getAllBetChipPos(objTempChipList[i].GetComponent<Chip>().chipValue, out index);
				allChipsList.Add(objTempChipList[i]);
				Vector3 highPos = getHighChipPos(objTempChipList[i].transform.position, endPos);
				List<Vector3> path = new List<Vector3>();
				path.Add(objTempChipList[i].transform.position);
				path.Add(highPos);
				path.Add(endPos);
				float time = ResourcesPrefs.GetFloat("Configs/chip_pos", "chip_move_time");
				MoveChip(objTempChipList[i], path, time);
				RotateChip(objTempChipList[i], new Vector3(0, 0, 0f), 0.2f);
				ScaleCard(objTempChipList[i], new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
				// Pot chips taken from the stacks lose their hover and click handlers.
				RemoveChipCollider(objTempChipList[i]);
			}
		}
		else
		{
			moneyList = GetMoneyList(betMoney);
			for(int i=0; i<moneyList.Count; i++)
			{
				if (moneyList[i] == 0)
				{
					continue;
				}
				int chipValue = ResourcesPrefs.GetInt("Configs/chip_pos", "chip_value_" + i);
				Vector3 p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue);
				if (GameInfo.GetInstance().m_TableItem.iRoomType == 6)
				{
					p = ResourcesPrefs.GetVector3("Configs/chip_pos", "chip_pos_1_" + chipValue / 10);
				}
				for(int j=0; j<moneyList[i]; j++)
				{
					GameObject chip = (GameObject)Instantiate(objPrefabClip);
					chip.transform.parent = playerBetPoint.transform;
					chip.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					chip.transform.position = new Vector3(p.x + Random.Range(-0.1f, 0.1f), 
					                                      p.y + j * 0.3f, 
					                                      p.z);
					chip.GetComponent<Chip>().Init(chipValue);
					int index = 0;
					endPos = getAllBetChipPos(chipValue, out index);
					allChipsList.Add(chip);
					Vector3 highPos = getHighChipPos(chip.transform.position, endPos);
					List<Vector3> path = new List<Vector3>();
					path.Add(chip.transform.position);
					path.Add(highPos);
					path.Add(endPos);
					MoveChip(chip, path, 0.5f);
					RotateChip(chip, new Vector3(0f, 0, 0f), 0.2f);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Midpoint for the arc: 85% of the way in x and z, and 7 above the destination height. E.g.
	/// from (0,0,0) to (10,1,0) it gives (8.5,8,0).
	/// </summary>
	private Vector3 getHighChipPos(Vector3 from, Vector3 to)
	{
		float percent = 0.85f;
		float x = (to.x - from.x) * percent + from.x;
		float y = to.y + 7.0f;
		float z = (to.z - from.z) * percent + from.z;
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Finds the pot slot for a chip by scanning slots in order: a full slot is skipped, and the
	/// first slot with room that is bound to chipValue or still unclaimed (value 0) is used. An
	/// unclaimed slot becomes bound to chipValue. E.g. a first chip of value A claims slot 0, and a
	/// later chip of value B passes slot 0 and claims slot 1. Slot 14 takes any chip once reached.
	/// num returns the height index, and iTotalMoneyIndex gets the slot number counted from 1.
	/// </summary>
	private Vector3 getAllBetChipPos(int chipValue, out int num)
	{
		Vector3 p =  new Vector3();
		num = 0;
		for(int i=0; i<allBetChips.Count; i++)
		{
			BetChip betChip = allBetChips[i];

			if (i == 14)
			{
				p = allChipPos["total_bet_chip_pos_" + i];
				// Height steps 0.3 per chip already in the slot.
				p.y += betChip.num * 0.3f;
				num = betChip.num;
				GameInfo.GetInstance().m_TableItem.iTotalMoneyIndex = i + 1;
				betChip.num++;
				break;
			}

			if (betChip.num >= betChip.maxNum)
			{
				continue;
			}

			if ((betChip.chipValue == chipValue) && (betChip.num < betChip.maxNum))
			{
				p = allChipPos["total_bet_chip_pos_" + i];
				p.y += betChip.num * 0.3f;
				num = betChip.num;
				GameInfo.GetInstance().m_TableItem.iTotalMoneyIndex = i + 1;
				betChip.num++;
				break;
			}
			else if ((betChip.chipValue == 0) && (betChip.num < 15))
			{
				p = allChipPos["total_bet_chip_pos_" + i];
				p.y += betChip.num * 0.3f;
				betChip.chipValue = chipValue;
				num = betChip.num;
				GameInfo.GetInstance().m_TableItem.iTotalMoneyIndex = i + 1;
				betChip.num++;
				break;
			}
		}
		
		p.x += Random.Range(-0.25f, 0.25f);
		
		return p;
	}
	
	/// <summary>
	/// 设置首注
	/// </summary>
	private void AddFirstLimit()
	{
		// Bets the first-bet limit, capped by iBuffB1.
		int firstLimit = GameInfo.GetInstance().m_TableItem.iFirstPointLimit;
		if (GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 < firstLimit)
		{
			firstLimit = GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1;
		}
		
		AutoBetChip(firstLimit);
	}
	
	public void ResetPublicChip()
	{
		for(int i=0; i<allChipsList.Count; i++)
		{
			allChipsList[i].transform.Rotate(new Vector3(0, 0, 0));
		}
	}
	
	/// <summary>
	/// Has to be run as a coroutine; while ifAutoBet is true both hover handlers ignore input. It
	/// waits 1 s, returns the before-bet chips, waits for that return (0.1 or 0.7 s), bets the
	/// first limit and waits 0.6 s. Then it restores top-only colliders, clears the flag and asks
	/// GameController to check and determine the bet.
	/// </summary>
	public  IEnumerator AutoBet()
	{
		GameInfo.GetInstance().ifAutoBet = true;
		yield return new WaitForSeconds(1f);
		float passTime = 0.1f;
		passTime += PassHandler("Player_1_BeforeBet_Chip");
		yield return new WaitForSeconds(passTime);
		AddFirstLimit();
		yield return new WaitForSeconds(0.6f);
		ResetUpChipMeshCollider();
		GameInfo.GetInstance().ifAutoBet = false;
		
		GameController.GetInstance().CheckBetMoeny();
		GameController.GetInstance().AutoDetermine();
	}
	
	/// <summary>
	/// A pot slot: chipValue 0 means unclaimed, num counts the chips placed, and maxNum is the
	/// capacity set at creation.
	/// </summary>
	private class BetChip
	{
		public int chipValue = 0;
		public int num = 0;
		public int maxNum = 0;
		public BetChip(int maxNum)
		{
			this.maxNum = maxNum;
		}
	}
}
