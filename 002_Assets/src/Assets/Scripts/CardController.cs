using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardController : MonoBehaviour
{
	private Shader alpheShader;
	private GameObject objPrefabCardShadow;
	private GameObject objPrefabTempCard;
	private GameObject objPrefabCard;
	private List<GameObject> objTempCardList = new List<GameObject>();
	private List<GameObject> objCardList = new List<GameObject>();
	private List<GameObject> objPublicCardList = new List<GameObject>();
	private Dictionary<int, List<GameObject>> objPlayerCardList = new Dictionary<int, List<GameObject>>();

	public void Init(Shader alpheShader)
	{
		this.alpheShader = alpheShader;
		AddPrefabCard();
		AddTempCards();
	}

	private void AddPrefabCard()
	{
		this.objPrefabCardShadow = StreamingAssets.GetInstance().Load("Models/Game/card_shadow.asset") as GameObject;
		this.objPrefabTempCard = StreamingAssets.GetInstance().Load("Models/Game/card_Low.asset") as GameObject;
		this.objPrefabCard = StreamingAssets.GetInstance().Load("Models/Game/card.asset") as GameObject;
	}

	public void BaseCard(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			return;
		}
		if (iClientIndex == 1)
		{
			RemoveCardCollider(iClientIndex);
		}
		SoundFactory.GetInstance().Play(SoundFactory.BASE_CARD);
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			GameObject objCard = objPlayerCardList[iClientIndex][i];
			if (iClientIndex == 1)
			{
				if (i == 4 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					RemoveFakeCardShadow(objCard);
					objCard.GetComponent<Card>().iSeeCard = 1;
					objCard.GetComponent<CardAnim>().Play("openpai02");
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
			else
			{
				if (GameInfo.GetInstance().iRoomType == 0)
				{
					if (i == 0 && objCard.GetComponent<Card>().iSeeCard != 1)
					{
						objCard.GetComponent<Card>().SetMainTextureOffset(GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[objCard.GetComponent<Card>().iCardIndex]);
						RemoveFakeCardShadow(objCard);
						objCard.GetComponent<Card>().iSeeCard = 1;
						objCard.GetComponent<CardAnim>().Play("openpai02");
						StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
					}
				}
				else if (GameInfo.GetInstance().iRoomType == 1 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					objCard.GetComponent<Card>().SetMainTextureOffset(GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[objCard.GetComponent<Card>().iCardIndex]);
					RemoveFakeCardShadow(objCard);
					objCard.GetComponent<Card>().iSeeCard = 1;
					objCard.GetComponent<CardAnim>().Play("openpai02");
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
		}
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		if (iClientIndex == 1 && pNode.iCardMove == 1)
		{
			return;
		}
		if (GameInfo.GetInstance().m_TableItem.iBoutNum == 5 && pNode.ifAbandon != 1)
		{
			StartCoroutine(BaseCardMove(iClientIndex, 0.65f));
		}
	}

	public void BankerBaseCard(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			return;
		}
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		if (pNode == null)
		{
			return;
		}
		if (iClientIndex == 1)
		{
			RemoveCardCollider(iClientIndex);
		}
		SoundFactory.GetInstance().Play(SoundFactory.BASE_CARD);
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			GameObject objCard = objPlayerCardList[iClientIndex][i];
			if (iClientIndex == 1)
			{
				if (i == 4 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					RemoveFakeCardShadow(objCard);
					objCard.GetComponent<Card>().iSeeCard = 1;
					objCard.GetComponent<CardAnim>().Play("openpai02");
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
			else
			{
				if (GameInfo.GetInstance().iRoomType == 0)
				{
					if (i == 0 && objCard.GetComponent<Card>().iSeeCard != 1)
					{
						objCard.GetComponent<Card>().SetMainTextureOffset(GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[objCard.GetComponent<Card>().iCardIndex]);
						RemoveFakeCardShadow(objCard);
						objCard.GetComponent<Card>().iSeeCard = 1;
						objCard.GetComponent<CardAnim>().Play("openpai02");
						StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
					}
				}
				else if (GameInfo.GetInstance().iRoomType == 1 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					if (pNode.iCardType >= 1 && pNode.iCardType <= 10)
					{
						objCard.GetComponent<Card>().SetMainTextureOffset(pNode.iMaxCards[objCard.GetComponent<Card>().iCardIndex]);
					}
					else
					{
						objCard.GetComponent<Card>().SetMainTextureOffset(pNode.iSelfCards[objCard.GetComponent<Card>().iCardIndex]);
					}
					RemoveFakeCardShadow(objCard);
					objCard.GetComponent<Card>().iSeeCard = 1;
					objCard.GetComponent<CardAnim>().Play("openpai03");
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
		}
		if (iClientIndex == 1 && pNode.iCardMove == 1)
		{
			return;
		}
		if (GameInfo.GetInstance().m_TableItem.iBoutNum == 5 && pNode.ifAbandon != 1)
		{
			StartCoroutine(BaseCardMove(iClientIndex, 0.15f));
		}
	}

	private IEnumerator BaseCardMove(int iClientIndex, float waitTime)
	{
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		yield return new WaitForSeconds(waitTime);
		if (pNode.iCardType >= 1 && pNode.iCardType <= 10)
		{
			for (int j = 0; j < objPlayerCardList[iClientIndex].Count; j++)
			{
				GameObject objPlayerCard = objPlayerCardList[iClientIndex][j];
				for (int k = 0; k < pNode.iMaxCards.Length; k++)
				{
					if (objPlayerCard.GetComponent<Card>().iSCardNum == pNode.iMaxCards[k])
					{
						objPlayerCard.GetComponent<Card>().iOrder = k;
						MoveChip(objPlayerCard, ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_niu_" + iClientIndex + "_" + k), 0.5f);
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < objPlayerCardList[iClientIndex].Count; j++)
			{
				GameObject objPlayerCard = objPlayerCardList[iClientIndex][j];
				MoveChip(objPlayerCard, ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_pos_" + iClientIndex + "_" + j), 0.5f);
			}
		}
		pNode.iCardMove = 1;
	}

	public void ResetCardMainColor(int iClientIndex, int[] iMaxCards)
	{
		this.ResetPlayerCardMainColor(iClientIndex, iMaxCards);
		this.ResetPublicCardMainColor(iMaxCards);
	}

	public void ResetCardMainColor(int iClientIndex)
	{
		this.ResetPlayerCardMainColor(iClientIndex);
	}

	private void ResetPlayerCardMainColor(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			return;
		}
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			objPlayerCardList[iClientIndex][i].GetComponent<Card>().SetCardMainColor(Color.white);
		}
	}

	private void ResetPublicCardMainColor()
	{
		for (int i = 0; i < objPublicCardList.Count; i++)
		{
			objPublicCardList[i].GetComponent<Card>().SetCardMainColor(Color.white);
		}
	}

	private void ResetPlayerCardMainColor(int iClientIndex, int[] iMaxCards)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			return;
		}
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			if (!IsMaxCard(iMaxCards, objPlayerCardList[iClientIndex][i].GetComponent<Card>().iSCardNum))
			{
				objPlayerCardList[iClientIndex][i].GetComponent<Card>().SetCardMainColor(Color.gray);
			}
		}
	}

	private void ResetPublicCardMainColor(int[] iMaxCards)
	{
		for (int i = 0; i < objPublicCardList.Count; i++)
		{
			if (!IsMaxCard(iMaxCards, objPublicCardList[i].GetComponent<Card>().iSCardNum))
			{
				objPublicCardList[i].GetComponent<Card>().SetCardMainColor(Color.gray);
			}
		}
	}

	private bool IsMaxCard(int[] iMaxCards, int iSCardNum)
	{
		bool value = false;
		for (int i = 0; i < iMaxCards.Length; i++)
		{
			if (iMaxCards[i] == iSCardNum)
			{
				value = true;
				break;
			}
		}
		return value;
	}

	private Vector3 getHighChipPos(Vector3 from, Vector3 to)
	{
		float num = 0.7f;
		float x = (to.x - from.x) * num + from.x;
		float y = to.y + 2.5f;
		float z = (to.z - from.z) * num + from.z;
		return new Vector3(x, y, z);
	}

	public void GrantCard(List<int> iDealCardOrders)
	{
		List<GameObject> list = new List<GameObject>();
		List<List<Vector3>> list2 = new List<List<Vector3>>();
		List<Vector3> list3 = new List<Vector3>();
		List<float> list4 = new List<float>();
		for (int i = GameInfo.GetInstance().m_TableItem.iLastBoutNum; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			for (int j = 0; j < iDealCardOrders.Count; j++)
			{
				int num = iDealCardOrders[j];
				int num2 = GameInfo.GetInstance().GetPlayerNode(num).iSelfCards[i];
				GameObject gameObject = GameObject.Find("Player_" + num + "_Card");
				if (gameObject == null)
				{
					gameObject = new GameObject("Player_" + num + "_Card");
					gameObject.transform.parent = base.gameObject.transform;
					gameObject.transform.position = Vector3.zero;
				}
				GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
				gameObject2.transform.parent = gameObject.transform;
				gameObject2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				gameObject2.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
				gameObject2.AddComponent<CardAnim>();
				gameObject2.GetComponent<Card>().Init(num, i, i);
				gameObject2.GetComponent<Card>().SetMainTextureOffset(num2);
				Debug.Log(num + ",bount:" + i + ",cardnum:" + num2);
				objCardList.Add(gameObject2);
				if (!objPlayerCardList.ContainsKey(num))
				{
					objPlayerCardList[num] = new List<GameObject>();
				}
				objPlayerCardList[num].Add(gameObject2);
				objTempCardList[objTempCardList.Count - 1].transform.parent = null;
				UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
				objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
				List<Vector3> list5 = new List<Vector3>();
				list5.Add(gameObject2.transform.position);
				Vector3 vector = ResourcesPrefs.GetVector3("Configs/card_pos", "card_pos_" + num + "_" + i);
				list5.Add(ResourcesPrefs.GetVector3("Configs/card_pos", "card_move_hight_pos"));
				list5.Add(vector);
				list.Add(gameObject2);
				list2.Add(list5);
				Vector3 vector2 = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + num);
				if ((i != 0 && (num != 1 || i != 4 || GameInfo.GetInstance().m_TableItem.cCallIn != 1)) || (i == 0 && num == 1))
				{
					vector2.x = 360f - vector2.x;
					vector2.y = 180f + vector2.y;
					vector2.z = 180f + vector2.z;
					gameObject2.GetComponent<Card>().iSeeCard = 1;
				}
				list3.Add(vector2);
				float item = 0.5f;
				if (num == 0)
				{
					item = 0.65f;
				}
				else if (num == 4)
				{
					item = 0.6f;
				}
				else if (num == 3)
				{
					item = 0.55f;
				}
				list4.Add(item);
			}
		}
		StartCoroutine(MoveCard(list, list2, list3, list4));
	}

	public void GiveUpBet()
	{
		StartCoroutine(GiveUp(1));
	}

	public IEnumerator GiveUp(int iClientIndex)
	{
		yield return new WaitForSeconds(0.01f);
		if (objPlayerCardList.ContainsKey(iClientIndex) && objPlayerCardList[iClientIndex] != null)
		{
			for (int j = 0; j < objPlayerCardList[iClientIndex].Count; j++)
			{
				if (iClientIndex == 1 && j == 4)
				{
					RemoveCardCollider(objPlayerCardList[iClientIndex][j]);
				}
				this.ResetShader(objPlayerCardList[iClientIndex][j]);
				this.FadeChip(objPlayerCardList[iClientIndex][j], 0f, 0.5f);
				this.MoveChip(objPlayerCardList[iClientIndex][j], ResourcesPrefs.GetVector3("Configs/card_pos", "give_up_card_pos_" + iClientIndex + "_" + objPlayerCardList[iClientIndex][j].GetComponent<Card>().iOrder), 0.5f);
			}
		}
		yield break;
	}

	private void ResetShader(GameObject vo)
	{
		if (!vo.GetComponent<Card>().isResetShader)
		{
			vo.GetComponent<Card>().isResetShader = true;
			vo.GetComponent<Card>().ResetCardShader(alpheShader);
		}
	}

	public void AgainLoginBankerCard(int iClientIndex)
	{
		LRPlayerNode lRPlayerNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		string text = "AgainLoginBankerCard " + lRPlayerNode.iCardType + "," + GameInfo.GetInstance().m_TableItem.iMiPaiStatus[iClientIndex] + ",";
		for (int i = 0; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			GameObject gameObject = GameObject.Find("Player_" + iClientIndex + "_Card");
			if (gameObject == null)
			{
				gameObject = new GameObject("Player_" + iClientIndex + "_Card");
				gameObject.transform.parent = base.gameObject.transform;
				gameObject.transform.position = Vector3.zero;
			}
			int num = lRPlayerNode.iSelfCards[i];
			if (lRPlayerNode.iCardType >= 1 && lRPlayerNode.iCardType <= 10 && GameInfo.GetInstance().m_TableItem.iMiPaiStatus[iClientIndex] == 1)
			{
				num = lRPlayerNode.iMaxCards[i];
			}
			text = text + lRPlayerNode.iSelfCards[i] + ",";
			text = text + lRPlayerNode.iMaxCards[i] + ",";
			text = text + num + ",";
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			gameObject2.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
			gameObject2.AddComponent<CardAnim>();
			gameObject2.GetComponent<Card>().Init(iClientIndex, i, i);
			gameObject2.GetComponent<Card>().SetMainTextureOffset(num);
			this.ResetCardShadows(gameObject2);
			objCardList.Add(gameObject2);
			if (!objPlayerCardList.ContainsKey(iClientIndex))
			{
				objPlayerCardList[iClientIndex] = new List<GameObject>();
			}
			objPlayerCardList[iClientIndex].Add(gameObject2);
			objTempCardList[objTempCardList.Count - 1].transform.parent = null;
			UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
			objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
			Vector3 vector = Vector3.zero;
			Vector3 zero = Vector3.zero;
			if (GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase && GameInfo.GetInstance().m_TableItem.iMiPaiStatus[iClientIndex] == 1)
			{
				vector = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				vector.x = 360f - vector.x;
				vector.y = 180f + vector.y;
				vector.z = 180f + vector.z;
				zero = ((lRPlayerNode.iCardType < 1 || lRPlayerNode.iCardType > 10) ? ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_pos_" + iClientIndex + "_" + i) : ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_niu_" + iClientIndex + "_" + i));
				gameObject2.GetComponent<Card>().iSeeCard = 1;
			}
			else
			{
				zero = ResourcesPrefs.GetVector3("Configs/card_pos", "banker_card_pos_" + iClientIndex + "_" + i);
				vector = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				if (i != 4 && iClientIndex == 1)
				{
					vector.x = 360f - vector.x;
					vector.y = 180f + vector.y;
					vector.z = 180f + vector.z;
					gameObject2.GetComponent<Card>().iSeeCard = 1;
				}
			}
			gameObject2.transform.Rotate(vector);
			gameObject2.transform.position = zero;
		}
		NGUILogger.Log(text);
		if (iClientIndex == 1)
		{
			StartCoroutine(AddCardCollider(1, 0.1f));
		}
	}

	public void AgainLoginCard(int iClientIndex)
	{
		LRPlayerNode lRPlayerNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		for (int i = 0; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			GameObject gameObject = GameObject.Find("Player_" + iClientIndex + "_Card");
			if (gameObject == null)
			{
				gameObject = new GameObject("Player_" + iClientIndex + "_Card");
				gameObject.transform.parent = base.gameObject.transform;
				gameObject.transform.position = Vector3.zero;
			}
			int num = lRPlayerNode.iSelfCards[i];
			if (lRPlayerNode.iCardType >= 1 && lRPlayerNode.iCardType <= 10 && GameInfo.GetInstance().m_TableItem.cBaseType == 1)
			{
				num = lRPlayerNode.iMaxCards[i];
			}
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			gameObject2.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
			gameObject2.AddComponent<CardAnim>();
			gameObject2.GetComponent<Card>().Init(iClientIndex, i, i);
			gameObject2.GetComponent<Card>().SetMainTextureOffset(num);
			this.ResetCardShadows(gameObject2);
			objCardList.Add(gameObject2);
			if (!objPlayerCardList.ContainsKey(iClientIndex))
			{
				objPlayerCardList[iClientIndex] = new List<GameObject>();
			}
			objPlayerCardList[iClientIndex].Add(gameObject2);
			objTempCardList[objTempCardList.Count - 1].transform.parent = null;
			UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
			objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
			Vector3 vector = Vector3.zero;
			Vector3 zero = Vector3.zero;
			if (GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase && GameInfo.GetInstance().m_TableItem.cBaseType == 1)
			{
				vector = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				vector.x = 360f - vector.x;
				vector.y = 180f + vector.y;
				vector.z = 180f + vector.z;
				zero = ((lRPlayerNode.iCardType < 1 || lRPlayerNode.iCardType > 10) ? ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_pos_" + iClientIndex + "_" + i) : ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_niu_" + iClientIndex + "_" + i));
				gameObject2.GetComponent<Card>().iSeeCard = 1;
			}
			else
			{
				zero = ResourcesPrefs.GetVector3("Configs/card_pos", "card_pos_" + iClientIndex + "_" + i);
				vector = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				if ((i != 0 && (iClientIndex != 1 || i != 4 || lRPlayerNode.cIfShowHand == 1)) || (i == 0 && iClientIndex == 1))
				{
					vector.x = 360f - vector.x;
					vector.y = 180f + vector.y;
					vector.z = 180f + vector.z;
					gameObject2.GetComponent<Card>().iSeeCard = 1;
				}
			}
			gameObject2.transform.Rotate(vector);
			gameObject2.transform.position = zero;
		}
		StartCoroutine(AddCardCollider(1, 0.1f));
		if (GameInfo.GetInstance().m_TableItem.iBoutNum != 5 && !GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase)
		{
			StartCoroutine(haveCow(0.1f));
		}
	}

	private void ResetCardShadows(GameObject objCard)
	{
		objCard.GetComponent<Card>().SetCastShadows(false);
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(objPrefabCardShadow);
		gameObject.transform.parent = objCard.transform;
		if (objCard.GetComponent<Card>().iClientIndex == 1)
		{
			gameObject.transform.localPosition = new Vector3(0.03f, 0f, 0f);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0.05f, 0f, 0f);
		}
		if (objCard.GetComponent<Card>().iSeeCard == 1)
		{
			gameObject.transform.localRotation = new Quaternion(0f, 0f, 180f, 0f);
		}
		else
		{
			gameObject.transform.localRotation = Quaternion.identity;
		}
		gameObject.transform.localScale = Vector3.one;
		objCard.GetComponent<Card>().SetCardShadow(gameObject);
	}

	private IEnumerator ResetCardShadowsDelay(GameObject objCard, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		objCard.GetComponent<Card>().SetCastShadows(false);
		GameObject objCardShadow = (GameObject)UnityEngine.Object.Instantiate(objPrefabCardShadow);
		objCardShadow.transform.parent = objCard.transform;
		if (objCard.GetComponent<Card>().iClientIndex == 1)
		{
			objCardShadow.transform.localPosition = new Vector3(0.03f, 0f, 0f);
		}
		else
		{
			objCardShadow.transform.localPosition = new Vector3(0.05f, 0f, 0f);
		}
		if (objCard.GetComponent<Card>().iSeeCard == 1)
		{
			objCardShadow.transform.localRotation = new Quaternion(0f, 0f, 180f, 0f);
		}
		else
		{
			objCardShadow.transform.localRotation = Quaternion.identity;
		}
		objCardShadow.transform.localScale = Vector3.one;
		objCard.GetComponent<Card>().SetCardShadow(objCardShadow);
		yield break;
	}

	public void RemovePlayerCardShadow(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex) || objPlayerCardList[iClientIndex] == null)
		{
			return;
		}
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			objPlayerCardList[iClientIndex][i].GetComponent<Card>().RemoveCardShadow();
			objPlayerCardList[iClientIndex][i].GetComponent<Card>().SetCastShadows(true);
		}
	}

	public void RemoveFakeCardShadow(GameObject objCard)
	{
		objCard.GetComponent<Card>().RemoveCardShadow();
		objCard.GetComponent<Card>().SetCastShadows(true);
	}

	private IEnumerator MoveCard(List<GameObject> objCards, List<List<Vector3>> paths, List<Vector3> roles, List<float> times)
	{
		for (int i = 0; i < objCards.Count; i++)
		{
			SoundFactory.GetInstance().Play(SoundFactory.FLOP_CARD);
			MoveChipByPath(objCards[i], paths[i], times[i]);
			RotateChip(objCards[i], roles[i], times[i] - 0.1f);
			yield return new WaitForSeconds(times[i] - 0.1f);
			if (objCards[i].GetComponent<Card>().iClientIndex == 1 && objCards[i].GetComponent<Card>().iCardIndex == 4)
			{
				StartCoroutine(AddCardCollider(1, 0.2f));
				if (GameInfo.GetInstance().iRoomType == 1)
				{
					GameController.GetInstance().SeeCardCountdown();
				}
			}
			ResetCardShadows(objCards[i]);
		}
		if (GameInfo.GetInstance().m_TableItem.iBoutNum != 5)
		{
			StartCoroutine(haveCow(0.1f));
		}
		Game.LRGameLogic.sharedInst().LockMsg(false);
		Game.LRGameLogic.sharedInst().SendDealOkReq();
	}

	private IEnumerator AddCardCollider(int iClientIndex, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			yield break;
		}
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			if (i == 4)
			{
				if (GameInfo.GetInstance().iRoomType == 0 && pNode.cIfShowHand == 1)
				{
					yield return null;
				}
				if (objPlayerCardList[iClientIndex][i].GetComponent<Card>().iSeeCard != 1)
				{
					AddCardCollider(objPlayerCardList[iClientIndex][i]);
				}
			}
		}
		yield break;
	}

	private void AddCardCollider(GameObject objCard)
	{
		if (objCard.GetComponent<CardCollider>() == null)
		{
			objCard.AddComponent<CardCollider>();
			objCard.GetComponent<CardCollider>().MouseDownEvent += ClickCardHandler;
		}
	}

	public void RemoveCardCollider(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			return;
		}
		for (int i = 0; i < objPlayerCardList[iClientIndex].Count; i++)
		{
			if (objPlayerCardList[iClientIndex][i].GetComponent<CardCollider>() != null)
			{
				UnityEngine.Object.Destroy(objPlayerCardList[iClientIndex][i].GetComponent<BoxCollider>());
				UnityEngine.Object.Destroy(objPlayerCardList[iClientIndex][i].GetComponent<CardCollider>());
			}
		}
	}

	private void RemoveCardCollider(GameObject objCard)
	{
		if (objCard.GetComponent<CardCollider>() != null)
		{
			UnityEngine.Object.Destroy(objCard.GetComponent<BoxCollider>());
			UnityEngine.Object.Destroy(objCard.GetComponent<CardCollider>());
		}
	}

	private void ClickCardHandler(GameObject vo)
	{
		RemoveCardCollider(vo);
		SeeCard(vo);
	}

	public void AutoSeeCard()
	{
		if (objPlayerCardList == null || !objPlayerCardList.ContainsKey(1) || objPlayerCardList[1] == null || objPlayerCardList[1].Count != 5)
		{
			return;
		}
		ClickCardHandler(objPlayerCardList[1][4]);
	}

	public void playSeeCard(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex) || objPlayerCardList[iClientIndex].Count == 0 || objPlayerCardList[iClientIndex][0] == null)
		{
			NGUILogger.Log("!objPlayerCardList.ContainsKey(iClientIndex) || objPlayerCardList[iClientIndex][0] == null");
			return;
		}
		if (objPlayerCardList[iClientIndex][0].GetComponent<CardAnim>().animName != string.Empty)
		{
			return;
		}
		if (iClientIndex != 1)
		{
			objPlayerCardList[iClientIndex][0].GetComponent<CardAnim>().Play("mipai02");
		}
		StartCoroutine(playSeeCardOver(objPlayerCardList[iClientIndex][0]));
	}

	public IEnumerator playSeeCardOver(GameObject obj)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 2.2f));
		obj.GetComponent<CardAnim>().Play("closepai");
		yield break;
	}

	public IEnumerator haveCow(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (GameInfo.GetInstance().iRoomType == 0 && !GameInfo.GetInstance().m_TableItem.haveCow && IfNiu())
		{
			GameController.GetInstance().AddHaveCowEff();
		}
		yield break;
	}

	public void SeeCard(GameObject objCard)
	{
		if (objCard.GetComponent<CardAnim>().animName != string.Empty)
		{
			return;
		}
		if (objCard.GetComponent<Card>().iCardIndex == 4 && objCard.GetComponent<Card>().iSeeCard != 1)
		{
			RemoveFakeCardShadow(objCard);
			objCard.GetComponent<CardAnim>().Play("mipai01");
			SoundFactory.GetInstance().Play(SoundFactory.SEE_CARD);
			objCard.GetComponent<Card>().iSeeCard = 1;
			StartCoroutine(ResetCardShadowsDelay(objCard, 2.2f));
			if (GameInfo.GetInstance().iRoomType == 0)
			{
				StartCoroutine(haveCow(2.3f));
			}
			else if (GameInfo.GetInstance().iRoomType == 1)
			{
				GameController.GetInstance().SeeCardOtherCountdown();
				if (GameInfo.GetInstance().m_TableItem.iBoutNum == 5)
				{
					StartCoroutine(BaseCardMove(1, 2.4f));
					StartCoroutine(GameController.GetInstance().BankerAddSmallCardType(1, 2.6f));
				}
			}
		}
	}

	public void RemoveCard()
	{
		RemovePlayerCard();
	}

	private void RemovePlayerCard()
	{
		foreach (int key in objPlayerCardList.Keys)
		{
			StartCoroutine(GiveUp(key));
		}
	}

	private void AddTempCards()
	{
		GameObject gameObject = new GameObject("Default_Card");
		gameObject.transform.parent = base.gameObject.transform;
		gameObject.transform.position = Vector3.zero;
		GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(objPrefabCardShadow);
		gameObject2.transform.parent = gameObject.transform;
		gameObject2.transform.position = ResourcesPrefs.GetVector3("Configs/card_pos", "all_card_shadow_pos");
		objTempCardList.Add(gameObject2);
		Vector3 vector = ResourcesPrefs.GetVector3("Configs/card_pos", "all_card_pos");
		for (int i = 0; i < 54; i++)
		{
			GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(objPrefabTempCard);
			gameObject3.transform.parent = gameObject.transform;
			gameObject3.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			gameObject3.transform.position = new Vector3(vector.x + UnityEngine.Random.Range(-0.2f, 0.2f), vector.y + (float)i * 0.03f, vector.z + UnityEngine.Random.Range(-0.1f, 0.1f));
			objTempCardList.Add(gameObject3);
		}
	}

	private void MoveChip(GameObject vo, Vector3 newPos, float time)
	{
		iTween.MoveTo(vo, iTween.Hash("position", newPos, "time", time, "easetype", iTween.EaseType.linear));
	}

	private void MoveChipByPath(GameObject vo, List<Vector3> path, float time)
	{
		iTween.MoveTo(vo, iTween.Hash("path", path.ToArray(), "time", time, "easetype", iTween.EaseType.linear));
	}

	private void RotateChip(GameObject vo, Vector3 newRotate, float time)
	{
		iTween.RotateTo(vo, iTween.Hash("rotation", newRotate, "time", time, "easetype", iTween.EaseType.linear));
	}

	private void ScaleChip(GameObject vo, Vector3 newScale, float time)
	{
		iTween.ScaleTo(vo, iTween.Hash("scale", newScale, "time", time, "easetype", iTween.EaseType.linear));
	}

	private void FadeChip(GameObject vo, float alpha, float time)
	{
		iTween.FadeTo(vo, iTween.Hash("alpha", alpha, "time", time, "easeType", iTween.EaseType.linear));
	}

	public void GuidSeeCard()
	{
		if (GameInfo.GetInstance().m_SelfPlayerNode.ifAbandon == 1 || !objPlayerCardList.ContainsKey(1))
		{
			return;
		}
		int num = -1;
		for (int i = 0; i < objPlayerCardList[1].Count; i++)
		{
			if (objPlayerCardList[1][i] != null && objPlayerCardList[1][i].GetComponent<Card>().iSeeCard != 1)
			{
				num = i;
			}
		}
		if (num != -1)
		{
			GameController.GetInstance().AddGuidSeeCard(num);
		}
	}

	public bool IfNiu()
	{
		bool result = false;
		List<GameObject> list = new List<GameObject>();
		if (objPlayerCardList == null || !objPlayerCardList.ContainsKey(1) || objPlayerCardList[1] == null)
		{
			return false;
		}
		for (int i = 0; i < objPlayerCardList[1].Count; i++)
		{
			if (objPlayerCardList[1][i] != null && objPlayerCardList[1][i].GetComponent<Card>().iSeeCard == 1)
			{
				list.Add(objPlayerCardList[1][i]);
			}
		}
		if (list.Count >= 3)
		{
			for (int j = 0; j < list.Count - 2; j++)
			{
				for (int k = j + 1; k < list.Count - 1; k++)
				{
					for (int l = k + 1; l < list.Count; l++)
					{
						int iCardValue = objPlayerCardList[1][j].GetComponent<Card>().iCardValue;
						int iCardValue2 = objPlayerCardList[1][k].GetComponent<Card>().iCardValue;
						int iCardValue3 = objPlayerCardList[1][l].GetComponent<Card>().iCardValue;
						if ((ConvertCardValue(iCardValue) + ConvertCardValue(iCardValue2) + ConvertCardValue(iCardValue3)) % 10 == 0)
						{
							result = true;
							GameInfo.GetInstance().m_TableItem.haveCow = true;
							return result;
						}
					}
				}
			}
		}
		return result;
	}

	private int ConvertCardValue(int cardType)
	{
		if (cardType == 14)
		{
			return 1;
		}
		if (cardType >= 2 && cardType <= 9)
		{
			return cardType;
		}
		return 10;
	}

	public void BankerGrandCard(List<int> iDealCardOrders)
	{
		List<GameObject> list = new List<GameObject>();
		List<List<Vector3>> list2 = new List<List<Vector3>>();
		List<Vector3> list3 = new List<Vector3>();
		List<float> list4 = new List<float>();
		for (int i = GameInfo.GetInstance().m_TableItem.iLastBoutNum; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			for (int j = 0; j < iDealCardOrders.Count; j++)
			{
				int num = iDealCardOrders[j];
				int num2 = GameInfo.GetInstance().GetPlayerNode(num).iSelfCards[i];
				GameObject gameObject = GameObject.Find("Player_" + num + "_Card");
				if (gameObject == null)
				{
					gameObject = new GameObject("Player_" + num + "_Card");
					gameObject.transform.parent = base.gameObject.transform;
					gameObject.transform.position = Vector3.zero;
				}
				GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
				gameObject2.transform.parent = gameObject.transform;
				gameObject2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				gameObject2.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
				gameObject2.AddComponent<CardAnim>();
				gameObject2.GetComponent<Card>().Init(num, i, i);
				gameObject2.GetComponent<Card>().SetMainTextureOffset(num2);
				objCardList.Add(gameObject2);
				if (!objPlayerCardList.ContainsKey(num))
				{
					objPlayerCardList[num] = new List<GameObject>();
				}
				objPlayerCardList[num].Add(gameObject2);
				objTempCardList[objTempCardList.Count - 1].transform.parent = null;
				UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
				objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
				List<Vector3> list5 = new List<Vector3>();
				list5.Add(gameObject2.transform.position);
				Vector3 vector = ResourcesPrefs.GetVector3("Configs/card_pos", "banker_card_pos_" + num + "_" + i);
				list5.Add(ResourcesPrefs.GetVector3("Configs/card_pos", "card_move_hight_pos"));
				list5.Add(vector);
				list.Add(gameObject2);
				list2.Add(list5);
				Vector3 vector2 = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + num);
				if (num == 1 && i != 4)
				{
					vector2.x = 360f - vector2.x;
					vector2.y = 180f + vector2.y;
					vector2.z = 180f + vector2.z;
					gameObject2.GetComponent<Card>().iSeeCard = 1;
				}
				list3.Add(vector2);
				float item = 0.5f;
				if (num == 0)
				{
					item = 0.65f;
				}
				else if (num == 4)
				{
					item = 0.6f;
				}
				else if (num == 3)
				{
					item = 0.55f;
				}
				list4.Add(item);
			}
		}
		StartCoroutine(MoveCard(list, list2, list3, list4));
	}
}
