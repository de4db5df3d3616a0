/*
 * Builds, animates and tears down the 3D cards of a card table. Init loads three prefabs and
 * stacks a deck of placeholder cards. Each deal (GrantCard, BankerGrandCard, or the AgainLogin
 * rebuilds after a reconnect) takes one placeholder off the top of that deck for every card. It
 * swaps that placeholder for a real card, records the card per seat in objPlayerCardList, and
 * tweens it or places it at a configured slot. Later calls flip cards face-up, regroup them, gray
 * out non-best cards, and fade them away, all by looking up the same per-seat lists. Seat 1 is
 * handled as the local player, and its card at position 4 is the one revealed by click or by
 * AutoSeeCard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardController : MonoBehaviour
{
	/// <summary>
	/// Transparent-capable shader swapped onto each card once, by ResetShader, just before GiveUp
	/// fades it to alpha 0.
	/// </summary>
	private Shader alpheShader;
	/// <summary>
	/// Prefab of the flat fake shadow attached under cards and under the deck; it must be loaded
	/// before AddTempCards runs.
	/// </summary>
	private GameObject objPrefabCardShadow;
	private GameObject objPrefabTempCard;
	private GameObject objPrefabCard;
	/// <summary>
	/// Visual deck: index 0 is the deck shadow, then 54 low-detail cards in rising height, so the
	/// last entry is always the top card. Every dealt card consumes the last entry, so dealing
	/// needs a non-empty list.
	/// </summary>
	private List<GameObject> objTempCardList = new List<GameObject>();
	/// <summary>
	/// Every real card instantiated by any deal or rebuild, across all seats.
	/// </summary>
	private List<GameObject> objCardList = new List<GameObject>();
	private List<GameObject> objPublicCardList = new List<GameObject>();
	/// <summary>
	/// Real cards keyed by seat index, each list in the order the cards were created (round 0
	/// first). Position i in a list is the card from round i, which is why position 4 means the
	/// fifth card.
	/// </summary>
	private Dictionary<int, List<GameObject>> objPlayerCardList = new Dictionary<int, List<GameObject>>();

	/// <summary>
	/// Stores the shader, loads the prefabs and builds the deck; the prefabs must be loaded first
	/// because AddTempCards instantiates two of them.
	/// </summary>
	public void Init(Shader alpheShader)
	{
		this.alpheShader = alpheShader;
		AddPrefabCard();
		AddTempCards();
	}

	private void AddPrefabCard()
	{
		// The "as GameObject" casts yield null rather than throwing if the loaded asset is of
		// another type.
		this.objPrefabCardShadow = StreamingAssets.GetInstance().Load("Models/Game/card_shadow.asset") as GameObject;
		this.objPrefabTempCard = StreamingAssets.GetInstance().Load("Models/Game/card_Low.asset") as GameObject;
		this.objPrefabCard = StreamingAssets.GetInstance().Load("Models/Game/card.asset") as GameObject;
	}

	/// <summary>
	/// Reveals a seat's hidden cards when the hand is settled and, once all cards are dealt,
	/// regroups them. It returns early for seats that never received cards.
	/// </summary>
	public void BaseCard(int iClientIndex)
	{
		if (!objPlayerCardList.ContainsKey(iClientIndex))
		{
			return;
		}
		// The local seat loses its click colliders first so the reveal below cannot race with a
		// manual click.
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
				// For the local seat only the fifth card can still be face-down, since GrantCard
				// deals the others face-up. Its texture was already set at deal time, so only the
				// fake shadow, flag and flip animation are needed.
				if (i == 4 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					RemoveFakeCardShadow(objCard);
					objCard.GetComponent<Card>().iSeeCard = 1;
					objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_OPENPAI02);
					// The fake shadow comes back after 0.4 s, once the flip animation has turned
					// the card over.
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
			else
			{
				// In room type 0 other seats hold only their first card face-down, so only
				// position 0 is turned, and its face is written from iSelfCards just before
				// flipping.
				if (GameInfo.GetInstance().iRoomType == 0)
				{
					if (i == 0 && objCard.GetComponent<Card>().iSeeCard != 1)
					{
						objCard.GetComponent<Card>().SetMainTextureOffset(GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[objCard.GetComponent<Card>().iCardIndex]);
						RemoveFakeCardShadow(objCard);
						objCard.GetComponent<Card>().iSeeCard = 1;
						objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_OPENPAI02);
						StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
					}
				}
				else if (GameInfo.GetInstance().iRoomType == 1 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					objCard.GetComponent<Card>().SetMainTextureOffset(GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[objCard.GetComponent<Card>().iCardIndex]);
					RemoveFakeCardShadow(objCard);
					objCard.GetComponent<Card>().iSeeCard = 1;
					objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_OPENPAI02);
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
		}
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		// iCardMove is set to 1 at the end of BaseCardMove, so the local seat is never regrouped
		// twice, for example after SeeCard already scheduled the move.
		if (iClientIndex == 1 && pNode.iCardMove == 1)
		{
			return;
		}
		// Regrouping happens only once the full hand is out (iBoutNum equals MAX_HAND_CARDS) and
		// the seat has not abandoned; the 0.65 s delay lets the flips finish first.
		if (GameInfo.GetInstance().m_TableItem.iBoutNum == GameConstant.MAX_HAND_CARDS && pNode.ifAbandon != 1)
		{
			StartCoroutine(BaseCardMove(iClientIndex, 0.65f));
		}
	}

	/// <summary>
	/// Banker-mode variant of BaseCard that also checks for a missing player node, and waits only
	/// 0.15 s before regrouping.
	/// </summary>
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
					objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_OPENPAI02);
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
						objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_OPENPAI02);
						StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
					}
				}
				else if (GameInfo.GetInstance().iRoomType == 1 && objCard.GetComponent<Card>().iSeeCard != 1)
				{
					// When iCardType is between 1 and 10 the face comes from iMaxCards at the
					// card's index rather than iSelfCards. This lets the shown order match the
					// grouping BaseCardMove will apply.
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
					// Other seats use the OPENPAI03 flip here, where BaseCard uses OPENPAI02.
					objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_OPENPAI03);
					StartCoroutine(ResetCardShadowsDelay(objCard, 0.4f));
				}
			}
		}
		if (iClientIndex == 1 && pNode.iCardMove == 1)
		{
			return;
		}
		if (GameInfo.GetInstance().m_TableItem.iBoutNum == GameConstant.MAX_HAND_CARDS && pNode.ifAbandon != 1)
		{
			StartCoroutine(BaseCardMove(iClientIndex, 0.15f));
		}
	}

	/// <summary>
	/// Moves one seat's cards into their final layout after waitTime. The player node is read
	/// before the wait, so the same node object is used after it.
	/// </summary>
	private IEnumerator BaseCardMove(int iClientIndex, float waitTime)
	{
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		yield return new WaitForSeconds(waitTime);
		// For iCardType 1 to 10, each card whose iSCardNum equals iMaxCards[k] goes to slot
		// base_card_niu_{seat}_{k} and gets iOrder k. GiveUp later uses iOrder to choose its slot.
		// Cards matching no entry stay where they are.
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
			// Any other card type keeps creation order: the j-th card goes to
			// base_card_pos_{seat}_{j}.
			for (int j = 0; j < objPlayerCardList[iClientIndex].Count; j++)
			{
				GameObject objPlayerCard = objPlayerCardList[iClientIndex][j];
				MoveChip(objPlayerCard, ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_pos_" + iClientIndex + "_" + j), 0.5f);
			}
		}
		// Marks the seat as regrouped; BaseCard and BankerBaseCard check this flag for the local
		// seat.
		pNode.iCardMove = 1;
	}

	/// <summary>
	/// Highlights a best hand by graying every card of the seat, and every public card, whose
	/// iSCardNum is not in iMaxCards; matching cards keep their current color.
	/// </summary>
	public void ResetCardMainColor(int iClientIndex, int[] iMaxCards)
	{
		this.ResetPlayerCardMainColor(iClientIndex, iMaxCards);
		this.ResetPublicCardMainColor(iMaxCards);
	}

	/// <summary>
	/// Sets every card of the seat back to white, which undoes the graying done by the two-argument
	/// overload.
	/// </summary>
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

	/// <summary>
	/// Only non-matching cards are touched. For example, with iMaxCards {3, 17, 25}, a card whose
	/// iSCardNum is 40 is grayed and one with 17 is left alone.
	/// </summary>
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

	/// <summary>
	/// Linear search for iSCardNum in iMaxCards. An empty array gives false, so every card would be
	/// grayed; the array must not be null.
	/// </summary>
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

	/// <summary>
	/// Returns a point 70% of the way from "from" to "to" in x and z, raised 2.5 above the target's
	/// height. For example, from (0,0,0) to (10,1,20) gives (7, 3.5, 14).
	/// </summary>
	private Vector3 getHighChipPos(Vector3 from, Vector3 to)
	{
		float percent = 0.7f;
		float x = (to.x - from.x) * percent + from.x;
		float y = to.y + 2.5f;
		float z = (to.z - from.z) * percent + from.z;
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Deals the rounds from iLastBoutNum up to (not including) iBoutNum. Within each round it goes
	/// through the seats in iDealCardOrders, collecting each card with its path, end rotation and
	/// travel time. MoveCard then animates them one after another.
	/// </summary>
	public void GrantCard(List<int> iDealCardOrders)
	{
		List<GameObject> objCards = new List<GameObject>();
		List<List<Vector3>> paths = new List<List<Vector3>>();
		List<Vector3> rotations = new List<Vector3>();
		List<float> times = new List<float>();
		for (int i = GameInfo.GetInstance().m_TableItem.iLastBoutNum; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			for (int j = 0; j < iDealCardOrders.Count; j++)
			{
				int iClientIndex = iDealCardOrders[j];
				int iCardNum = GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[i];
				// Each seat's cards are grouped under a "Player_{seat}_Card" object, found by name
				// or created under this controller at the origin.
				GameObject objPlayerCards = GameObject.Find("Player_" + iClientIndex + "_Card");
				if (objPlayerCards == null)
				{
					objPlayerCards = new GameObject("Player_" + iClientIndex + "_Card");
					objPlayerCards.transform.parent = gameObject.transform;
					objPlayerCards.transform.position = Vector3.zero;
				}
				GameObject objCard = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
				objCard.transform.parent = objPlayerCards.transform;
				objCard.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				// The new card starts at the top placeholder of the deck, which is then destroyed
				// and popped so the next card starts one step lower.
				objCard.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
				objCard.AddComponent<CardAnim>();
				objCard.GetComponent<Card>().Init(iClientIndex, i, i);
				objCard.GetComponent<Card>().SetMainTextureOffset(iCardNum);
				Debug.Log(iClientIndex + ",bount:" + i + ",cardnum:" + iCardNum);
				objCardList.Add(objCard);
				if (!objPlayerCardList.ContainsKey(iClientIndex))
				{
					objPlayerCardList[iClientIndex] = new List<GameObject>();
				}
				objPlayerCardList[iClientIndex].Add(objCard);
				objTempCardList[objTempCardList.Count - 1].transform.parent = null;
				UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
				objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
				// Three-point path: deck top, the shared lift point card_move_hight_pos, then the
				// seat slot card_pos_{seat}_{round}.
				List<Vector3> path = new List<Vector3>();
				path.Add(objCard.transform.position);
				Vector3 cardPos = ResourcesPrefs.GetVector3("Configs/card_pos", "card_pos_" + iClientIndex + "_" + i);
				path.Add(ResourcesPrefs.GetVector3("Configs/card_pos", "card_move_hight_pos"));
				path.Add(cardPos);
				objCards.Add(objCard);
				paths.Add(path);
				Vector3 rotation = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				// Chooses which cards land face-up. The local seat gets every card face-up except
				// round 4 when cCallIn is 1. Other seats get every card face-up except round 0.
				// Face-up cards are marked iSeeCard = 1.
				if ((i != 0 && (iClientIndex != 1 || i != 4 || GameInfo.GetInstance().m_TableItem.cCallIn != 1)) || (i == 0 && iClientIndex == 1))
				{
					// Flips the configured seat rotation to show the face. For example, card_rol
					// (10, 0, 0) becomes (350, 180, 180).
					rotation.x = 360f - rotation.x;
					rotation.y = 180f + rotation.y;
					rotation.z = 180f + rotation.z;
					objCard.GetComponent<Card>().iSeeCard = 1;
				}
				rotations.Add(rotation);
				// Travel time per card depends on the seat: 0.65 s for seat 0, 0.6 for seat 4,
				// 0.55 for seat 3 and 0.5 for all others.
				float time = 0.5f;
				if (iClientIndex == 0)
				{
					time = 0.65f;
				}
				else if (iClientIndex == 4)
				{
					time = 0.6f;
				}
				else if (iClientIndex == 3)
				{
					time = 0.55f;
				}
				times.Add(time);
			}
		}
		StartCoroutine(MoveCard(objCards, paths, rotations, times));
	}

	/// <summary>
	/// Folds the local seat's cards.
	/// </summary>
	public void GiveUpBet()
	{
		StartCoroutine(GiveUp(1));
	}

	/// <summary>
	/// Fades and moves away one seat's cards after a 0.01 s wait. The local seat's fifth card loses
	/// its collider first so it can no longer be clicked while leaving.
	/// </summary>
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
				// The shader swap must come before FadeChip so the alpha tween has a material that
				// can show transparency.
				this.ResetShader(objPlayerCardList[iClientIndex][j]);
				this.FadeChip(objPlayerCardList[iClientIndex][j], 0f, 0.5f);
				// The target slot is keyed by iOrder, so cards regrouped by BaseCardMove fold from
				// their grouped positions.
				this.MoveChip(objPlayerCardList[iClientIndex][j], ResourcesPrefs.GetVector3("Configs/card_pos", "give_up_card_pos_" + iClientIndex + "_" + objPlayerCardList[iClientIndex][j].GetComponent<Card>().iOrder), 0.5f);
			}
		}
		yield break;
	}

	/// <summary>
	/// isResetShader guards the swap so each card changes shader only once, even if GiveUp runs for
	/// it repeatedly.
	/// </summary>
	private void ResetShader(GameObject vo)
	{
		if (!vo.GetComponent<Card>().isResetShader)
		{
			vo.GetComponent<Card>().isResetShader = true;
			vo.GetComponent<Card>().ResetCardShader(alpheShader);
		}
	}

	/// <summary>
	/// Rebuilds a seat's banker-mode hand after a reconnect, creating all iBoutNum cards at once
	/// and placing them without tweens. The summary in strLog is written with NGUILogger at the
	/// end.
	/// </summary>
	public void AgainLoginBankerCard(int iClientIndex)
	{
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		string strLog = "AgainLoginBankerCard " + pNode.iCardType + "," + GameInfo.GetInstance().m_TableItem.iMiPaiStatus[iClientIndex] + ",";
		for (int i = 0; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			GameObject objPlayerCards = GameObject.Find("Player_" + iClientIndex + "_Card");
			if (objPlayerCards == null)
			{
				objPlayerCards = new GameObject("Player_" + iClientIndex + "_Card");
				objPlayerCards.transform.parent = gameObject.transform;
				objPlayerCards.transform.position = Vector3.zero;
			}
			int iCardNum = pNode.iSelfCards[i];
			// When the seat's iMiPaiStatus is 1 and it holds a type 1 to 10 hand, the face shown
			// at index i comes from iMaxCards, matching the regrouped layout used below.
			if (pNode.iCardType >= 1 && pNode.iCardType <= 10 && GameInfo.GetInstance().m_TableItem.iMiPaiStatus[iClientIndex] == 1)
			{
				iCardNum = pNode.iMaxCards[i];
			}
			strLog = strLog + pNode.iSelfCards[i] + ",";
			strLog = strLog + pNode.iMaxCards[i] + ",";
			strLog = strLog + iCardNum + ",";
			GameObject objCard = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
			objCard.transform.parent = objPlayerCards.transform;
			objCard.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			objCard.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
			objCard.AddComponent<CardAnim>();
			objCard.GetComponent<Card>().Init(iClientIndex, i, i);
			objCard.GetComponent<Card>().SetMainTextureOffset(iCardNum);
			// The fake shadow is created here, before this loop sets iSeeCard, so its rotation
			// follows whatever iSeeCard the card holds at this moment.
			this.ResetCardShadows(objCard);
			objCardList.Add(objCard);
			if (!objPlayerCardList.ContainsKey(iClientIndex))
			{
				objPlayerCardList[iClientIndex] = new List<GameObject>();
			}
			objPlayerCardList[iClientIndex].Add(objCard);
			objTempCardList[objTempCardList.Count - 1].transform.parent = null;
			UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
			objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
			Vector3 rotation = Vector3.zero;
			Vector3 cardPos = Vector3.zero;
			// A reconnect after the base phase with status 1 puts every card face-up straight into
			// its regrouped slot (base_card_niu when the type is 1 to 10, otherwise
			// base_card_pos). Otherwise the cards go to the banker slots and only the local seat's
			// first four are face-up.
			if (GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase && GameInfo.GetInstance().m_TableItem.iMiPaiStatus[iClientIndex] == 1)
			{
				rotation = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				rotation.x = 360f - rotation.x;
				rotation.y = 180f + rotation.y;
				rotation.z = 180f + rotation.z;
				cardPos = ((pNode.iCardType < 1 || pNode.iCardType > 10) ? ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_pos_" + iClientIndex + "_" + i) : ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_niu_" + iClientIndex + "_" + i));
				objCard.GetComponent<Card>().iSeeCard = 1;
			}
			else
			{
				cardPos = ResourcesPrefs.GetVector3("Configs/card_pos", "banker_card_pos_" + iClientIndex + "_" + i);
				rotation = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				if (i != 4 && iClientIndex == 1)
				{
					rotation.x = 360f - rotation.x;
					rotation.y = 180f + rotation.y;
					rotation.z = 180f + rotation.z;
					objCard.GetComponent<Card>().iSeeCard = 1;
				}
			}
			// Rotate turns the card relative to its instantiated rotation, and the position is
			// then set directly.
			objCard.transform.Rotate(rotation);
			objCard.transform.position = cardPos;
		}
		NGUILogger.Log(strLog);
		// Only the local seat receives click colliders, and only for a still-hidden fifth card.
		if (iClientIndex == 1)
		{
			StartCoroutine(AddCardCollider(1, 0.1f));
		}
	}

	/// <summary>
	/// Normal-mode reconnect rebuild. It follows AgainLoginBankerCard, but its decisions use
	/// cBaseType instead of iMiPaiStatus, and the deal slots card_pos instead of the banker slots.
	/// </summary>
	public void AgainLoginCard(int iClientIndex)
	{
		LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
		for (int i = 0; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			GameObject objPlayerCards = GameObject.Find("Player_" + iClientIndex + "_Card");
			if (objPlayerCards == null)
			{
				objPlayerCards = new GameObject("Player_" + iClientIndex + "_Card");
				objPlayerCards.transform.parent = gameObject.transform;
				objPlayerCards.transform.position = Vector3.zero;
			}
			int iCardNum = pNode.iSelfCards[i];
			if (pNode.iCardType >= 1 && pNode.iCardType <= 10 && GameInfo.GetInstance().m_TableItem.cBaseType == 1)
			{
				iCardNum = pNode.iMaxCards[i];
			}
			GameObject objCard = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
			objCard.transform.parent = objPlayerCards.transform;
			objCard.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			objCard.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
			objCard.AddComponent<CardAnim>();
			objCard.GetComponent<Card>().Init(iClientIndex, i, i);
			objCard.GetComponent<Card>().SetMainTextureOffset(iCardNum);
			this.ResetCardShadows(objCard);
			objCardList.Add(objCard);
			if (!objPlayerCardList.ContainsKey(iClientIndex))
			{
				objPlayerCardList[iClientIndex] = new List<GameObject>();
			}
			objPlayerCardList[iClientIndex].Add(objCard);
			objTempCardList[objTempCardList.Count - 1].transform.parent = null;
			UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
			objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
			Vector3 rotation = Vector3.zero;
			Vector3 cardPos = Vector3.zero;
			if (GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase && GameInfo.GetInstance().m_TableItem.cBaseType == 1)
			{
				rotation = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				rotation.x = 360f - rotation.x;
				rotation.y = 180f + rotation.y;
				rotation.z = 180f + rotation.z;
				cardPos = ((pNode.iCardType < 1 || pNode.iCardType > 10) ? ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_pos_" + iClientIndex + "_" + i) : ResourcesPrefs.GetVector3("Configs/card_pos", "base_card_niu_" + iClientIndex + "_" + i));
				objCard.GetComponent<Card>().iSeeCard = 1;
			}
			else
			{
				cardPos = ResourcesPrefs.GetVector3("Configs/card_pos", "card_pos_" + iClientIndex + "_" + i);
				rotation = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				// Same face-up rule as GrantCard, except the local fifth card is face-up when
				// cIfShowHand is 1.
				if ((i != 0 && (iClientIndex != 1 || i != 4 || pNode.cIfShowHand == 1)) || (i == 0 && iClientIndex == 1))
				{
					rotation.x = 360f - rotation.x;
					rotation.y = 180f + rotation.y;
					rotation.z = 180f + rotation.z;
					objCard.GetComponent<Card>().iSeeCard = 1;
				}
			}
			objCard.transform.Rotate(rotation);
			objCard.transform.position = cardPos;
		}
		// Always targets seat 1 regardless of iClientIndex; the coroutine itself returns if seat 1
		// has no cards.
		StartCoroutine(AddCardCollider(1, 0.1f));
		// While the hand is not complete and the base phase has not passed, the "have cow" check
		// runs after 0.1 s.
		if (GameInfo.GetInstance().m_TableItem.iBoutNum != GameConstant.MAX_HAND_CARDS && !GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase)
		{
			StartCoroutine(haveCow(0.1f));
		}
	}

	/// <summary>
	/// Replaces the card's real shadow casting with a child fake shadow. The offset is 0.03 in x
	/// for the local seat and 0.05 for others. Face-up cards get a different fixed local rotation
	/// than the identity used for face-down ones.
	/// </summary>
	private void ResetCardShadows(GameObject objCard)
	{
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
	}

	/// <summary>
	/// Same as ResetCardShadows but after waitTime, so the shadow is rebuilt only after a flip
	/// animation has ended. iSeeCard is read at that later moment.
	/// </summary>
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

	/// <summary>
	/// Undoes the fake shadows of a whole seat and turns real shadow casting back on.
	/// </summary>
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

	/// <summary>
	/// Removes one card's fake shadow and restores real shadow casting. This is done before each
	/// flip so no flat shadow shows during the animation.
	/// </summary>
	public void RemoveFakeCardShadow(GameObject objCard)
	{
		objCard.GetComponent<Card>().RemoveCardShadow();
		objCard.GetComponent<Card>().SetCastShadows(true);
	}

	/// <summary>
	/// Plays the dealt cards in sequence. Each card starts its path and rotation, then the loop
	/// waits time - 0.1 s (for example 0.65 - 0.1 = 0.55 s for seat 0). The next card therefore
	/// starts while the previous one is still finishing.
	/// </summary>
	private IEnumerator MoveCard(List<GameObject> objCards, List<List<Vector3>> paths, List<Vector3> rotations, List<float> times)
	{
		for (int i = 0; i < objCards.Count; i++)
		{
			SoundFactory.GetInstance().Play(SoundFactory.FLOP_CARD);
			MoveChipByPath(objCards[i], paths[i], times[i]);
			RotateChip(objCards[i], rotations[i], times[i] - 0.1f);
			yield return new WaitForSeconds(times[i] - 0.1f);
			// When the local seat's fifth card lands it becomes clickable after 0.2 s, and in room
			// type 1 the see-card countdown starts.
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
		if (GameInfo.GetInstance().m_TableItem.iBoutNum != GameConstant.MAX_HAND_CARDS)
		{
			StartCoroutine(haveCow(0.1f));
		}
		// Messages are unlocked and the deal acknowledged only after all cards have been animated,
		// so later server events cannot act on cards still in flight.
		Game.LRGameLogic.sharedInst().LockMsg(false);
		Game.LRGameLogic.sharedInst().SendDealOkReq();
	}

	/// <summary>
	/// After waitTime, gives the seat's fifth card a click collider if it is still face-down. In
	/// room type 0 with cIfShowHand 1 it first waits one frame, then does the same check.
	/// </summary>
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

	/// <summary>
	/// Adds the CardCollider and its click subscription only when none exists, so a card never gets
	/// two handlers.
	/// </summary>
	private void AddCardCollider(GameObject objCard)
	{
		if (objCard.GetComponent<CardCollider>() == null)
		{
			objCard.AddComponent<CardCollider>();
			objCard.GetComponent<CardCollider>().MouseDownEvent += ClickCardHandler;
		}
	}

	/// <summary>
	/// Removes both the BoxCollider and the CardCollider from every card of the seat that has a
	/// CardCollider.
	/// </summary>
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

	/// <summary>
	/// The collider is removed before SeeCard so further clicks cannot trigger a second reveal.
	/// </summary>
	private void ClickCardHandler(GameObject vo)
	{
		RemoveCardCollider(vo);
		SeeCard(vo);
	}

	/// <summary>
	/// Reveals the local fifth card as if clicked, but only when the local seat holds exactly
	/// MAX_HAND_CARDS cards.
	/// </summary>
	public void AutoSeeCard()
	{
		if (objPlayerCardList == null || !objPlayerCardList.ContainsKey(1) || objPlayerCardList[1] == null || objPlayerCardList[1].Count != GameConstant.MAX_HAND_CARDS)
		{
			return;
		}
		ClickCardHandler(objPlayerCardList[1][4]);
	}

	/// <summary>
	/// Plays the peek animation on a seat's first card, then closes it after a random 1.5 to 2.2 s.
	/// It does nothing while that card already has an animation name set. The local seat skips the
	/// opening animation and only gets the close.
	/// </summary>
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
			objPlayerCardList[iClientIndex][0].GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_MIPAI02);
		}
		StartCoroutine(playSeeCardOver(objPlayerCardList[iClientIndex][0]));
	}

	public IEnumerator playSeeCardOver(GameObject obj)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 2.2f));
		obj.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_CLOSEPAI);
		yield break;
	}

	/// <summary>
	/// After waitTime, in room type 0, shows the "have cow" effect when IfNiu finds one. IfNiu sets
	/// haveCow, so the effect is added only once while that flag stays set.
	/// </summary>
	public IEnumerator haveCow(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (GameInfo.GetInstance().iRoomType == 0 && !GameInfo.GetInstance().m_TableItem.haveCow && IfNiu())
		{
			GameController.GetInstance().AddHaveCowEff();
		}
		yield break;
	}

	/// <summary>
	/// Reveals the local seat's fifth card with the peek animation, but only when the card is idle
	/// and still face-down. The follow-up steps are staggered after it.
	/// </summary>
	public void SeeCard(GameObject objCard)
	{
		if (objCard.GetComponent<CardAnim>().animName != string.Empty)
		{
			return;
		}
		if (objCard.GetComponent<Card>().iCardIndex == 4 && objCard.GetComponent<Card>().iSeeCard != 1)
		{
			RemoveFakeCardShadow(objCard);
			objCard.GetComponent<CardAnim>().Play(CardAnim.ANIM_NAME_MIPAI01);
			SoundFactory.GetInstance().Play(SoundFactory.SEE_CARD);
			objCard.GetComponent<Card>().iSeeCard = 1;
			// The shadow returns after 2.2 s, the peek's duration. In room type 0 the niu check
			// follows at 2.3 s; in room type 1, on a full hand, the regroup starts at 2.4 s and
			// the banker type display at 2.6 s.
			StartCoroutine(ResetCardShadowsDelay(objCard, 2.2f));
			if (GameInfo.GetInstance().iRoomType == 0)
			{
				StartCoroutine(haveCow(2.3f));
			}
			else if (GameInfo.GetInstance().iRoomType == 1)
			{
				GameController.GetInstance().SeeCardOtherCountdown();
				if (GameInfo.GetInstance().m_TableItem.iBoutNum == GameConstant.MAX_HAND_CARDS)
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

	/// <summary>
	/// Folds every seat that ever received cards by starting GiveUp for each key. The cards stay in
	/// the lists and in the scene, only faded and moved.
	/// </summary>
	private void RemovePlayerCard()
	{
		foreach (int key in objPlayerCardList.Keys)
		{
			StartCoroutine(GiveUp(key));
		}
	}

	/// <summary>
	/// Builds the deck: a shadow at all_card_shadow_pos, then 54 placeholders stacked 0.03 higher
	/// each, with random jitter of ±0.2 in x and ±0.1 in z. For example, card 10 sits 0.3 above
	/// all_card_pos.
	/// </summary>
	private void AddTempCards()
	{
		GameObject objDefaultCard = new GameObject("Default_Card");
		objDefaultCard.transform.parent = gameObject.transform;
		objDefaultCard.transform.position = Vector3.zero;
		GameObject objCardShadow = (GameObject)UnityEngine.Object.Instantiate(objPrefabCardShadow);
		objCardShadow.transform.parent = objDefaultCard.transform;
		objCardShadow.transform.position = ResourcesPrefs.GetVector3("Configs/card_pos", "all_card_shadow_pos");
		objTempCardList.Add(objCardShadow);
		Vector3 allCardPos = ResourcesPrefs.GetVector3("Configs/card_pos", "all_card_pos");
		for (int i = 0; i < 54; i++)
		{
			GameObject objTempCard = (GameObject)UnityEngine.Object.Instantiate(objPrefabTempCard);
			objTempCard.transform.parent = objDefaultCard.transform;
			objTempCard.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			objTempCard.transform.position = new Vector3(allCardPos.x + UnityEngine.Random.Range(-0.2f, 0.2f), allCardPos.y + i * 0.03f, allCardPos.z + UnityEngine.Random.Range(-0.1f, 0.1f));
			objTempCardList.Add(objTempCard);
		}
	}

	/// <summary>
	/// iTween helpers, all linear: move to a point, follow a path, rotate, scale, or fade alpha
	/// over the given time.
	/// </summary>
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

	/// <summary>
	/// Asks the controller to guide the player to a face-down card of the local seat, unless the
	/// player abandoned. The loop keeps overwriting the index, so the last unseen position is
	/// chosen, and nothing happens if all are face-up.
	/// </summary>
	public void GuidSeeCard()
	{
		if (GameInfo.GetInstance().m_SelfPlayerNode.ifAbandon == 1 || !objPlayerCardList.ContainsKey(1))
		{
			return;
		}
		int iCardIndex = -1;
		for (int i = 0; i < objPlayerCardList[1].Count; i++)
		{
			if (objPlayerCardList[1][i] != null && objPlayerCardList[1][i].GetComponent<Card>().iSeeCard != 1)
			{
				iCardIndex = i;
			}
		}
		if (iCardIndex != -1)
		{
			GameController.GetInstance().AddGuidSeeCard(iCardIndex);
		}
	}

	/// <summary>
	/// Checks for a "niu": three face-up local cards whose converted values add to a multiple of
	/// 10. On success it sets m_TableItem.haveCow and returns true. The loop bounds come from the
	/// number of face-up cards, but values are read from the seat's card list at positions j, k and
	/// l.
	/// </summary>
	public bool IfNiu()
	{
		bool result = false;
		List<GameObject> objSeeCards = new List<GameObject>();
		if (objPlayerCardList == null || !objPlayerCardList.ContainsKey(1) || objPlayerCardList[1] == null)
		{
			return false;
		}
		for (int i = 0; i < objPlayerCardList[1].Count; i++)
		{
			if (objPlayerCardList[1][i] != null && objPlayerCardList[1][i].GetComponent<Card>().iSeeCard == 1)
			{
				objSeeCards.Add(objPlayerCardList[1][i]);
			}
		}
		if (objSeeCards.Count >= 3)
		{
			for (int j = 0; j < objSeeCards.Count - 2; j++)
			{
				for (int k = j + 1; k < objSeeCards.Count - 1; k++)
				{
					for (int l = k + 1; l < objSeeCards.Count; l++)
					{
						int iCardValue = objPlayerCardList[1][j].GetComponent<Card>().iCardValue;
						int iCardValue2 = objPlayerCardList[1][k].GetComponent<Card>().iCardValue;
						int iCardValue3 = objPlayerCardList[1][l].GetComponent<Card>().iCardValue;
						// For example, values 14, 5 and 4 convert to 1 + 5 + 4 = 10, and 10 % 10
						// == 0, so the check succeeds.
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

	/// <summary>
	/// Maps a card value to its points: 14 counts 1, 2 to 9 count face value, and everything else
	/// counts 10.
	/// </summary>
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

	/// <summary>
	/// Banker-mode deal. It works like GrantCard but targets the banker_card_pos slots, and only
	/// the local seat's cards other than round 4 land face-up; every other seat keeps its
	/// configured rotation.
	/// </summary>
	public void BankerGrandCard(List<int> iDealCardOrders)
	{
		List<GameObject> objCards = new List<GameObject>();
		List<List<Vector3>> paths = new List<List<Vector3>>();
		List<Vector3> rotations = new List<Vector3>();
		List<float> times = new List<float>();
		for (int i = GameInfo.GetInstance().m_TableItem.iLastBoutNum; i < GameInfo.GetInstance().m_TableItem.iBoutNum; i++)
		{
			for (int j = 0; j < iDealCardOrders.Count; j++)
			{
				int iClientIndex = iDealCardOrders[j];
				int iCardNum = GameInfo.GetInstance().GetPlayerNode(iClientIndex).iSelfCards[i];
				GameObject objPlayerCards = GameObject.Find("Player_" + iClientIndex + "_Card");
				if (objPlayerCards == null)
				{
					objPlayerCards = new GameObject("Player_" + iClientIndex + "_Card");
					objPlayerCards.transform.parent = gameObject.transform;
					objPlayerCards.transform.position = Vector3.zero;
				}
				GameObject objCard = (GameObject)UnityEngine.Object.Instantiate(objPrefabCard);
				objCard.transform.parent = objPlayerCards.transform;
				objCard.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				objCard.transform.position = objTempCardList[objTempCardList.Count - 1].transform.position;
				objCard.AddComponent<CardAnim>();
				objCard.GetComponent<Card>().Init(iClientIndex, i, i);
				objCard.GetComponent<Card>().SetMainTextureOffset(iCardNum);
				objCardList.Add(objCard);
				if (!objPlayerCardList.ContainsKey(iClientIndex))
				{
					objPlayerCardList[iClientIndex] = new List<GameObject>();
				}
				objPlayerCardList[iClientIndex].Add(objCard);
				objTempCardList[objTempCardList.Count - 1].transform.parent = null;
				UnityEngine.Object.DestroyObject(objTempCardList[objTempCardList.Count - 1]);
				objTempCardList.Remove(objTempCardList[objTempCardList.Count - 1]);
				List<Vector3> path = new List<Vector3>();
				path.Add(objCard.transform.position);
				Vector3 cardPos = ResourcesPrefs.GetVector3("Configs/card_pos", "banker_card_pos_" + iClientIndex + "_" + i);
				path.Add(ResourcesPrefs.GetVector3("Configs/card_pos", "card_move_hight_pos"));
				path.Add(cardPos);
				objCards.Add(objCard);
				paths.Add(path);
				Vector3 rotation = ResourcesPrefs.GetVector3("Configs/card_pos", "card_rol_" + iClientIndex);
				if (iClientIndex == 1 && i != 4)
				{
					rotation.x = 360f - rotation.x;
					rotation.y = 180f + rotation.y;
					rotation.z = 180f + rotation.z;
					objCard.GetComponent<Card>().iSeeCard = 1;
				}
				rotations.Add(rotation);
				float time = 0.5f;
				if (iClientIndex == 0)
				{
					time = 0.65f;
				}
				else if (iClientIndex == 4)
				{
					time = 0.6f;
				}
				else if (iClientIndex == 3)
				{
					time = 0.55f;
				}
				times.Add(time);
			}
		}
		StartCoroutine(MoveCard(objCards, paths, rotations, times));
	}
}
