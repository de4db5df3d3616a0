/*
 * Static helper that makes seats other than index 1 play random canned urge lines. OperatorHurry
 * picks one speaking seat per iBount value from iClientOrder and plays a line for that seat's
 * betting action with a set chance. AllinHurry lets one all-in line play between resets. WinHurry
 * picks a seat whose result crossed a win or loss threshold. The static counters persist between
 * calls until reset clears them.
 */
using NetComm;
using System;
using UnityEngine;

/// <summary>
/// 现场工具类
/// </summary>
public class SceneFactory {

    /// <summary>
    /// Shared state: iAllinNum counts all-in lines since reset, iBountNum is the last iBount seen,
    /// and iOperatorIndex is the seat picked to speak for it (-1 if none).
    /// </summary>
    private static int iAllinNum = 0;
    private static int iBountNum = 0;
    private static int iOperatorIndex = -1;
    /// <summary>
    /// 人物喊话顺序
    /// </summary>
    private static int[] iClientOrder = { 0, 2, 3, 4 };
    /// <summary>
    /// 下注喊话ID
    /// </summary>
    private static int[] iBetWordIDList = { 6 };
    /// <summary>
    /// 加注喊话ID
    /// </summary>
    private static int[] iRaiseWordIDList = { 9 };
    /// <summary>
    /// 弃牌喊话ID
    /// </summary>
    private static int[] iGiveUpWordIDList = { 1 };
    /// <summary>
    /// 过喊话ID
    /// </summary>
    private static int[] iPassWordIDList = { 2 };
    /// <summary>
    /// 跟注喊话ID
    /// </summary>
    private static int[] iCallWordIDList = { 3, };
    /// <summary>
    /// AllIn喊话ID
    /// </summary>
    private static int[] iAllInWordIDList = { 4, 5 };
    /// <summary>
    /// 赢钱喊话ID
    /// </summary>
    private static int[] iWinWordIDList = { 8, 10 };
    /// <summary>
    /// 输钱喊话ID
    /// </summary>
    private static int[] iLoseWordIDList = { 11, 12 };

    /// <summary>
    /// 操作喊话
    /// </summary>
    /// <param name="iClientIndex"></param>
    /// <param name="iBount"></param>
    /// <param name="iOperator"></param>
    public static void OperatorHurry(int iClientIndex, int iBount, int iOperator) {

        // A new iBount value clears the picked seat so a fresh one can be drawn.
        if (iBountNum != iBount) {
            iBountNum = iBount;
            iOperatorIndex = -1;
        }
        // Once a seat is picked, calls from other seats return silently, and a call from the
        // picked seat draws again. Example: with iBount 3, seat 2 calls first and the draw gives
        // 4, so nothing plays. Seat 0 then returns at once. Seat 4 passes, but if its new draw
        // gives 0 it stays silent too.
        if (iOperatorIndex != -1 && iClientIndex != iOperatorIndex) {
            return;
        }

        // The integer Range(0, 4) excludes 4, so this selects one of the four entries; the caller
        // speaks only if the draw equals its own index.
        iOperatorIndex = iClientOrder[UnityEngine.Random.Range(0, 4)];
        if (iClientIndex == iOperatorIndex) {
            // Operator codes 1 to 5 map to bet, raise, call, pass and give-up lines, with 60, 60,
            // 50, 20 and 20 percent chances; any other code plays nothing.
            if (iOperator == 1 && UnityEngine.Random.Range(0, 100) < 60) {
                GameController.GetInstance().AddRandomHurry(iClientIndex, iBetWordIDList[UnityEngine.Random.Range(0, iBetWordIDList.Length)]);
            }
            if (iOperator == 2 && UnityEngine.Random.Range(0, 100) < 60) {
                GameController.GetInstance().AddRandomHurry(iClientIndex, iRaiseWordIDList[UnityEngine.Random.Range(0, iRaiseWordIDList.Length)]);
            }
            if (iOperator == 3 && UnityEngine.Random.Range(0, 100) < 50) {
                GameController.GetInstance().AddRandomHurry(iClientIndex, iCallWordIDList[UnityEngine.Random.Range(0, iCallWordIDList.Length)]);
            }
            if (iOperator == 4 && UnityEngine.Random.Range(0, 100) < 20) {
                GameController.GetInstance().AddRandomHurry(iClientIndex, iPassWordIDList[UnityEngine.Random.Range(0, iPassWordIDList.Length)]);
            }
            if (iOperator == 5 && UnityEngine.Random.Range(0, 100) < 20) {
                GameController.GetInstance().AddRandomHurry(iClientIndex, iGiveUpWordIDList[UnityEngine.Random.Range(0, iGiveUpWordIDList.Length)]);
            }
        }
    }

    /// <summary>
    /// Aii In喊话
    /// </summary>
    /// <param name="iClientIndex"></param>
    public static void AllinHurry(int iClientIndex) {

        // At most one all-in line plays between resets, and only on a 50 percent roll. A failed
        // roll leaves the count at 0, so a later all-in can try again.
        if (iAllinNum == 0 && UnityEngine.Random.Range(0, 100) < 50) {
            iAllinNum++;
            GameController.GetInstance().AddRandomHurry(iClientIndex, iAllInWordIDList[UnityEngine.Random.Range(0, iAllInWordIDList.Length)]);
        }
    }

    /// <summary>
    /// 赢钱喊话
    /// </summary>
    public static void WinHurry() {
        int index = -1;

        int iRan = 0;
        // In 80 percent of calls it looks for a big winner (result at least 10000); otherwise it
        // looks for a big loser (result at most -5000).
        if (UnityEngine.Random.Range(0, 100) < 80) {
            iRan = 1;
        }
        // Seats are scanned in order, skipping index 1 and empty seats. Each qualifying seat gets
        // a 50 percent roll, and the first success speaks. Example: with iRan 1, seat 0 won 12000
        // but fails its roll, while seat 2 won 15000 and passes, so seat 2 plays a win line.
        for (int i = 0; i < GameConstant.PLAYER_NUM; i++) {
            if (i == 1) {
                continue;
            }
            if (GameInfo.GetInstance().m_TableItem.m_pTablePlayer[i] == null) {
                continue;
            }
            if (iRan == 1 && GameInfo.GetInstance().GetPlayerNode(i).iMoneyResult >= 10000 && UnityEngine.Random.Range(0, 100) < 50) {
                index = i;
                break;
            }
            if (iRan == 0 && GameInfo.GetInstance().GetPlayerNode(i).iMoneyResult <= -5000 && UnityEngine.Random.Range(0, 100) < 50) {
                index = i;
                break;
            }

        }

        if (index != -1 && iRan == 1) {
            GameController.GetInstance().AddRandomHurry(index, iWinWordIDList[UnityEngine.Random.Range(0, iWinWordIDList.Length)]);
        }
        if (index != -1 && iRan == 0) {
            GameController.GetInstance().AddRandomHurry(index, iLoseWordIDList[UnityEngine.Random.Range(0, iLoseWordIDList.Length)]);
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public static void reset() {
        // Clears the all-in count and the per-iBount speaker choice.
        iAllinNum = 0;
        iBountNum = 0;
        iOperatorIndex = -1;
    }


}
