/*
 * Lazily created shared instance holding a single public roomMoney value.
 */
using UnityEngine;

public class UserInfo
{
	private static UserInfo userInfo;

	public static UserInfo GetInstance() {
		if (userInfo == null) {
			userInfo = new UserInfo();
		}
		return userInfo;
	}
    public int roomMoney;
}
