/*
 * Lazily created shared holder of per-round betting UI state and of a pool of icon ids dealt to
 * player seats. Table and player lookups forward to LRGameLogic.sharedInst(). Reset clears the
 * betting fields and allocates a fresh betMoneys array but leaves the icons alone.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class GameInfo 
{
    public string szChipValue = string.Empty;
	public bool ifPlayerBet = false;
	public bool ifMouseDown = false;
	public bool ifAutoBet = false;
    public bool ifCountdownOver = false;
    public GameObject objSelectChip = null;
    public int[] betMoneys = new int[3];
    public int[] playerIcons = new int[GameConstant.PLAYER_NUM];
    public List<int> allIcons = new List<int>();
    public int pochanCount = 0;
    public int[] iPlayerTimes = new int[] { 5, 8, 12, 15 };
    public int[] iBankerTimes = new int[] { 0, 1, 2, 3 };
    public int iRoomType;
    public LRTableItem m_TableItem
    {
        get
        {
            return LRGameLogic.sharedInst().m_TableItem;
        }
    }
    public LRPlayerNode GetPlayerNode(int iIndex)
    {
        return LRGameLogic.sharedInst().GetLRPlayerNode(iIndex);
    }
    public LRPlayerNode m_SelfPlayerNode
    {
        get
        {
            return LRGameLogic.sharedInst().m_SelfPlayerNode;
        }
    }
    public NetComm.CTcpBaseMsg.PropInfoMDef GetPropInfo(int iPropID)
    {
        return LRGameLogic.sharedInst().GetPropInfo(iPropID);
    }
	private static GameInfo gameInfo;

	public static GameInfo GetInstance() 
	{
        if (gameInfo == null)
        {
            gameInfo = new GameInfo();
        }
        return gameInfo;
	}

    public GameInfo ()
    {
        // The pool is filled here, so InitIcon must not be called again or ids would be
        // duplicated.
        InitIcon();
    }

    public void InitIcon()
    {
        allIcons.Add(0);
        allIcons.Add(1);
        allIcons.Add(2);
        allIcons.Add(3);
        allIcons.Add(4);
        allIcons.Add(5);
        allIcons.Add(7);
    }

    public int GetIcon(int iClientIndex)
    {
        // Random.Range with ints excludes the upper bound, so any pool entry can be picked.
        // Removing the entry keeps later calls from picking it again.
        int icon = allIcons[Random.Range(0, allIcons.Count)];
        allIcons.Remove(icon);
        playerIcons[iClientIndex] = icon;
        return icon;
    }

    public void SetIcon(int iClientIndex)
    {
        // Returns the seat's id to the pool. Call this only for a seat holding an id from GetIcon,
        // because whatever value is in the slot gets added to the pool.
        allIcons.Add(playerIcons[iClientIndex]);
        playerIcons[iClientIndex] = 0;
    }

    public void Reset()
    {
        ifCountdownOver = false;
        ifPlayerBet = false;
        ifMouseDown = false;
        ifAutoBet = false;
        szChipValue = string.Empty;
        objSelectChip = null;
        betMoneys = new int[3];
    }
}
