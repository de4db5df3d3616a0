/*
 * Connects the network game logic, the shared GameInfo state and four UI panels for a card-betting
 * table. Awake stores the instance, and other scripts reach it through GetInstance. Inbound events
 * draw seats, bets, reveals and settlement on GamePanel, PlayerPanel, FunctionPanel and
 * ResultPanel. Local actions such as bet, call, pass and fold update the UI, wait for the panel
 * animation where one exists, and then send SendPointDemandReq. Client index 1 is the local player
 * throughout. The two settlement coroutines play a timed sequence of chip, win and bankruptcy
 * effects and end in CheckPlayerNextGame, which either leaves the table or resets every player
 * node and returns to the lobby.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Platform;

/// <summary>
/// 游戏控制器（游戏业务逻辑模块）
/// </summary>
public class GameController : MonoBehaviour {
    /// <summary>
    /// 游戏主逻辑面板
    /// </summary>
    public GamePanel GamePanel;
    /// <summary>
    /// 玩家面板
    /// </summary>
    public PlayerPanel PlayerPanel;
    /// <summary>
    /// 功能面板
    /// </summary>
    public FunctionPanel FunctionPanel;
    /// <summary>
    /// 结算面板
    /// </summary>
    public ResultPanel ResultPanel;

    /// <summary>
    /// Holds the instance most recently set by Awake. If a second controller wakes, it replaces the
    /// first.
    /// </summary>
    private static GameController gameController;

    /// <summary>
    /// 初始化资源
    /// </summary>
    void Awake(){
        // Storing the instance here makes GetInstance usable by other components once this object
        // has woken.
        gameController = this;
    }

    /// <summary>
    /// 获取GameController的实例
    /// </summary>
    /// <returns>GameController对象的实例</returns>
    public static GameController GetInstance(){
        // Returns whatever Awake last stored, or null if no controller has woken yet.
        return gameController;
    }

    /// <summary>
    /// 自动初始化控制器
    /// </summary>
    public void Initialise() {
        // Initialises the function panel first, then the game panel. Cards are created separately
        // through CreateCards.
        FunctionPanel.Init();
        GamePanel.Init();
    }

    /// <summary>
    /// 创建卡片
    /// </summary>
    public void CreateCards(){
        // ChangeTable, ContinueGame and both reconnect methods also call this to rebuild the card
        // objects.
        GamePanel.CreateCards();
    }

    /// <summary>
    /// 添加玩家
    /// </summary>
    /// <param name="iClientIndex">位置</param>
    public void AddPlayer(int iClientIndex){ 
        // Seat 1 is the local player. It is drawn by GamePanel and FunctionPanel and also sets the
        // window title. Every other seat is drawn only by PlayerPanel.
        if (iClientIndex == 1) {
            // iRoomType 0 selects the first title prefix and any other value selects the second.
            // Both titles append the local nickname and the table's szGameNum.
            if (GameInfo.GetInstance().iRoomType == 0){
                CPlatformAPI.sharedInst().SetWindowTitle("疯狂加注 v1.1.0 " + GameInfo.GetInstance().m_SelfPlayerNode.szNickName + " " + GameInfo.GetInstance().m_TableItem.szGameNum);
            } else {
                CPlatformAPI.sharedInst().SetWindowTitle("看牌抢庄 v1.1.0 " + GameInfo.GetInstance().m_SelfPlayerNode.szNickName + " " + GameInfo.GetInstance().m_TableItem.szGameNum);
            }

            GamePanel.AddPlayer();
            FunctionPanel.UpdateUserInfo();
        } else {
            PlayerPanel.AddPlayer(iClientIndex);
        }
    }

    /// <summary>
    /// 移除玩家
    /// </summary>
    /// <param name="iClientIndex">玩家位置下标</param>
    public void RemovePlayer(int iClientIndex){
        // Clears the seat display and that seat's money label together, so neither outlives the
        // player.
        PlayerPanel.RemovePlayer(iClientIndex);
        FunctionPanel.removePlayerMoney(iClientIndex);
    }

    /// <summary>
    /// 添加玩家准备
    /// </summary>
    /// <param name="iClientIndex">玩家位置</param>
    public void AddReadyOK(int iClientIndex){ 
        PlayerPanel.AddReadyOK(iClientIndex);
    }

    /// <summary>
    /// 添加玩家掉线
    /// </summary>
    /// <param name="iClientIndex">玩家位置</param>
    public void AddPlayerLineOff(int iClientIndex) {
        // A disconnected seat is marked, greyed out through EnabledPlayer (the same call used for
        // folded players) and has its spare-money label removed.
        PlayerPanel.AddPlayerLineOff(iClientIndex);
        PlayerPanel.EnabledPlayer(iClientIndex);
        FunctionPanel.removeSpareMoney(iClientIndex);
    }

    /// <summary>
    /// 移除玩家掉线
    /// </summary>
    /// <param name="iClientIndex">玩家位置</param>
    public void RemovePlayerLineOff(int iClientIndex) {
        PlayerPanel.RemovePlayerLineOff(iClientIndex);
        // A node must exist for this seat, because ifAbandon is read from it directly.
        LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
        // A folded player (ifAbandon 1) returns from a disconnect without the ready mark.
        if (pNode.ifAbandon != 1) {
            PlayerPanel.AddReadyOK(iClientIndex);
        }
        
        // The money label is refreshed only once at least one bout has started, that is when
        // iBoutNum is above 0.
        if (GameInfo.GetInstance().m_TableItem.iBoutNum > 0) {
            FunctionPanel.updatePlayerMoney(iClientIndex, pNode.iBuffB1, 0);
        }
    }

    /// <summary>
    /// 添加等局
    /// </summary>
    public void AddWaiting(){
        FunctionPanel.AddWaiting();
    }

    /// <summary>
    /// 移除等局
    /// </summary>
    public void RemoveWaiting(){
        FunctionPanel.RemoveWaiting();
    }

    /// <summary>
    /// 添加开局倒计时
    /// </summary>
    /// <param name="iClientIndex">玩家位置</param>
    public void AddCountdown(int iClientIndex){
        FunctionPanel.AddCountdown(iClientIndex);
    }

    /// <summary>
    /// 移除开局倒计时
    /// </summary>
    public void RemoveCountdown(){
        FunctionPanel.RemoveCountdown();
    }

    /// <summary>
    /// 开始叫分
    /// </summary>
    /// <param name="iClientIndex">玩家位置下标</param>
    public void BeginBet(int iClientIndex) {
        // The countdown starts for whichever seat is to act. The remaining steps depend on whether
        // that seat is local.
        FunctionPanel.AddBetCountdown(iClientIndex);

        // A remote seat gets only a betting effect. The local seat gets the chip buttons, the
        // acting flag and a window flash below.
        if (iClientIndex != 1) {
            FunctionPanel.AddPlayerBetMoneyEff(iClientIndex);
        }

        if (iClientIndex == 1){
            NGUILogger.Log("通知叫分,位置:" + GameInfo.GetInstance().m_SelfPlayerNode.cTableNumExtra + ",主叫分数:" + GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint + " ," + TimeUtil.DateTimeStr());
            FunctionPanel.AddBetChip(1);
            FunctionPanel.RemoveAllinLimit();
            // While ifPlayerBet is true, the local player is the one acting. DetermineBet,
            // AllinBet and GiveUpBet set it back to false.
            GameInfo.GetInstance().ifPlayerBet = true;

            PlatformAPIWrapper.FlashWindow();
            FunctionPanel.Determine();
        }
    }

    /// <summary>
    /// 检查下注金额
    /// </summary>
    public void CheckBetMoeny(){
        FunctionPanel.CheckBetMoeny();
        FunctionPanel.UpdateUserInfo();
    }

    /// <summary>
    /// 更新选择之后的选择金币
    /// </summary>
    /// <param name="key">点击的金币按钮</param>
    /// <param name="chipNum">当前选择的金币数量</param>
    /// <param name="selectMoney">当前选择的金额</param>
    public void UpdateSelectMoney(string key,int chipNum,int selectMoney){
        // The selection label gets the absolute value while UpdateBetChip gets the signed one. For
        // selectMoney -20, the label shows 20 and UpdateBetChip receives -20.
        FunctionPanel.UpdateSelectMoney(key, chipNum, Mathf.Abs(selectMoney));
        FunctionPanel.UpdateBetChip(selectMoney);
    }

    /// <summary>
    /// 下注确认
    /// </summary>
    public void DetermineBet(){
        // The cleanup runs in this order: close the guide, clear the acting flag, reset the bet
        // UI, show a zero bet and stop the countdown. AllinBet repeats the same steps.
        RemoveGuid();
        GameInfo.GetInstance().ifPlayerBet = false;
        FunctionPanel.ResetBet();
        FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
        FunctionPanel.RemoveBetCountdown();

        // If remaining iBuffB1 is 0 after confirming, the bet is treated as all-in and seat 1 gets
        // the all-in effect and sound.
        if (GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 == 0) {
            FunctionPanel.addAllInEff(1);
            SoundFactory.GetInstance().Play(SoundFactory.ALLIN);
        }
        // GamePanel carries out the rest of the confirmation. No request is sent from this method.
        GamePanel.DetermineBet();
    }

    /// <summary>
    /// 全押
    /// </summary>
    public void AllinBet() {
        RemoveGuid();
        GameInfo.GetInstance().ifPlayerBet = false;
        FunctionPanel.ResetBet();
        FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
        FunctionPanel.RemoveBetCountdown();

        FunctionPanel.addAllInEff(1);
        // The whole remaining iBuffB1 goes as the bet amount to the single-argument overload,
        // which passes it unchanged to GamePanel.BetChip.
        DetermineBet(GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1);
    }

    /// <summary>
    /// 统一下注
    /// </summary>
    public void DetermineBet(int betMoney){
        // Only moves chips on the game panel. The bet UI is not touched here.
        GamePanel.BetChip(betMoney);
    }

    /// <summary>
    /// 叫分倒计时到了自动下注
    /// </summary>
    public void AutoDetermine() {
        // Unlike DetermineBet, this leaves ifPlayerBet unchanged. FunctionPanel.AutoDetermine then
        // chooses what to do.
        RemoveGuid();
        FunctionPanel.ResetBet();
        FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
        FunctionPanel.RemoveBetCountdown();
        FunctionPanel.AutoDetermine();
    }

    /// <summary>
    /// 普通玩家玩家超时自动下注
    /// </summary>
    /// <param name="iDemandPoint">下注的筹码</param>
    /// <param name="cIfAddDemand">是否加注</param>
    /// <param name="cIfShowHand">是否全押</param>
    public void DetermineBet(int iDemandPoint, sbyte cIfAddDemand, sbyte cIfShowHand) {
        // Clears the chip selection with an empty key and zero amounts before resetting the bet
        // UI.
        UpdateSelectMoney(string.Empty, 0, 0);
        FunctionPanel.ResetBet();
        // cIfShowHand 1 marks an all-in and adds the seat-1 effect and sound.
        if (cIfShowHand == 1) {
            FunctionPanel.addAllInEff(1);
            SoundFactory.GetInstance().Play(SoundFactory.ALLIN);
        }
        FunctionPanel.RemoveBetCountdown();
        FunctionPanel.UpdateUserInfo();
        // The panel updates first, then the voice line, and finally the request carrying the same
        // three values this method received.
        GamePanel.SureBet();
        PlayBetSound(iDemandPoint, cIfAddDemand, cIfShowHand);
        NGUILogger.Log("DetermineBet!!!! iDemandPoint:" + iDemandPoint + " cIfAddDemand:" + cIfAddDemand + "," + TimeUtil.DateTimeStr());
        //发送下注请求
        Game.LRGameLogic.sharedInst().SendPointDemandReq(iDemandPoint, cIfAddDemand,cIfShowHand);
    }

    /// <summary>
    /// 播放下注声音
    /// </summary>
    /// <param name="iDemandPoint">下注的筹码</param>
    /// <param name="cIfShowHand">是否全押</param>
    private void PlayBetSound(int iDemandPoint, sbyte cIfAddDemand, sbyte cIfShowHand) {
        // The sound is chosen by priority: all-in, then raise, then call when iMainPoint is above
        // 0, then pass for demand 0 without raise, then plain bet. For example, demand 0, no raise
        // and iMainPoint 0 selects folder 4, while demand 50 with iMainPoint 0 selects folder 1.
        if (cIfShowHand == 1) {//all In 声音 全押 声音目录是6
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 6);
        } else if (cIfAddDemand == 1) {//加注 声音目录是2
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 2);
        } else if (GameInfo.GetInstance().m_SelfPlayerNode.iMainPoint > 0) {
            //跟注 声音目录是3
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 3);
        } else if (cIfAddDemand == 0 && iDemandPoint == 0) {//过 声音目录是4
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 4);
        } else {
            //下注 声音目录是1
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 1);
        }
    }

    /// <summary>
    /// 播放下注声音 播放根据type
    /// 1下注2加注3跟注4过5弃牌6全押
    /// </summary>
    /// <param name="type">1下注2加注3跟注4过5弃牌6全押</param>
    private void PlayBetSoundDn(int iIconNum, sbyte type) {
        // Types 1 to 6 map one-to-one onto the sound folder with the same number. Any other type
        // plays nothing.
        if (type == 1) {//下注 声音目录是1
            SoundFactory.GetInstance().PlayBet(iIconNum, 1);
        } else if (type == 2) {//加注 声音目录是2
            SoundFactory.GetInstance().PlayBet(iIconNum, 2);
        } else if (type == 3) {//跟注 声音目录是3
            SoundFactory.GetInstance().PlayBet(iIconNum, 3);
        } else if (type == 4) {//过 声音目录是4
            SoundFactory.GetInstance().PlayBet(iIconNum, 4);
        } else if (type == 5) {//弃牌 声音目录是5
            SoundFactory.GetInstance().PlayBet(iIconNum, 5);
        } else if (type == 6) {//All In 声音 全押 声音目录是6
            SoundFactory.GetInstance().PlayBet(iIconNum, 6);
        }
    }

    /// <summary>
    /// 点击跟注
    /// </summary>
    public void CallBet() {
        // GamePanel.CallBet returns how long its animation lasts. The coroutine waits that long
        // before updating the UI and sending the call.
        FunctionPanel.RemoveSelectChip();
        float time = GamePanel.CallBet();
        StartCoroutine(ICallBet(time));
    }

    /// <summary>
    /// 点开跟注所有动作执行完毕
    /// </summary>
    public IEnumerator ICallBet(float waitTime) {
        yield return new WaitForSeconds(waitTime);

        FunctionPanel.RemoveBetCountdown();
        FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
        FunctionPanel.UpdateUserInfo();

        // If the call used up all of iBuffB1, the all-in voice (folder 6) plays instead of the
        // call voice (folder 3), together with the all-in effect.
        if (GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1 == 0){
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 6);
            FunctionPanel.addAllInEff(1);
            SoundFactory.GetInstance().Play(SoundFactory.ALLIN);
        }else{
            SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 3);
        }
        // cIfShowHand is worked out from the same iBuffB1 check, so it is 1 exactly when the
        // all-in sound played.
        sbyte cIfShowHand = 0;
        LRPlayerNode pNode = GameInfo.GetInstance().m_SelfPlayerNode;
        if (pNode.iBuffB1 == 0){
            cIfShowHand = 1;
        }

        NGUILogger.Log("SendCallPointDemand!!!! cIfShowHand:" + cIfShowHand + "," + TimeUtil.DateTimeStr());
        // A call goes out as demand 0 with raise flag 0. Only cIfShowHand can differ from what
        // IPassBet sends.
        Game.LRGameLogic.sharedInst().SendPointDemandReq(0, 0, cIfShowHand);
    }

    /// <summary>
    /// 点击过
    /// </summary>
    public void PassBet() {
        // The pass voice and sound play at once. The request is sent only after the delay returned
        // by GamePanel.PassBet.
        float endTime = 0;
        UpdateSelectMoney(string.Empty, 0, 0);

        endTime = GamePanel.PassBet();
        SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 4);
        SoundFactory.GetInstance().Play(SoundFactory.PASS);
        StartCoroutine(IPassBet(endTime));
    }

    /// <summary>
    /// Runs after the pass animation. It resets the bet UI and sends demand 0, raise 0 and all-in
    /// 0.
    /// </summary>
    public IEnumerator IPassBet(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        FunctionPanel.ResetBet();
        FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
        FunctionPanel.RemoveBetCountdown();
        FunctionPanel.UpdateUserInfo();

        NGUILogger.Log("IPassBet!!!! ," + TimeUtil.DateTimeStr());
        Game.LRGameLogic.sharedInst().SendPointDemandReq(0, 0,0);
    }

    /// <summary>
    /// 放弃
    /// </summary>
    public void GiveUpBet(){
        // The acting flag is cleared first, and the cow-hand hint is removed, because a folded
        // hand no longer needs it.
        GameInfo.GetInstance().ifPlayerBet = false;
        RemoveGuid();
        FunctionPanel.ResetBet();
        UpdateSelectMoney(string.Empty, 0, 0);
        FunctionPanel.RemoveBetCountdown();
        FunctionPanel.RemoveHaveCowEff();//取消牛牛提示
        float endTime=GamePanel.GiveUpBet();
        // Sound folder 5 is the fold voice, matching type 5 in PlayBetSoundDn.
        SoundFactory.GetInstance().PlayBet(GameInfo.GetInstance().m_SelfPlayerNode.cIconNum, 5);

        StartCoroutine(IGiveUpBet(endTime));
    }

    /// <summary>
    /// Waits for the fold animation length returned by GamePanel.GiveUpBet.
    /// </summary>
    public IEnumerator IGiveUpBet(float waitTime) {
        yield return new WaitForSeconds(waitTime);

        // Just below, the local ifAbandon is set to 1, so IBaseCard and RemovePlayerLineOff treat
        // seat 1 as folded.
        FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
        FunctionPanel.UpdateUserInfo();

        //弃牌标记赋值为1
        GameInfo.GetInstance().m_SelfPlayerNode.ifAbandon = 1;
        NGUILogger.Log("IGiveUpBet!!!! ," + TimeUtil.DateTimeStr());
        // A demand of -1 is the fold request, as opposed to 0 for pass or call.
        Game.LRGameLogic.sharedInst().SendPointDemandReq(-1, 0,0);
    }

    /// <summary>
    /// 添加奖池动画
    /// </summary>
    public void AddJackPotEffect(int iJackPotNum) {
        // Passes the jackpot amount on to FunctionPanel. Both settlement coroutines call this when
        // ifGetJackPot is set.
        FunctionPanel.AddJackPotEffect(iJackPotNum);
    }

    /// <summary>
    /// Sets the starting jackpot display. Both reconnect methods call this with iBigPileJackAllNum.
    /// </summary>
    public void InitBigPileJackMoney(int iBigPileJackAllNum){
        FunctionPanel.InitBigPileJackMoney(iBigPileJackAllNum);
    }

    /// <summary>
    /// Updates the jackpot display. Settlement passes 0 here after a jackpot is won.
    /// </summary>
    public void SetBigPileJackMoney(int iBigPileJackAllNum) {
        FunctionPanel.SetBigPileJackMoney(iBigPileJackAllNum);
    }

    /// <summary>
    /// Reconnects call this with the local seat's iBuffB1 and the table's iMaxWinChips.
    /// </summary>
    public void InitJiShuMoney(int selfMoney, int iMaxWinChip){
        FunctionPanel.InitJiShuJiangMoney(selfMoney, iMaxWinChip);
    }

    /// <summary>
    /// Settlement calls this with the local iMoneyResult, the remaining iBuffB1 and iMaxWinChips.
    /// </summary>
    public void SetJiShuMoney(int resultMoney, int selfMoney,int needMoney){
        FunctionPanel.SetJiShuJiangMoney(resultMoney, selfMoney, needMoney);
    }

    /// <summary>
    /// 加注筹码处理完，发牌
    /// </summary>
    public void BetChipOverAndSendCard() {
        // The chip-collection coroutine and the delayed dealing run independently. Dealing does
        // not wait for the coroutine to finish.
        StartCoroutine(GamePanel.betNormalPointOver());

        // The delay is 0.7 s when no seat has a bet, and 1.4 s as soon as one seat with a non-zero
        // iBetMoney is found. For bets 0, 0 and 20, the loop stops at the third seat with 1.4 s.
        float wait = 0.7f;
        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode player = GameInfo.GetInstance().GetPlayerNode(i);
            if (player != null && player.iBetMoney != 0) {
                wait = 1.4f;
                break;
            }
        }

        // Invoke looks the method up by name, so renaming sendCard would stop the dealing without
        // any compile error.
        Invoke("sendCard", wait);
    }

    /// <summary>
    /// 闲家发牌
    /// </summary>
    private void sendCard() {
        NGUILogger.Log("SendCard");
        GamePanel.GrantCard();
        // Records the bout just dealt as iLastBoutNum. BankerSendCard keeps the same record.
        GameInfo.GetInstance().m_TableItem.iLastBoutNum = GameInfo.GetInstance().m_TableItem.iBoutNum;
    }

    /// <summary>
    /// 庄家发牌
    /// </summary>
    public void BankerSendCard() {
        NGUILogger.Log("BankerSendCard");
        // The dealer countdown is removed and the window flashes only when the bout count reaches
        // MAX_HAND_CARDS.
        if (GameInfo.GetInstance().m_TableItem.iBoutNum == GameConstant.MAX_HAND_CARDS) {
            FunctionPanel.RemoveDealerCountdown();
            PlatformAPIWrapper.FlashWindow();
        }
        GamePanel.BankerGrantCard();
        GameInfo.GetInstance().m_TableItem.iLastBoutNum = GameInfo.GetInstance().m_TableItem.iBoutNum;
    }

    /// <summary>
    /// 开牌时间倒计时
    /// </summary>
    public void SeeCardCountdown() {
        FunctionPanel.SeeCardCountdown();
    }

    /// <summary>
    /// 亮牌
    /// </summary>
    public void BaseCard(float baseTime) {
        // Card colliders are removed so cards cannot be clicked during the reveal. All-in marks
        // are cleared on every occupied seat before the reveal starts.
        GamePanel.RemoveCardCollider();
        FunctionPanel.ResetBet();
        FunctionPanel.RemoveHaveCowEff();

        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode player = GameInfo.GetInstance().GetPlayerNode(i);
            if (player != null) {
                RemovePlayerAllIn(i);
            }
        }

        StartCoroutine(IBaseCard(baseTime));
    }

    private IEnumerator IBaseCard(float baseTime) {
        yield return new WaitForSeconds(baseTime);
        // Seats are revealed in the fixed order 0, 4, 3, 2, and absent or folded seats are
        // skipped. Each reveal takes 1.5 s, so three active seats take 4.5 s after baseTime before
        // the local reveal.
        int[] allorder = new int[] { 0, 4, 3, 2 };
        foreach (int iClientIndex in allorder) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
            if (pNode == null || pNode.ifAbandon == 1) {
                continue;
            }

            GamePanel.BaseCard(iClientIndex);
            SoundFactory.GetInstance().Play(SoundFactory.BASE_CARD);
            yield return new WaitForSeconds(1f);
            FunctionPanel.AddSmallCardType(iClientIndex);
            yield return new WaitForSeconds(0.5f);
        }

        LRPlayerNode selfNode = GameInfo.GetInstance().GetPlayerNode(1);
        // The local hand is revealed last, and only when ifAbandon is exactly 0. Other seats are
        // skipped only when ifAbandon equals 1.
        if (selfNode != null && selfNode.ifAbandon == 0) {
            GamePanel.BaseCard(1); //自己的牌摊开来
            yield return new WaitForSeconds(1f);
            FunctionPanel.removTotalBetMoney();
            //牛牛提示
            FunctionPanel.AddCardType(1);
            yield return new WaitForSeconds(1.5f);
            FunctionPanel.AddSmallCardType(1);
        }

        // The automatic reveal reports 0, while ShowCard reports 1 and NoShowCard reports 2.
        // LockMsg(false) is called only after every reveal has finished.
        Game.LRGameLogic.sharedInst().SendBaseCardOKReq(0);
        Game.LRGameLogic.sharedInst().LockMsg(false);
    }

    public void OneBaseCard(){
        FunctionPanel.ResetBet();
        // The reveal order comes from iBaseCardOrders. A missing node is skipped before the cow
        // hint is removed, and a folded node after it.
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.iBaseCardOrders.Count; i++) {
            int iClientIndex = GameInfo.GetInstance().m_TableItem.iBaseCardOrders[i];
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
            if (pNode == null){
                continue;
            }

            FunctionPanel.RemoveHaveCowEff();
            if (pNode.ifAbandon == 1){
                continue;
            }
            GamePanel.BaseCard(iClientIndex);
            SoundFactory.GetInstance().Play(SoundFactory.BASE_CARD); 
            FunctionPanel.AddPlayerBiPaiEffect(iClientIndex);
        }
    }

    /// <summary>
    /// Clears both the all-in mark set during play and the one restored by AgainLogin through
    /// AddAgainLoginPlayerAllIn.
    /// </summary>
    public void RemovePlayerAllIn(int iClientIndex) {
        PlayerPanel.RemovePlayerAllIn(iClientIndex);
        PlayerPanel.RemoveAgainLoginPlayerAllIn(iClientIndex);
    }

    /// <summary>
    /// Stops the dealer countdown at once. The settlement itself starts after the 2.9 s wait in
    /// IBankerResult.
    /// </summary>
    public void BankerResult() {
        FunctionPanel.RemoveDealerCountdown();
        StartCoroutine(IBankerResult());
    }

    private IEnumerator IBankerResult() {
        yield return new WaitForSeconds(2.9f);

        // On a jackpot, the effect plays, the pool display is set to 0 and lobby bag item 1 is
        // updated with iIntegral plus iBankIntergral, adding 5 s before the chips move.
        if (GameInfo.GetInstance().m_TableItem.ifGetJackPot) {
            GetInstance().AddJackPotEffect(GameInfo.GetInstance().m_TableItem.iBigPileJackAllNum);
            GetInstance().SetBigPileJackMoney(0);//设置奖池为0
            //更新大厅金币碎片
            LobbyController.GetInstance().UpdateBagNum(1, GameInfo.GetInstance().m_SelfPlayerNode.iIntegral + GameInfo.GetInstance().m_SelfPlayerNode.iBankIntergral);
            yield return new WaitForSeconds(5f);
        }

        //庄家赢钱  闲家输钱(计算输了多少)
        int iAllLoseMoney = 0;
        // Seats with no m_pTablePlayer entry are skipped, and every seat that remains must have a
        // player node.
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            // A negative iAmountResult is a loss. Chips move by its absolute value and the losses
            // are summed. For results -30, +50 and -20, iAllLoseMoney becomes 50.
            if (pNode.iAmountResult < 0) {
                GamePanel.PutLoseChips(i, Mathf.Abs(pNode.iAmountResult));
                iAllLoseMoney += Mathf.Abs(pNode.iAmountResult);
                // Each loser waits 0.01 s, so the chip animations start one after another.
                yield return new WaitForSeconds(0.01f);

                if (i == 1) {
                    FunctionPanel.UpdateUserInfo();
                } else {
                    FunctionPanel.updatePlayerMoney(i, pNode.iBuffB1, 0);
                }
            }
        }
        //更新输钱
        FunctionPanel.updateTotalBetMoney(iAllLoseMoney);
        // The summed loss stays on screen for 2 s before it is removed.
        yield return new WaitForSeconds(2f);

        FunctionPanel.removTotalBetMoney();
        //更新赢钱
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            // Only seats with a positive iAmountResult get the win animation and bet-money label.
            // The local seat uses updateBetWinMoney.
            if (pNode.iAmountResult > 0) {
                GamePanel.AddPlayerGetMoneyEffect(i, pNode.iAmountResult);
                yield return new WaitForSeconds(0.01f);

                if (i == 1) {
                    FunctionPanel.updateBetWinMoney(pNode.iAmountResult);
                } else {
                    FunctionPanel.updatePlayerBetMoney(i, pNode.iAmountResult);
                }
            }
        }

        // Leftover chips are cleared and the game waits 1.2 s for the win animations.
        GamePanel.ClearAllBetChips();
        yield return new WaitForSeconds(1.2f);

        //玩家结算赢钱时播放动画
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            // Finishes the win effect only for seats that were given one in the previous loop.
            if (GameInfo.GetInstance().GetPlayerNode(i).iAmountResult > 0) {
                GamePanel.AddPlayerGetMoneyEffectOver(i);
            }
        }
        yield return new WaitForSeconds(.2f);

        // The final pass refreshes every occupied seat's money, and also removes the win effect
        // from each winner.
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            LRPlayerNode playerNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (playerNode.iAmountResult > 0) {
                GamePanel.RemovePlayerGetMoney(i);
            }

            if (i == 1) {
                FunctionPanel.UpdateUserInfo();
                FunctionPanel.UpdateBetChip(0);
            } else {
                FunctionPanel.updatePlayerMoney(i, playerNode.iBuffB1, 0);
            }
        }

        // With the round over, the banker results, tips, small card types and cards are cleared
        // from the table.
        SceneFactory.WinHurry(); //赢了之后快速发牌
        FunctionPanel.RemoveBankerResult();
        FunctionPanel.ResetBankerBetTips();
        FunctionPanel.removeSmallCardType();
        GamePanel.RemoveCard();
        yield return new WaitForSeconds(1.5f);

        //重置玩家的筹码飞到底池的位置
        GamePanel.ResetPlayerChip();

        PlayerPanel.PlayWinLoseMc();

        //大赢家,超出基本底注*70倍提示
        if (GameInfo.GetInstance().m_SelfPlayerNode.iAmountResult >= GameInfo.GetInstance().m_TableItem.iBasePoint * 70) {
            FunctionPanel.addYouWinEff(GameInfo.GetInstance().m_SelfPlayerNode.iAmountResult);
            yield return new WaitForSeconds(3f);
        }

        FunctionPanel.AddBankerResultNum();
        LobbyController.GetInstance().UpdateBagNum(9999, GameInfo.GetInstance().m_SelfPlayerNode.iMoney);
        SetJiShuMoney(GameInfo.GetInstance().m_SelfPlayerNode.iMoneyResult, GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1, GameInfo.GetInstance().m_TableItem.iMaxWinChips);

        // The win marks and grab-banker marks are cleared on every seat that still has a node.
        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (pNode != null) {
                PlayerPanel.RemovePlayerWin(i);
                FunctionPanel.RemovePlayerGetBanker(i);
            }
        }
        PlayerPanel.AddBankruptcyEffect();

        float waitTime = 2f;
        // Kick type 1 shows bankruptcy only when iSelfSpareMoney is below 12 times iBasePoint.
        // Kick type 2 schedules SendEscapeReq at 3 s, waits 2.3 s, then waits another 4.2 s, so
        // the escape is sent before CheckPlayerNextGame runs at 6.5 s.
        if (GameInfo.GetInstance().m_SelfPlayerNode.iKickType == 1 && GameInfo.GetInstance().m_SelfPlayerNode.iSelfSpareMoney < GameInfo.GetInstance().m_TableItem.iBasePoint * 12) {
            FunctionPanel.AddSelfPochanEff();
            SoundFactory.GetInstance().Play(SoundFactory.POCHAN);
            waitTime = 2.6f;
        }else  if (GameInfo.GetInstance().m_SelfPlayerNode.iKickType == 2) {
            Invoke("SendEscapeReq", 3f);
            yield return new WaitForSeconds(2.3f);
            FunctionPanel.addJishujiangEff();
            LobbyController.GetInstance().UpdateBagNum(1, GameInfo.GetInstance().m_SelfPlayerNode.iIntegral + GameInfo.GetInstance().m_SelfPlayerNode.iBankIntergral);
            waitTime = 4.2f;
        }

        yield return new WaitForSeconds(waitTime);
        CheckPlayerNextGame();
    }

    /// <summary>
    /// This is normal-mode settlement. Unlike IBankerResult it works from iMoneyResult and
    /// iTotalBetMoney rather than iAmountResult.
    /// </summary>
    public void Result() { 
        FunctionPanel.ResetBet();

        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }
            RemovePlayerAllIn(i);
        }
        StartCoroutine(IResult());
    }

    /// <summary>
    /// The cow-hand hint is removed before the first wait, so it disappears as soon as settlement
    /// starts.
    /// </summary>
    private IEnumerator IResult() {
        FunctionPanel.RemoveHaveCowEff();
        yield return new WaitForSeconds(.8f);

        if (GameInfo.GetInstance().m_TableItem.ifGetJackPot) {
            GetInstance().AddJackPotEffect(GameInfo.GetInstance().m_TableItem.iBigPileJackAllNum);
            GetInstance().SetBigPileJackMoney(0);//设置奖池为0
            //更新大厅金币碎片
            LobbyController.GetInstance().UpdateBagNum(1, GameInfo.GetInstance().m_SelfPlayerNode.iIntegral + GameInfo.GetInstance().m_SelfPlayerNode.iBankIntergral);
            yield return new WaitForSeconds(5f);
        }


        FunctionPanel.removTotalBetMoney();
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (pNode.iMoneyResult > 0) {
                // A winner receives iMoneyResult plus iTotalBetMoney, which is the net win plus
                // the stake. A bet of 40 with a result of +60 shows 100.
                GamePanel.AddPlayerGetMoneyEffect(i, pNode.iMoneyResult + pNode.iTotalBetMoney);
                PlayerPanel.AddPlayerWin(i);
                yield return new WaitForSeconds(0.01f);

                if (i == 1) {
                    FunctionPanel.updateBetWinMoney(pNode.iMoneyResult + pNode.iTotalBetMoney);
                } else {
                    FunctionPanel.updatePlayerBetMoney(i, pNode.iMoneyResult + pNode.iTotalBetMoney);
                }
            }
        }

        //全都是输钱的
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            // This second pass covers players whose net result is 0 or below but who still get
            // part of their stake back. A bet of 40 with a result of -10 shows 30, and a result of
            // -40 or worse shows nothing.
            if (pNode.iMoneyResult + pNode.iTotalBetMoney > 0 && pNode.iMoneyResult <= 0) {//输钱的还有赢的本金
                GamePanel.AddPlayerGetMoneyEffect(i, pNode.iMoneyResult + pNode.iTotalBetMoney);
                yield return new WaitForSeconds(0.01f);

                if (i == 1) {
                    FunctionPanel.updateBetWinMoney(pNode.iMoneyResult + pNode.iTotalBetMoney);
                } else {
                    FunctionPanel.updatePlayerBetMoney(i, pNode.iMoneyResult + pNode.iTotalBetMoney);
                }
            }
        }

        GamePanel.ClearAllBetChips();
        yield return new WaitForSeconds(1f);
        //玩家结算赢钱时播放动画
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }
            // The condition joins both groups from the two loops above, so every seat that was
            // given a win effect gets it finished.
            if (GameInfo.GetInstance().GetPlayerNode(i).iMoneyResult > 0 || GameInfo.GetInstance().GetPlayerNode(i).iMoneyResult + GameInfo.GetInstance().GetPlayerNode(i).iTotalBetMoney > 0) {
                GamePanel.AddPlayerGetMoneyEffectOver(i);
            }
        }

        yield return new WaitForSeconds(.2f);
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            LRPlayerNode playerNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (playerNode.iMoneyResult > 0 || playerNode.iMoneyResult + playerNode.iTotalBetMoney > 0) {
                GamePanel.RemovePlayerGetMoney(i);
            }

            if (i == 1) {
                FunctionPanel.UpdateUserInfo();
                FunctionPanel.UpdateBetChip(0);//显示下注金额则为0
            } else {
                FunctionPanel.updatePlayerMoney(i, playerNode.iBuffB1, 0);
            }
        }

        SceneFactory.WinHurry(); //赢了之后快速发牌
        FunctionPanel.removeSmallCardType();
        GamePanel.RemoveCard();
        yield return new WaitForSeconds(1.5f);

        //重置玩家的筹码飞到底池的位置
        GamePanel.ResetPlayerChip();

        PlayerPanel.PlayWinLoseMc();

        //大赢家提示
        if (GameInfo.GetInstance().m_SelfPlayerNode.iMoneyResult >= GameInfo.GetInstance().m_TableItem.iTakeMoney[3]) {
            FunctionPanel.addYouWinEff(GameInfo.GetInstance().m_SelfPlayerNode.iMoneyResult);
            yield return new WaitForSeconds(3f);
        }

        FunctionPanel.AddResultNum(); //结算
        LobbyController.GetInstance().UpdateBagNum(9999, GameInfo.GetInstance().m_SelfPlayerNode.iMoney);
        SetJiShuMoney(GameInfo.GetInstance().m_SelfPlayerNode.iMoneyResult, GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1, GameInfo.GetInstance().m_TableItem.iMaxWinChips);

        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (pNode != null) {
                PlayerPanel.RemovePlayerWin(i);
            }

        }
        PlayerPanel.AddBankruptcyEffect();

        float waitTime = 2f;
        // Unlike banker mode, kick type 1 shows bankruptcy without checking the spare money.
        if (GameInfo.GetInstance().m_SelfPlayerNode.iKickType == 1) {
            FunctionPanel.AddSelfPochanEff();
            SoundFactory.GetInstance().Play(SoundFactory.POCHAN);
            waitTime = 2.6f;
        } else if (GameInfo.GetInstance().m_SelfPlayerNode.iKickType == 2) {
            Invoke("SendEscapeReq", 3f);
            yield return new WaitForSeconds(2.3f);
            FunctionPanel.addJishujiangEff();
            LobbyController.GetInstance().UpdateBagNum(1, GameInfo.GetInstance().m_SelfPlayerNode.iIntegral + GameInfo.GetInstance().m_SelfPlayerNode.iBankIntergral);
            waitTime = 4.2f;
        }

        yield return new WaitForSeconds(waitTime);
        CheckPlayerNextGame();
    }

    /// <summary>
    /// 发送当局的结果信息
    /// </summary>
    private void SendEscapeReq() {
        // ReturnSelectChip sends the same ET_ALL_MONEY escape type.
        Game.LRGameLogic.sharedInst().SendEscapeReq(NetComm.GameLogic.EscapeType.ET_ALL_MONEY);
    }

    /// <summary>
    /// 自己选择亮牌
    /// </summary>
    public void ShowCard() {
        // 1 reports that the player chose to show the hand. The automatic reveal in IBaseCard
        // reports 0.
        Game.LRGameLogic.sharedInst().SendBaseCardOKReq(1);
        Game.LRGameLogic.sharedInst().LockMsg(false);
    }

    /// <summary>
    /// 自己选择不亮牌
    /// </summary>
    public void NoShowCard() {
        // 2 reports that the player chose not to show the hand.
        Game.LRGameLogic.sharedInst().SendBaseCardOKReq(2);
        Game.LRGameLogic.sharedInst().LockMsg(false);
    }

    /// <summary>
    /// 检查玩家是否请求下一局游戏
    /// </summary>
    private void CheckPlayerNextGame() {
        // If ifBreak is 1, the lobby is told there is no next game, and neither the unlock nor the
        // node reset happens here.
        if (GameInfo.GetInstance().m_SelfPlayerNode.ifBreak == 1) {
            LobbyController.GetInstance().NoNextGame();
        } else {
            Game.LRGameLogic.sharedInst().LockMsg(false);
            for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
                LRPlayerNode playerNode = GameInfo.GetInstance().GetPlayerNode(i);
                if (playerNode != null) {
                    // Each existing node is reset before ResultPanel and the lobby take over for
                    // the next round.
                    playerNode.Reset();
                }
            }

            ResultPanel.Result();
            FunctionPanel.ResetHelp();
            LobbyController.GetInstance().Jihe();
        }
    }

    /// <summary>
    /// 服务器通知客户端玩家选择亮牌还是不亮牌
    /// </summary>
    public void IfShowCard() {
        // Clears the cow hint and the bet UI before ResultPanel asks whether to show the hand. The
        // answer goes back through ShowCard or NoShowCard.
        FunctionPanel.RemoveHaveCowEff();
        FunctionPanel.ResetBet();
        ResultPanel.Show();
    }

    /// <summary>
    /// 换桌
    /// </summary>
    public void ChangeTable() {
        // All local UI and GameInfo state, including the table nicknames, is cleared before the
        // ET_CHANGE_DESK request goes out.
        GamePanel.Reset();
        FunctionPanel.Reset();
        PlayerPanel.Reset();
        CreateCards();
        PlayerPanel.RemovePlayer();

        GameInfo.GetInstance().Reset();
        GameInfo.GetInstance().m_TableItem.Reset();
        GameInfo.GetInstance().m_TableItem.ResetNicker();
        NGUILogger.Log("!!!!!!!!!!!!!!!!!EscapeType.ET_CHANGE_DESK");
        Game.LRGameLogic.sharedInst().SendEscapeReq(NetComm.GameLogic.EscapeType.ET_CHANGE_DESK);
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ContinueGame() {
        // Unlike ChangeTable, this resets SceneFactory, keeps the nickname data and sends a ready
        // request instead of an escape.
        GamePanel.Reset();
        FunctionPanel.Reset();
        PlayerPanel.Reset();
        SceneFactory.reset();
        CreateCards();
        // AddPlayer(1) reads m_SelfPlayerNode and m_TableItem for the window title, so it runs
        // before GameInfo and the table are reset below.
        AddPlayer(1);

        GameInfo.GetInstance().Reset();
        GameInfo.GetInstance().m_TableItem.Reset();
        NGUILogger.Log("继续游戏 SendReadyReq");
        Game.LRGameLogic.sharedInst().SendReadyReq();
    }

    /// <summary>
    /// 返回选场景
    /// </summary>
    public void ReturnSelectChip() {
        // The unlock and escape are sent first, then the UI is torn down. FunctionPanel is removed
        // rather than reset, and the lobby switches to chip selection.
        Game.LRGameLogic.sharedInst().LockMsg(false);
        Game.LRGameLogic.sharedInst().SendEscapeReq(NetComm.GameLogic.EscapeType.ET_ALL_MONEY);
        GamePanel.Reset();
        FunctionPanel.Remove();
        PlayerPanel.Reset();
        PlayerPanel.RemovePlayer();
        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode playerNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (playerNode != null) {
                playerNode.Reset();
            }
        }
        SceneFactory.reset();
        GameInfo.GetInstance().Reset();
        GameInfo.GetInstance().m_TableItem.Reset();
        GameInfo.GetInstance().m_TableItem.ResetNicker();
        FunctionPanel.ResetHelp();
        LobbyController.GetInstance().Jihe();
        LobbyController.GetInstance().SelectChip();
    }

    /// <summary>
    /// 服务器尽快抢庄后庄家完成重登
    /// </summary>
    public void BankerAgainLogin() {
        // Rebuilds a banker-mode table after a reconnect, entirely from the state already held in
        // GameInfo.
        CreateCards();
        InitBigPileJackMoney(GameInfo.GetInstance().m_TableItem.iBigPileJackAllNum);
        FunctionPanel.AddBetChip(1);

        // An iBanker of -1 means no banker has been chosen, so no banker result is drawn.
        if (GameInfo.GetInstance().m_TableItem.iBanker != -1) {
            FunctionPanel.AgainBankerResult(GameInfo.GetInstance().m_TableItem.iBanker);
        }

        // The node is fetched before the seat check but used only for occupied seats.
        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            AddPlayer(i);
            updatePlayerMoneyByIndex(i, pNode);

            //自己的筹码
            if (i == 1) {
                InitJiShuMoney(pNode.iBuffB1, GameInfo.GetInstance().m_TableItem.iMaxWinChips);
            }

            // A seat listed in iLineOffPlayers is shown as disconnected. Every other seat is
            // marked ready and gets its restored multiplier and banker-grab tips.
            if (GameInfo.GetInstance().m_TableItem.iLineOffPlayers.IndexOf(i) != -1) {
                AddPlayerLineOff(i);
            } else {
                AddReadyOK(i);
                // Multiplier tips are shown only for non-banker seats with a non-zero
                // iPlayerTimes.
                if (GameInfo.GetInstance().m_TableItem.iPlayerTimes[i] != 0 && GameInfo.GetInstance().m_TableItem.iBanker != i) {//抢庄之后的倍数
                    BankerplayerPointDemand(i, GameInfo.GetInstance().m_TableItem.iPlayerTimes[i]);
                }

                // Grab-banker bids are redrawn only in iGameState 11, and only for seats whose
                // iBankTimes is not -1.
                if (GameInfo.GetInstance().m_TableItem.iGameState == 11
                    && GameInfo.GetInstance().m_TableItem.iBankTimes[i] != -1) {
                    AddPlayerGetBanker(i, GameInfo.GetInstance().m_TableItem.iBankTimes[i]);
                }
            }
        }

        //头局第一次发牌
        if (GameInfo.GetInstance().m_TableItem.iBoutNum > 0) {
            for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
                if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] != null) {
                    LRPlayerNode player = GameInfo.GetInstance().GetPlayerNode(i);
                    if (player.ifAbandon == 1) { //弃牌
                        PlayerPanel.EnabledPlayer(i);
                    } else {
                        //判断是否亮牌
                        GamePanel.AgainLoginBankerCard(i);
                        if (GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase && GameInfo.GetInstance().m_TableItem.iMiPaiStatus[i] == 1) {
                            FunctionPanel.AddSmallCardType(i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 服务器尽快下注后玩家完成重登
    /// </summary>
    public void AgainLogin() {
        // Rebuilds a normal-mode table after a reconnect. This adds the first limit, each seat's
        // bet, all-in marks and the pot total, which the banker version leaves out.
        CreateCards();
        InitBigPileJackMoney(GameInfo.GetInstance().m_TableItem.iBigPileJackAllNum);
        UpdateFirstLimit();
        FunctionPanel.AddBetChip(1);

        for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(i);
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }

            AddPlayer(i);
            updatePlayerMoneyByIndex(i, pNode);
            // Seats with a bet above 0 get their bet label back. The local seat uses
            // updateBetWinMoney.
            if (pNode.iBetMoney > 0) {
                if (i == 1) {
                    FunctionPanel.updateBetWinMoney(pNode.iBetMoney);
                } else {
                    FunctionPanel.updatePlayerBetMoney(i, pNode.iBetMoney);
                }
            }

            //自己的筹码
            if (i == 1) {
                InitJiShuMoney(pNode.iBuffB1, GameInfo.GetInstance().m_TableItem.iMaxWinChips);
            }

            if (GameInfo.GetInstance().m_TableItem.iLineOffPlayers.IndexOf(i) != -1){
                AddPlayerLineOff(i);
            }else{
                AddReadyOK(i);
                // A stored cIfShowHand of 1 restores the all-in mark through the reconnect
                // variant, which RemovePlayerAllIn also clears.
                if (pNode.cIfShowHand == 1) { //全押
                    PlayerPanel.AddAgainLoginPlayerAllIn(i);
                }
            }
        }
        updateTotalBetMoney();

        //头局第一次发牌
        if (GameInfo.GetInstance().m_TableItem.iBoutNum > 0) {
            for (int i = 0; i < GameInfo.GetInstance().m_TableItem.m_pTablePlayer.Length; i++) {
                if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] != null) {
                    LRPlayerNode player = GameInfo.GetInstance().GetPlayerNode(i);
                    if (player.ifAbandon == 1){ //弃牌
                        PlayerPanel.EnabledPlayer(i);
                    }else{
                        //判断是否亮牌
                        GamePanel.AgainLoginCard(i);
                        // Here the card type depends on the table-wide cBaseType being 1, not on a
                        // per-seat flag as in BankerAgainLogin.
                        if (GameInfo.GetInstance().m_TableItem.ifAgainLoginAfterBase && GameInfo.GetInstance().m_TableItem.cBaseType == 1) {
                            FunctionPanel.AddSmallCardType(i);
                        }
                    }
                }
            }
        }

        // The players' bets are redrawn last, after every seat and card exists.
        GamePanel.AgainLoginPlayerBet();
    }

    /// <summary>
    /// 展示玩家的牌，包括牌型 
    /// </summary>
    public void SeeCard(int iClientIndex) {
        // Passes the seat index on to GamePanel, which shows that player's cards and card type.
        GamePanel.SeeCard(iClientIndex);
    }

    public void AddHurryChat(int iClientIndex, int iWordID) {
        // Word IDs below 50 are hurry phrases drawn with the player's icon, and 50 and above are
        // chat. ID 49 therefore hurries and 50 chats.
        if (iWordID < 50) {
            FunctionPanel.AddHurry(iClientIndex, iWordID, GameInfo.GetInstance().playerIcons[iClientIndex]);
        } else {
            FunctionPanel.AddChat(iClientIndex, iWordID);
        }
    }

    public void AddRandomHurry(int iClientIndex, int iWordID) {
        // The panel's coroutine runs on this MonoBehaviour, so it stops if this object is
        // disabled.
        StartCoroutine(FunctionPanel.AddRandomHurry(iClientIndex, iWordID, GameInfo.GetInstance().playerIcons[iClientIndex]));
    }

    public void LockHurryChat() {
        FunctionPanel.LockHurryChat();
    }

    public void AddGameBull() {
        FunctionPanel.AddGameBull();
    }

    /// <summary>
    /// 添加看牌引导
    /// </summary>
    public void AddGuidSeeCard() {
        // The guide appears only while iWinNum plus iLostNum is below guid_num from
        // Configs/function. With guid_num 5, 3 wins and 1 loss show it, while 3 wins and 2 losses
        // do not.
        int num = 0;
        num += GameInfo.GetInstance().m_SelfPlayerNode.iWinNum;
        num += GameInfo.GetInstance().m_SelfPlayerNode.iLostNum;
        int guid_num = ResourcesPrefs.GetInt("Configs/function", "guid_num");
        if (num >= guid_num) {//玩到一定局数 不再出现引导
            return;
        }
        GamePanel.AddGuidSeeCard();
    }

    public void AddGuidSeeCard(int index) {
        FunctionPanel.AddGuidSeeCard(index);
    }

    public void RemoveGuidSeeCard() {
        FunctionPanel.RemoveGuidSeeCard();
    }

    /// <summary>
    /// 玩家操作之后弹起引导框
    /// </summary>
    public void RemoveGuid() {
        FunctionPanel.RemoveGuid();
    }

    public void betBasePoint(){
        // Starts GamePanel's base-point coroutine on this MonoBehaviour.
        StartCoroutine(GamePanel.betBasePoint());
    }

    public void UpdateFirstLimit() {
        FunctionPanel.UpdateFirstLimit();
    }

    public void updatePlayerMoney() {
        // Seats are visited through the CLIENT_ORDER mapping. Seat 1 refreshes the user info and
        // others refresh their iBuffB1 with a bet of 0.
        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(GameConstant.CLIENT_ORDER[i]);
            if (pNode != null) {
                if (GameConstant.CLIENT_ORDER[i] == 1) {
                    FunctionPanel.UpdateUserInfo();
                } else {
                    FunctionPanel.updatePlayerMoney(GameConstant.CLIENT_ORDER[i], pNode.iBuffB1, 0);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same split for a single seat. playerNode is read only when index is not 1.
    /// </summary>
    public void updatePlayerMoneyByIndex(int index, LRPlayerNode playerNode) {
        if (index == 1) {
            FunctionPanel.UpdateUserInfo();
        } else {
            FunctionPanel.updatePlayerMoney(index, playerNode.iBuffB1, 0);
        }
    }

    public void updateTotalBetMoney() {
        FunctionPanel.updateTotalBetMoney();
    }

    public void betNormalPointOver() {
        // Starts the same chip-collection coroutine as BetChipOverAndSendCard, but deals no cards.
        StartCoroutine(GamePanel.betNormalPointOver());
    }

    public void removeBetChip() {
        FunctionPanel.RemoveBetChip();
    } 

    /// <summary>
    /// 更新玩家烂点
    /// </summary>
    public void removePlayerMoney(int index) {
        FunctionPanel.removePlayerMoney(index);
    }

    /// <summary>
    /// 玩家需求点选择
    /// </summary>
    public void playerPointDemand(int iClientIndex, sbyte type, int iDemandPoint) {
        // The node must exist. Its chip-in, bet and remaining money are read before any panel
        // changes.
        LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
        int iChipInPoint = pNode.iChipInPoint;
        int iBetMoney = pNode.iBetMoney;
        // The remaining iBuffB1 is captured before the branch and, together with iBetMoney,
        // updates the seat label at the end.
        int iMoney = pNode.iBuffB1; //判断是否all In

        FunctionPanel.RemoveBetCountdown();
        FunctionPanel.RemovePlayerBetMoneyEff(iClientIndex);

        //1下注2加注3跟注4过5弃牌6全押
        if (type == 1) { //下注
            // Bet, raise and call trigger a hurry prompt only when iChipInPoint is at least 5
            // times iBasePoint, so with a base of 10 the amount must be 50 or more. Pass and fold
            // always trigger it.
            if (iChipInPoint >= GameInfo.GetInstance().m_TableItem.iBasePoint * 5) {
                SceneFactory.OperatorHurry(iClientIndex, GameInfo.GetInstance().m_TableItem.iBoutNum, type);
            }
            GamePanel.betNormalPoint(iClientIndex, iChipInPoint);
            FunctionPanel.AddBetTips(iClientIndex, type, iChipInPoint);
        }else if (type == 2) { //加注
            if (iChipInPoint >= GameInfo.GetInstance().m_TableItem.iBasePoint * 5) {
                SceneFactory.OperatorHurry(iClientIndex, GameInfo.GetInstance().m_TableItem.iBoutNum, type);
            }
            GamePanel.betNormalPoint(iClientIndex, iChipInPoint);
            // Only a raise shows iDemandPoint on the tip. Every other type shows iChipInPoint.
            FunctionPanel.AddBetTips(iClientIndex, type, iDemandPoint);
        }else if (type == 3) { //跟注
            if (iChipInPoint >= GameInfo.GetInstance().m_TableItem.iBasePoint * 5) {
                SceneFactory.OperatorHurry(iClientIndex, GameInfo.GetInstance().m_TableItem.iBoutNum, type);
            }
            GamePanel.betNormalPoint(iClientIndex, iChipInPoint);
            FunctionPanel.AddBetTips(iClientIndex, type, iChipInPoint);
        }else if (type == 4) {//过
            SceneFactory.OperatorHurry(iClientIndex, GameInfo.GetInstance().m_TableItem.iBoutNum, type);
            FunctionPanel.AddBetTips(iClientIndex, type, iChipInPoint);
        }else if (type == 5) { //弃牌
            SceneFactory.OperatorHurry(iClientIndex, GameInfo.GetInstance().m_TableItem.iBoutNum, type);
            // Setting ifAbandon here keeps remote folds in step with IBaseCard and settlement,
            // which skip folded seats.
            GameInfo.GetInstance().GetPlayerNode(iClientIndex).ifAbandon = 1;
            GamePanel.GiveUp(iClientIndex);
            PlayerPanel.EnabledPlayer(iClientIndex); //弃牌后置灰头像
            FunctionPanel.AddBetTips(iClientIndex, type, iChipInPoint);
        }else if (type == 6) {
            // Storing cIfShowHand 1 means a later AgainLogin restores this seat's all-in mark.
            GameInfo.GetInstance().GetPlayerNode(iClientIndex).cIfShowHand = 1;
            PlayerPanel.AddPlayerAllIn(iClientIndex); //添加全押标示
            FunctionPanel.addAllInEff(iClientIndex);
            SoundFactory.GetInstance().Play(SoundFactory.ALLIN);

            // The all-in hurry prompt needs iBetMoney of at least 15 times iBasePoint.
            if (iBetMoney >= GameInfo.GetInstance().m_TableItem.iBasePoint * 15) {
                SceneFactory.AllinHurry(iClientIndex);
            }
            GamePanel.betNormalPoint(iClientIndex, iChipInPoint);
            FunctionPanel.AddBetTips(iClientIndex, type, iChipInPoint);
        }

        //全押之后
        FunctionPanel.updatePlayerMoney(iClientIndex, iMoney, iBetMoney);
        // An unknown type changes no branch but still updates the money label. PlayBetSoundDn then
        // plays nothing for it.
        PlayBetSoundDn(GameInfo.GetInstance().playerIcons[iClientIndex], type);
    }

    /// <summary>
    /// 超时自动下注
    /// </summary>
    public void AutoBet() {
        GamePanel.AutoBet();
    }

    /// <summary>
    /// 自动跟注
    /// </summary>
    public void AutoCall() {
        GamePanel.AutoCall();
    }

    /// <summary>
    /// 牛牛提示
    /// </summary>
    public void AddHaveCowEff() {
        FunctionPanel.AddHaveCowEff();
    }

    public void RemoveHurryChat(int iClientIndex) {
        FunctionPanel.RemoveHurryChat(iClientIndex);
    }

    public void SendGetBankerReq(int times) {
        Game.LRGameLogic.sharedInst().SendGetBankerReq(times);
    }

    /// <summary>
    /// 抢庄
    /// </summary>
    public void AddPlayerGetBanker(int iClientIndex, int times) {
        FunctionPanel.AddPlayerGetBanker(iClientIndex, times);
    }

    public void AddBankerResult(int iClientIndex, List<int> bankerList, int iTime) {
        PlatformAPIWrapper.FlashWindow();
        // The window flashes before the banker-result coroutine runs on this MonoBehaviour.
        StartCoroutine(FunctionPanel.AddBankerResult(iClientIndex, bankerList, iTime));
    }

    /// <summary>
    /// 发送倍数需求
    /// </summary>
    public void SendBankerPointDemandReq(int iDemandMultiple) {
        Game.LRGameLogic.sharedInst().SendBankerPointDemandReq(iDemandMultiple);
    }

    public void BankerplayerPointDemand(int iClientIndex, int playerTimes) {
        LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
        // The node is fetched, but only the multiplier tip is shown.
        FunctionPanel.BankerAddBetTips(iClientIndex, playerTimes);
    }

    /// <summary>
    /// 倒计时，所有动作做完自动摊开小牌并显示牌型
    /// </summary>
    public IEnumerator BankerAddSmallCardType(int iClientIndex, float waitTime) {
        // After the wait, the card type is shown and its sound plays. The local seat also sends
        // SendBankerMiPaiReq.
        yield return new WaitForSeconds(waitTime);
        FunctionPanel.AddSmallCardType(iClientIndex);
        LRPlayerNode pNode = GameInfo.GetInstance().GetPlayerNode(iClientIndex);
        SoundFactory.GetInstance().PlayCardType(pNode.iCardType);

        if (iClientIndex == 1) {
            Game.LRGameLogic.sharedInst().SendBankerMiPaiReq();
        }
    }

    /// <summary>
    /// 泥牌超时
    /// </summary>
    public void SeeCardOtherCountdown() {
        FunctionPanel.SeeCardOtherCountdown();
    }

    /// <summary>
    /// 泥牌
    /// </summary>
    public void BankerMiPaiNotice(int iClientIndex) {
        // The local seat is ignored. Other seats reveal their cards and show their card type 0.8 s
        // later, so the seat-1 branch in BankerAddSmallCardType is never reached from here.
        if (iClientIndex == 1) {
            return;
        }

        GamePanel.BankerBaseCard(iClientIndex);
        SoundFactory.GetInstance().Play(SoundFactory.BASE_CARD);
        StartCoroutine(BankerAddSmallCardType(iClientIndex, .8f));
    }

    /// <summary>
    /// 抢庄
    /// </summary>
    public void GetBankerBtn() {
        PlatformAPIWrapper.FlashWindow();
        FunctionPanel.GetBankerBtn();
    }

    public void AddBankerEff(int iClientIndex) {
        // The banker effect reuses the all-in mark, so RemovePlayerAllIn also clears it.
        PlayerPanel.AddPlayerAllIn(iClientIndex);
    }

    /// <summary>
    /// 强庄时间到通知
    /// </summary>
    public void QiangZhuangTimeout() { 
        FunctionPanel.QiangZhuangTimeout();
    }

    public void DealerPlayerDefaultBet() {
        FunctionPanel.DealerPlayerDefaultBet();
    }

    /// <summary>
    /// 自动亮牌 不推荐使用协议处理
    /// </summary>
    public void AutoSeeCard() {
        GamePanel.AutoSeeCard();
    }

    public void LockMsg(bool state) {
        // Passes the lock state straight to LRGameLogic, as the reveal and settlement paths do
        // with false.
        Game.LRGameLogic.sharedInst().LockMsg(state);
    }
}
