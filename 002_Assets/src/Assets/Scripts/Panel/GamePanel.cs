/*
 * Drives the 3D card table: it spawns the table model and keeps two child containers, one holding
 * a ChipController and one holding a CardController. Most public methods simply pass game events
 * to one of these controllers, and they do nothing, or return a delay of 0, while that container
 * is null. AddPlayer and CreateCards must run before chip or card events have any effect, and
 * Reset destroys both containers again. Two coroutines move ante and round bets into the pot,
 * keeping the GameInfo table totals and GameController's money display in step. Update handles the
 * F10 screenshot key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePanel : MonoBehaviour {

    public Shader alpheShader;

    /// <summary>
    /// Cards container; it is created by CreateCards, destroyed by RemoveCards, and every card call
    /// is gated on it not being null.
    /// </summary>
    private GameObject objAllCard;
    /// <summary>
    /// Chips container; it is created by AddPlayer, destroyed by RemoveChip, and every chip call is
    /// gated on it not being null.
    /// </summary>
    private GameObject objAllChip;


    /// <summary>
    /// Counted in frames, not seconds. Starting at 150 lets the first F10 press capture at once,
    /// because the first Update raises it to 151.
    /// </summary>
    private int intervalTime = 150;     //截屏时间拦截

    public void Init() {
        // The model comes from the project's StreamingAssets loader and is cloned, so the loaded
        // asset itself is never placed in the scene.
        GameObject table = StreamingAssets.GetInstance().Load("Models/Game/desk_back.asset") as GameObject;
        GameObject go = (GameObject)Instantiate(table);
        go.transform.parent = this.gameObject.transform;
        go.transform.position = Vector3.zero;
    }

    public void AddPlayer() {
        // Any old chip container is destroyed first, so at most one ChipController exists and the
        // field never points at a stale one.
        RemoveChip();
        objAllChip = new GameObject("All_Chip");
        objAllChip.transform.parent = this.gameObject.transform;
        objAllChip.transform.position = Vector3.zero;
        objAllChip.AddComponent<ChipController>();
        objAllChip.GetComponent<ChipController>().Init();
    }

    private void RemoveChip() {
        if (objAllChip != null) {
            // Destroy only takes effect at the end of the frame, so unparenting removes the object
            // from this panel's children right away.
            objAllChip.transform.parent = null;
            GameObject.DestroyObject(objAllChip);
            objAllChip = null;
        }
    }

    public void DetermineBet()
    {
        if (objAllChip != null)
        {
            objAllChip.GetComponent<ChipController>().DetermineBet();
        }
    }

    public void BetChip(int betMoney) {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().AddBetChip(betMoney);
        }
    }

    public void SureBet() {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().sureBet();
        }
    }

    /// <summary>
    /// Returns the controller's delay so the caller can wait for the chip animation, or 0 when no
    /// chip container exists.
    /// </summary>
    public float CallBet() {
        float delayTime = 0;
        if (objAllChip != null) {
            delayTime = objAllChip.GetComponent<ChipController>().CallBet();
        }
        return delayTime;
    }

    public float PassBet() {
        float delayTime = 0;
        if (objAllChip != null) {
            delayTime = objAllChip.GetComponent<ChipController>().PassBet();
        }
        return delayTime;
    }

    /// <summary>
    /// The delay adds up both parts. It is the chip controller's PassBet delay plus 0.7 seconds
    /// when cards exist, so with both containers it is that delay + 0.7.
    /// </summary>
    public float GiveUpBet() {
        float delayTime = 0;
        if (objAllChip != null) {
            delayTime = objAllChip.GetComponent<ChipController>().PassBet();
        }
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().GiveUpBet();
            delayTime += 0.7f;
        }
        
        return delayTime;
    }


    public void GiveUp(int iClientIndex) {
        if (objAllCard != null) {
            // The card controller's GiveUp is a coroutine, so it has to be started here on this
            // MonoBehaviour.
            StartCoroutine(objAllCard.GetComponent<CardController>().GiveUp(iClientIndex));
        }
    }

    public void SeeCard(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().playSeeCard(iClientIndex);
        }
    }

    public void AgainLoginPlayerBet() {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().AgainLoginPlayerBet();
        }
    }

    public void PlayerBet(int iClientIndex, int betMoney, int iBoutNum) {
        // A bet of 0 makes no chip animation at all.
        if (betMoney == 0) {
            return;
        }
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().PlayerBet(iClientIndex, betMoney, iBoutNum);
        }
    }

    public void GrantCard() {
        if (objAllCard != null) {
            // Cards are dealt in the seat order kept in GameInfo's table item, the same order
            // betBasePoint uses for antes.
            objAllCard.GetComponent<CardController>().GrantCard(GameInfo.GetInstance().m_TableItem.iDealCardOrders);
        }
    }

    public void BankerGrantCard() {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().BankerGrandCard(GameInfo.GetInstance().m_TableItem.iDealCardOrders);
        }
    }

    public void AgainLoginCard(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().AgainLoginCard(iClientIndex);
        }
    }

    public void AgainLoginBankerCard(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().AgainLoginBankerCard(iClientIndex);
        }
    }

    public void RemovePlayerCardShadow(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().RemovePlayerCardShadow(iClientIndex);
        }
    }

    public void RemoveCardCollider() {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().RemoveCardCollider(1);
        }
    }

    public void BaseCard(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().BaseCard(iClientIndex);
        }
    }

    public void BankerBaseCard(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().BankerBaseCard(iClientIndex);
        }
    }

    /// <summary>
    /// This overload passes the chosen cards along with the seat; the one below passes only the
    /// seat.
    /// </summary>
    public void ResetCardMainColor(int iClientIndex, int[] iMaxCards) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().ResetCardMainColor(iClientIndex, iMaxCards);
        }
    }

    public void ResetCardMainColor(int iClientIndex) {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().ResetCardMainColor(iClientIndex);
        }
    }

    public void AddGuidSeeCard() {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().GuidSeeCard();
        }
    }

    public void AddPlayerGetMoneyEffect(int iClientIndex, int iMoney) {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().GetWinChips(iClientIndex, iMoney);
        }
    }

    public void AddPlayerGetMoneyEffectOver(int iClientIndex) {
        if (objAllChip != null) {
            // Seat index 1 has its own controller call, matching the special handling of index 1
            // in betNormalPointOver.
            if (iClientIndex == 1) {
                objAllChip.GetComponent<ChipController>().MeGetWinChipsOver();
            } else {
                objAllChip.GetComponent<ChipController>().GetWinChipsOver(iClientIndex);
            }
        }
    }

    public void ClearAllBetChips() {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().clearAllBetChips();
        }
    }

    public void RemovePlayerGetMoney(int index) {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().RemovePlayerGetChip(index);
        }
    }

    public void RemoveCard() {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().RemoveCard();
        }
    }

    public void ResetPlayerChip() {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().AddPlayerChip();
        }
    }

    /// <summary>
    /// This works like AddPlayer: the old cards container is destroyed, then a new one gets a
    /// CardController that receives alpheShader.
    /// </summary>
    public void CreateCards() {
        RemoveCards();
        objAllCard = new GameObject("All_Card");
        objAllCard.transform.parent = this.gameObject.transform;
        objAllCard.transform.position = Vector3.zero;
        objAllCard.AddComponent<CardController>();
        objAllCard.GetComponent<CardController>().Init(this.alpheShader);
    }

    private void RemoveCards() {
        if (objAllCard != null) {
            objAllCard.transform.parent = null;
            GameObject.DestroyObject(objAllCard);
            objAllCard = null;
        }
    }

    /// <summary>
    /// After a reset, every chip and card forwarder does nothing until AddPlayer and CreateCards
    /// run again.
    /// </summary>
    public void Reset() {
        RemoveCards();
        RemoveChip();
    }

    /// <summary>
    /// Must be run with StartCoroutine. Each seated player in deal order pays the base point: for
    /// example, with a base point of 10 and three players, each iBuffB1 drops by 10 while the table
    /// total and each player's iTotalBetMoney rise by 10, so the table total grows by 30. Seats
    /// with no node, or no chip container, are skipped without waiting.
    /// </summary>
    public IEnumerator betBasePoint() {
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.iDealCardOrders.Count; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(GameInfo.GetInstance().m_TableItem.iDealCardOrders[i]);
            if (pNode != null && objAllChip != null) {
                pNode.iBuffB1 -= GameInfo.GetInstance().m_TableItem.iBasePoint;
                objAllChip.GetComponent<ChipController>().betBasePoint(GameInfo.GetInstance().m_TableItem.iDealCardOrders[i], GameInfo.GetInstance().m_TableItem.iBasePoint);
                GameController.GetInstance().updatePlayerMoneyByIndex(GameInfo.GetInstance().m_TableItem.iDealCardOrders[i], pNode);
                GameInfo.GetInstance().m_TableItem.iTotalBetMoney += GameInfo.GetInstance().m_TableItem.iBasePoint;
                pNode.iTotalBetMoney += GameInfo.GetInstance().m_TableItem.iBasePoint;
                yield return new WaitForSeconds(0.01f);
            }
        }
        // This pause lets the last chip animation play before the pot display updates and the
        // cards are dealt.
        yield return new WaitForSeconds(0.7f);
        GameController.GetInstance().updateTotalBetMoney();
        GrantCard();
        // The current bout number is stored as the last one once the antes are in.
        GameInfo.GetInstance().m_TableItem.iLastBoutNum = GameInfo.GetInstance().m_TableItem.iBoutNum;
    }

    public void PutLoseChips(int iClientIndex, int betMoney) {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().PutLoseChips(iClientIndex, betMoney);
        }
    }

    public void betNormalPoint(int iClientIndex, int betMoney) {
        if (GameInfo.GetInstance().m_TableItem.GetPlayerNode(iClientIndex) != null && objAllChip != null) {
            objAllChip.GetComponent<ChipController>().betNormalPoint(iClientIndex, betMoney);
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. It collects every pending iBetMoney into the pot in
    /// CLIENT_ORDER sequence, then resets the controller's bet-chip count.
    /// </summary>
    public IEnumerator betNormalPointOver() {
        // The first wait is 0.7 seconds if any seat from 0 to PLAYER_NUM-1 has a pending bet, and
        // 0.01 seconds otherwise.
        float delayTime = 0.01f;
        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (pNode != null && pNode.iBetMoney != 0) {
                delayTime = 0.7f;
                break;
            }
        }
        yield return new WaitForSeconds(delayTime);

        for (int i = 0; i < GameConstant.CLIENT_ORDER.Length; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(GameConstant.CLIENT_ORDER[i]);
            if (pNode != null && objAllChip != null && pNode.iBetMoney != 0) {
                objAllChip.GetComponent<ChipController>().betNormalPointOver(GameConstant.CLIENT_ORDER[i], pNode.iBetMoney);
                GameInfo.GetInstance().m_TableItem.iTotalBetMoney += pNode.iBetMoney;
                // Only seat 1 has its iTotalBetMoney raised here and its bet chips removed through
                // removeBetChip. The other seats get removePlayerMoney instead.
                if (GameConstant.CLIENT_ORDER[i] == 1) {
                    GameController.GetInstance().removeBetChip();
                    pNode.iTotalBetMoney += pNode.iBetMoney;
                } else {
                    GameController.GetInstance().removePlayerMoney(GameConstant.CLIENT_ORDER[i]);
                }
                // Zeroing the bet stops it from being counted twice if the coroutine runs again.
                pNode.iBetMoney = 0;
                GameController.GetInstance().updatePlayerMoneyByIndex(GameConstant.CLIENT_ORDER[i], pNode);
                yield return new WaitForSeconds(0.01f);
            }
        }
        yield return new WaitForSeconds(0.7f);
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().resetPlayBetChipNum();
        }
        GameController.GetInstance().updateTotalBetMoney();
    }

    public void AutoBet() {
        if (objAllChip != null) {
            StartCoroutine(objAllChip.GetComponent<ChipController>().AutoBet());
        }
    }

    public void AutoCall() {
        if (objAllChip != null) {
            objAllChip.GetComponent<ChipController>().AddCallBetChip();
        }
    }

    public void AutoSeeCard() {
        if (objAllCard != null) {
            objAllCard.GetComponent<CardController>().AutoSeeCard();
        }
    }

    void Update() {
        // The counter grows once per frame, so the real gap between screenshots depends on the
        // frame rate.
        intervalTime = intervalTime + 1;
        if (Input.GetKey(KeyCode.F10) && intervalTime > 150) {
            SoundFactory.GetInstance().Play(SoundFactory.ITEMCAMERA);
            // The JPG goes to the user's desktop. Its name combines a fixed prefix, the player's
            // nickname and the game number, with trailing NUL characters trimmed.
            Application.CaptureScreenshot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "//斗牛_v1.1.0 _" + GameInfo.GetInstance().m_SelfPlayerNode.szNickName + "_" + GameInfo.GetInstance().m_TableItem.szGameNum.Trim('\0') + ".jpg");
            intervalTime = 0;
        }
    }
}
