/*
 * Keeps two money displays per seat, the amount ready to bet and the amount already bet, created
 * from prefabs on first update and placed at config positions keyed by seat index. Nodes are found
 * by child name spare_money_<i> or bet_money_<i>, and the arrays hold the same objects so the
 * remove methods can destroy them. An offline seat loses its ready display.
 */
using UnityEngine;

public class PlayerBetMoney : MonoBehaviour 
{
	//准备下注
	public GameObject objPrefabSpare;
	//已经下注
	public GameObject objPrefabBet;

	/// <summary>
	/// Indexed by client seat index, so every index passed in must be below PLAYER_NUM.
	/// </summary>
	private GameObject[] objSpareMoney = new GameObject[GameConstant.PLAYER_NUM];
	private GameObject[] objBetMoney = new GameObject[GameConstant.PLAYER_NUM];

	public void UpdateMoney(int iClientIndex,int iSpareMoney,int iBetMoney)
	{
		udpateSpareMoney (iClientIndex,iSpareMoney);
		udpateBetMoney (iClientIndex,iBetMoney);
	}

	public void RemoveMoney(int iClientIndex)
	{
		RemoveBetMoney(iClientIndex);
		RemoveSpareMoney(iClientIndex);
	}

	private void RemoveBetMoney(int iClientIndex)
	{
		if(objBetMoney[iClientIndex]!=null)
		{
			// Unparented before Destroy so transform.Find stops seeing the child at once and a
			// same-frame update creates a fresh node.
			objBetMoney[iClientIndex].transform.parent = null;
			Destroy(objBetMoney[iClientIndex]);
			objBetMoney[iClientIndex] = null;
		}
	}

	public void RemoveSpareMoney(int iClientIndex)
	{	
		if (objSpareMoney [iClientIndex] != null) 
		{
			objSpareMoney [iClientIndex].transform.parent = null;
			Destroy (objSpareMoney [iClientIndex]);
			objSpareMoney [iClientIndex] = null;
		}
	}


	private void udpateSpareMoney(int iClientIndex,int iSpareMoney)
	{
		if(GameInfo.GetInstance ().m_TableItem.m_bOffLine[iClientIndex])
		{
			RemoveSpareMoney (iClientIndex);
			return;
		}
		GameObject objNode = null;
		Transform tsNode = transform.Find ("spare_money_" + iClientIndex);
		if (tsNode != null)
			objNode = tsNode.gameObject;

		if(objNode==null)
		{
			objNode = (GameObject)Instantiate(objPrefabSpare);
			objSpareMoney [iClientIndex] = objNode;
			objNode.name = "spare_money_" + iClientIndex;
			objNode.transform.parent = transform;
			objNode.transform.localScale = Vector3.one;
			//读取坐标点
			objNode.transform.localPosition = ResourcesPrefs.GetVector3("Configs/chip_pos", "player_spare_money_" + iClientIndex);
		}

		// Looked up again by name instead of using objNode; after creation it resolves to the same
		// child.
		transform.Find ("spare_money_" + iClientIndex).gameObject.GetComponent<UIUserInfo> ().UpdateMoney (iSpareMoney);
	}

	public void udpateBetMoney(int iClientIndex,int iBetMoney)
	{
		GameObject objNode = null;
		Transform tsNode = transform.Find("bet_money_"+iClientIndex);
		if(tsNode!=null)
			objNode = tsNode.gameObject;
		
		if(objNode==null)
		{
			objNode = (GameObject)Instantiate(objPrefabBet);
			objBetMoney [iClientIndex] = objNode;
			objNode.name = "bet_money_" + iClientIndex;
			objNode.transform.parent = transform;
			objNode.transform.localScale = Vector3.one;
			//读取坐标点
			objNode.transform.localPosition = ResourcesPrefs.GetVector3("Configs/chip_pos","player_bet_money_"+iClientIndex);
		}

		// A zero bet hides the node instead of destroying it, so it is reused when the seat bets
		// again.
		if(iBetMoney==0)
		{
			objNode.SetActive(false);
		}
		else
		{
			objNode.SetActive(true);
			objNode.GetComponent<UIUserInfo>().UpdateMoney(iBetMoney);
		}
	}

}
