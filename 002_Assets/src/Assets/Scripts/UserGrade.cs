/*
 * Splits one integer into a level and an exp. The level is the hundreds count clamped to 1..5, and
 * the exp is the remainder capped at 10, so 734 gives level 5 and exp 10.
 */
using UnityEngine;

public class UserGrade 
{
	public UserGrade()
	{
		
	}
	// 获得对端玩家用户等级
	public static int GetUserLevel(int iExpTime)
	{
		int iLevel = iExpTime/100;
		if(iLevel < 1) iLevel = 1;
		if(iLevel > 5) iLevel = 5;
		return iLevel;
	}
	// 获得对端玩家经验时长
	public static int GetUserExp(int iExpTime)
	{
		int iExp = iExpTime%100;
		if(iExp > 10) iExp = 10;
		return iExp;
	}
}
