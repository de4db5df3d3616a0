/*
 * Keeps an in-memory log of the current player's game actions in one shared instance, created on
 * the first GetInstance. RegisterGameRecorder clears the log and starts it with the user's ID;
 * each action method then appends one time-stamped entry and echoes it to the console.
 */
using System.Collections.Generic;
using UnityEngine;
using NetComm.GameLogic;

/// <summary>
/// 游戏记录: 记下玩家本局的操作, 每条为 "时间 事件"
/// </summary>
public class LRGameRecorderAdapter
{
	private static LRGameRecorderAdapter instance;
	public static LRGameRecorderAdapter GetInstance()
	{
		if (instance == null)
		{
			instance = new LRGameRecorderAdapter();
		}
		return instance;
	}

	private List<string> records = new List<string>();

	private void Record(string strEvent)
	{
		// One decimal place, rounded: 12.34 seconds since start gives "12.3 deal card".
		string strRecord = Time.realtimeSinceStartup.ToString("F1") + " " + strEvent;
		records.Add(strRecord);
		Debug.Log("GameRecord: " + strRecord);
	}

	/// <summary>
	/// 认证成功, 开始记录该玩家
	/// </summary>
	public void RegisterGameRecorder()
	{
		records.Clear();
		Record("register user " + AppInfo.GetUserID());
	}

	public void FindDesk() { Record("find desk"); }
	public void DealCard() { Record("deal card"); }
	public void Result() { Record("result"); }
	public void ClickExit() { Record("click exit"); }
	public void ContinueGame() { Record("continue game"); }
	public void SelectChipPanel() { Record("select chip panel"); }
	public void SelectChip() { Record("select chip"); }
	public void OperatorBtn() { Record("operator button"); }
	public void OperatorBankerBtn() { Record("operator banker button"); }
	public void OperatorPlayerBtn() { Record("operator player button"); }
	public void TimeoutFold() { Record("timeout fold"); }
}
