/*
 * Draws the on-table visuals for each seat. Every spawned object is kept in per-seat arrays
 * indexed by client index and sized GameConstant.PLAYER_NUM, so any index passed in must be below
 * that count. AddPlayer spawns the seat's avatar from its icon and subscribes to its hover event;
 * the hover handler then shows or hides a nickname tag while the table's bNicker flag for that
 * seat is set. Line-off marks and the win, all-in and bankruptcy effects sit at positions read
 * from "Configs/player" keyed by seat index, and RemovePlayer clears every one of these slots for
 * its seat.
 */
using UnityEngine;
using System.Collections;

public class PlayerPanel : MonoBehaviour {
	
	/// <summary>
	/// Prefab cloned by CreateNickName for the hover name tag.
	/// </summary>
	public GameObject objPrefabNickName;
	/// <summary>
	/// Prefab cloned by AddPlayerLineOff for a seat's line-off marker.
	/// </summary>
	public GameObject objPrefabLineOff;
	/// <summary>
	/// Prefab cloned by AddBankruptcyEffect.
	/// </summary>
	public GameObject objPrefabBankruptcyEffect;
	
	/// <summary>
	/// Avatar per seat; most methods here check this slot for null before attaching anything to the
	/// seat.
	/// </summary>
	private GameObject[] objPlayers = new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[] objNickNames = new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[] objLineOffs =  new GameObject[GameConstant.PLAYER_NUM];
	/// <summary>
	/// Effect slots are set back to null when their effect is removed, which lets the matching Add
	/// method create it again.
	/// </summary>
	private GameObject[] objWinEffs  =  new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[] objAllInEffs =  new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[] objAgainLoginAllInEffs = new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[] objBankruptcyEffects = new GameObject[GameConstant.PLAYER_NUM];
	
	public void AddPlayer(int iClientIndex)
	{
		// Adding a seat twice is ignored; the first avatar stays until RemovePlayer clears the
		// slot.
		if(objPlayers[iClientIndex] !=null)  return;
		
		int iIcon = GameInfo.GetInstance().GetIcon(iClientIndex);
		// The prefab path is built from the seat's icon number, e.g. icon 3 loads
		// "Models/UI/Player/player_3.asset".
		GameObject preobj = StreamingAssets.GetInstance().Load("Models/UI/Player/player_" + iIcon + ".asset") as GameObject;
		objPlayers[iClientIndex] = (GameObject)Instantiate(preobj);
		objPlayers[iClientIndex].transform.parent=gameObject.transform;
		// The "player_pos_" key plus the seat index is also used by the win, all-in and bankruptcy
		// effects, so they land on the avatar.
		objPlayers[iClientIndex].transform.localPosition=ResourcesPrefs.GetVector3("Configs/player", "player_pos_"+iClientIndex);
		objPlayers[iClientIndex].transform.localScale=Vector3.one;
		objPlayers[iClientIndex].GetComponent<Player>().Init(iClientIndex);
		// Hovering the avatar routes into PlayerHoverHandler; RemovePlayer unsubscribes it before
		// the avatar is destroyed.
		objPlayers[iClientIndex].GetComponent<Player>().MouseHoverEvent += new Player.MouseHoverMethod(PlayerHoverHandler);
		
		// A newly added avatar starts in the enabled animation.
		EnabledPlayer(iClientIndex);
	}
	
	public void AddReadyOK(int iClientIndex)
	{
		// Does nothing for a seat without an avatar; otherwise switches it to the idle animation.
		if(objPlayers[iClientIndex]==null) return;
		objPlayers[iClientIndex].GetComponent<Player>().Play(PlayerAnimType.PAT_IDLE, false);	
	}
	
	public void PlayWinLoseMc()
	{
		// A positive iMoneyResult plays PAT_WIN; zero or negative plays PAT_LOSE; seats with no
		// table player or no avatar are skipped.
		for(int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++)
		{   
			if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null)  continue;
			if (objPlayers[i] == null) continue;
			
			if(GameInfo.GetInstance().GetPlayerNode(i).iMoneyResult>0)
			{
				objPlayers[i].GetComponent<Player>().Play(PlayerAnimType.PAT_WIN, false);
			}else
			{
				objPlayers[i].GetComponent<Player>().Play(PlayerAnimType.PAT_LOSE, false);
			}
		}
		
		// In room type 1 only, the banker's all-in effect is removed after a 2.1 second delay.
		if(GameInfo.GetInstance().iRoomType==1)
		    StartCoroutine(RemovePlayerAllInDelay()); 
	}
	
	public IEnumerator RemovePlayerAllInDelay()
	{
	    yield return new WaitForSeconds(2.1f);
	    
	    // The banker index is read when the delay ends, not when the coroutine starts.
	    RemovePlayerAllIn(GameInfo.GetInstance().m_TableItem.iBanker);
	}
	
	public void AddPlayerLineOff(int iClientIndex)
	{
		// The line-off marker needs an avatar and is created at most once per seat.
		if(objPlayers[iClientIndex]==null) return;
		if(objLineOffs[iClientIndex]!=null) return;
		
		objLineOffs[iClientIndex]=(GameObject)Instantiate(objPrefabLineOff);
		objLineOffs[iClientIndex].transform.parent=gameObject.transform;
		Vector3 vPos = ResourcesPrefs.GetVector3("Configs/player", "line_off_pos_"+iClientIndex);
		objLineOffs[iClientIndex].transform.localPosition=vPos;
		objLineOffs[iClientIndex].transform.localScale=Vector3.one;
	}
	
	public void RemovePlayerLineOff(int iClientIndex)
	{
		if(objLineOffs[iClientIndex]==null) return;
		
		// Destroy only takes effect at the end of the frame, so detaching first takes the object
		// out of this panel's children at once; every Remove method here follows this pattern.
		objLineOffs[iClientIndex].transform.parent =null;
		DestroyObject(objLineOffs[iClientIndex]);
		objLineOffs[iClientIndex]=null;
	}
	
	public void RemovePlayer(int iClientIndex)
	{
		if(objPlayers[iClientIndex]==null) return;
		
		NGUILogger.Log("RemovePlayer iClientIndex",iClientIndex);
		
		GameInfo.GetInstance().SetIcon(iClientIndex);
		
		// Removing with a new delegate works because C# delegates compare equal by target and
		// method, so this undoes the subscription made in AddPlayer.
		objPlayers[iClientIndex].GetComponent<Player>().MouseHoverEvent -= new Player.MouseHoverMethod(PlayerHoverHandler);
		objPlayers[iClientIndex].transform.parent = null;
		DestroyObject(objPlayers[iClientIndex]);
		objPlayers[iClientIndex]=null;
		
		// Clearing bNicker stops PlayerHoverHandler from showing a nickname for the vacated seat.
		GameInfo.GetInstance().m_TableItem.bNicker[iClientIndex]=false;
		
		// Each of these calls returns quietly if its slot is already empty.
		RemoveNickName(iClientIndex);
		RemovePlayerLineOff(iClientIndex);
		RemovePlayerAllIn(iClientIndex);
		RemoveAgainLoginPlayerAllIn(iClientIndex);
		RemovePlayerWin(iClientIndex);
		RemoveBankruptcyEffect(iClientIndex);
		
		GameController.GetInstance().RemoveHurryChat(iClientIndex);
	}
	
	public void RemovePlayer()
	{
		for(int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++)
		{
			// Index 1 is skipped here, as in several loops and methods below.
			if(i==1)   continue;
			if(GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i]==null) continue;
				
			RemovePlayer(i);
		}
	}
	
	public void PlayerHoverHandler(GameObject go,bool state)
	{
		// The seat comes from the hovered object's Player component; hover-in creates the nickname
		// and hover-out removes it, only when the seat has a player node and its bNicker flag is
		// set.
		int iClientIndex = go.GetComponent<Player>().iClientIndex;
		LRPlayerNode node = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		if(node!=null)
		{
			if(GameInfo.GetInstance().m_TableItem.bNicker[iClientIndex])
			{
				if(state)
				{
					CreateNickName(iClientIndex);
				}else
				{
					RemoveNickName(iClientIndex);
				}
			}
		}
	}
	
	private void CreateNickName(int iClientIndex)
	{
		// A nickname is shown only over an existing avatar, and only once per seat.
		if(objPlayers[iClientIndex]==null) return;
		if(objNickNames[iClientIndex]!=null) return;
		
		objNickNames[iClientIndex]=(GameObject)Instantiate(objPrefabNickName);
		objNickNames[iClientIndex].transform.parent=gameObject.transform;
		objNickNames[iClientIndex].transform.localPosition=ResourcesPrefs.GetVector3("Configs/player", "nickname_pos_"+iClientIndex);
		objNickNames[iClientIndex].transform.localScale=Vector3.one;
		
		objNickNames[iClientIndex].GetComponent<NickName>().Init(iClientIndex);
	}
	
	private void RemoveNickName(int iClientIndex)
	{
		if(objNickNames[iClientIndex]==null) return;
		
		objNickNames[iClientIndex].transform.parent = null;
		DestroyObject(objNickNames[iClientIndex]);
		objNickNames[iClientIndex]=null;
	}
	
	public void Reset()
	{
		EnabledPlayer();
	}
	
	public void EnabledPlayer()
	{	
		for(int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++)
		{   
			// Restores the enabled animation on every occupied seat except index 1, leaving seats
			// whose cIfReady is 1 untouched.
			if (i == 1)   continue;
			if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null)  continue;
			
			if(GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i].cIfReady==1)   continue;
			
			EnabledPlayer(i);
		}
		
	}
	
	public void EnabledPlayer(int iClientIndex)
	{
		if(objPlayers[iClientIndex]!=null)  objPlayers[iClientIndex].GetComponent<Player>().Play(PlayerAnimType.PAT_ENABLED,false);
	} 
	
	public void AddPlayerWin(int iClientIndex)
	{
		// Any all-in effect for the seat is removed first, even for index 1 or a seat with no
		// avatar, so a win always clears it.
		RemovePlayerAllIn(iClientIndex);
		if(iClientIndex==1)   return;
		if(objPlayers[iClientIndex]==null) return;
		if(objWinEffs[iClientIndex]!=null) return;
		
		GameObject  objPef  = StreamingAssets.GetInstance().Load("Effects/UI/wanjiahuosheng.asset")   as GameObject;
		GameObject  obj     = (GameObject)Instantiate(objPef);
		obj.transform.parent=gameObject.transform;
		obj.transform.localPosition=ResourcesPrefs.GetVector3("Configs/player", "player_pos_"+iClientIndex);
		obj.transform.localScale=Vector3.one;
		objWinEffs[iClientIndex]=obj;
	}
	
	public void RemovePlayerWin(int iClientIndex)
	{
		if(objWinEffs[iClientIndex]!=null)
		{
			objWinEffs[iClientIndex].transform.parent = null;
			DestroyObject(objWinEffs[iClientIndex]);
			objWinEffs[iClientIndex]=null;
		}	
	}
	
	public void AddPlayerAllIn(int iClientIndex)
	{
		if(iClientIndex==1)   return;
		if(objPlayers[iClientIndex]==null) return;
		if(objAllInEffs[iClientIndex]!=null) return;
		
		GameObject  objPef  = StreamingAssets.GetInstance().Load("Effects/UI/wanjiaquanya.asset")   as GameObject;
		GameObject  obj     = (GameObject)Instantiate(objPef);
		obj.transform.parent=gameObject.transform;
		obj.transform.localPosition=ResourcesPrefs.GetVector3("Configs/player", "player_pos_"+iClientIndex);
		obj.transform.localScale=Vector3.one;
		objAllInEffs[iClientIndex]=obj;
	}
	
	/// <summary>
	/// The re-login all-in effect lives in its own array; RemovePlayerAllIn does not touch it, but
	/// RemovePlayer clears both.
	/// </summary>
	public void AddAgainLoginPlayerAllIn(int iClientIndex)
	{		
		if(iClientIndex==1)   return;
		if(objPlayers[iClientIndex]==null) return;
		if(objAgainLoginAllInEffs[iClientIndex]!=null) return;
		
		GameObject  objPef  = StreamingAssets.GetInstance().Load("Effects/UI/wanjiaquanya_again.asset")   as GameObject;
		GameObject  obj     = (GameObject)Instantiate(objPef);
		obj.transform.parent=gameObject.transform;
		obj.transform.localPosition=ResourcesPrefs.GetVector3("Configs/player", "player_pos_"+iClientIndex);
		obj.transform.localScale=Vector3.one;
		objAgainLoginAllInEffs[iClientIndex]=obj;	
	}
	
	public void RemoveAgainLoginPlayerAllIn(int iClientIndex)
	{
		if(objAgainLoginAllInEffs[iClientIndex]!=null)
		{
			objAgainLoginAllInEffs[iClientIndex].transform.parent = null;
			DestroyObject(objAgainLoginAllInEffs[iClientIndex]);
			objAgainLoginAllInEffs[iClientIndex]=null;
		}	
	}
	
	public void RemovePlayerAllIn(int iClientIndex)
	{
		if(objAllInEffs[iClientIndex]!=null)
		{
			objAllInEffs[iClientIndex].transform.parent = null;
			DestroyObject(objAllInEffs[iClientIndex]);
			objAllInEffs[iClientIndex]=null;
		}
	}
	
	public void AddBankruptcyEffect()
	{
		// Marks each seat except index 1 whose spare money is at or below a threshold: the base
		// point in room type 0, twenty times it in room type 1, no marking in other types. With
		// base point 50 in room type 1, a player holding 1000 qualifies and one holding 1001 does
		// not.
		for(int i = 0;i<GameConstant.PLAYER_NUM;i++)
		{
			if(i==1)   continue;
			
			LRPlayerNode node = GameInfo.GetInstance().GetPlayerNode(i);
			if(node==null)   continue;
			
			// A seat whose slot is still filled gets no second effect.
			if(objBankruptcyEffects[i]!=null)    continue;
			
			if(GameInfo.GetInstance().iRoomType==0)
			{
				if(node.iSelfSpareMoney<=GameInfo.GetInstance().m_TableItem.iBasePoint)
				{
					objBankruptcyEffects[i]=(GameObject)Instantiate(objPrefabBankruptcyEffect);
					objBankruptcyEffects[i].transform.parent=gameObject.transform;
					Vector3 vPos = ResourcesPrefs.GetVector3("Configs/player", "player_pos_"+i);
					// The effect sits 9 units below the seat's configured avatar position.
					objBankruptcyEffects[i].transform.localPosition=new Vector3(vPos.x,vPos.y-9,vPos.z);
					objBankruptcyEffects[i].transform.localScale=Vector3.one;
					objBankruptcyEffects[i].AddComponent<AutoDestroy>().SetDestroyTime(3f);
				}  
			}else if(GameInfo.GetInstance().iRoomType==1)
			{  
				if(node.iSelfSpareMoney<=GameInfo.GetInstance().m_TableItem.iBasePoint*20)
				{	
					objBankruptcyEffects[i]=(GameObject)Instantiate(objPrefabBankruptcyEffect);
					objBankruptcyEffects[i].transform.parent=gameObject.transform;
					Vector3 vPos = ResourcesPrefs.GetVector3("Configs/player", "player_pos_"+i);
					objBankruptcyEffects[i].transform.localPosition=new Vector3(vPos.x,vPos.y-9,vPos.z);
					objBankruptcyEffects[i].transform.localScale=Vector3.one;
					objBankruptcyEffects[i].AddComponent<AutoDestroy>().SetDestroyTime(3f);
				}
			}
		}
		
	} 
	
	/// <summary>
	/// Called from RemovePlayer when the seat is vacated.
	/// </summary>
	private void RemoveBankruptcyEffect(int iClientIndex)
	{
		if(objBankruptcyEffects[iClientIndex]==null) return;
		
		objBankruptcyEffects[iClientIndex].transform.parent = null;
		DestroyObject(objBankruptcyEffects[iClientIndex]);
		objBankruptcyEffects[iClientIndex]=null;
	}
	
}
