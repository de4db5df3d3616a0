using UnityEngine;

public class GameConstant
{
	public const int PLAYER_NUM = 5;
	public const int MAX_HAND_CARDS = 5;
	public const string VERSION = "v1.1.0 ";
	/// <summary>
	/// Five entries, matching PLAYER_NUM, listing each of 0 to 4 once; as a static array rather
	/// than a const, its contents can be changed at run time.
	/// </summary>
	public static int[] CLIENT_ORDER = new int[]{1,0,4,3,2};
	public const int COUNTDOWN_NUM = 5;
	//黑钻保底账户余额
	public const int KEEP_MONEY = 1000;
	
	//倒计时时间
	public const int XIAZHUTIME = 15;
	
	public const int RESULTTIME = 8;
	
	//紧急倒计时
	public const float HURRY_TIME = 5f;
	
}

public class MessageConstant
{
	public const string PROMPT_CLOSE_TIPS = "(#秒后对话框将自动关闭)";
	public const string USE_ROOM_CHIP = "是否使用房间筹码?";
	public const string RETURN_LOBBY = "您确定返回大厅吗?";
	public const string EXIT = "您确定退出游戏吗?";
	public const string ROOM_MONEY_INADEQUATE = "您已破产,请重新带入筹码。";
	public const string ROOM_MONEY_TOOD = "恭喜获得技术奖，奖励#元宝，请重新带入筹码。";
	public const string XINSHOU_TIPS = "恭喜获得新手礼包#元宝，请重新带入筹码。";
	public const string THREE_WATCH = "您已经连续三次观看,请重进游戏";

	public const string NO_CONTINUE_GAME = "和服务器断开连接";

	public const string ACCOUNT_IN_OTHERGAME = "您的帐号正在其他游戏中,请退出后重新登录!";

	public const string NO_OPERATOR = "由于您长时间不操作，系统自动将您退出房间。";
	
	/// <summary>
	/// Splits msg on '#' and puts data[i] after piece i, skipping null or missing values. For
	/// example, "a#b#c" with (1, null) gives "a1bc". With no '#', data[0] goes at the end, and
	/// values beyond the piece count are dropped.
	/// </summary>
	public static string Assignment(string msg,params object[] data)
	{
		string temp = string.Empty;
		string[] ss = msg.Split(new char[]{'#'});
		for(int i = 0; i < ss.Length; i++)
		{
			temp += ss[i];
			if(i < data.Length && data[i] != null)
			{
				temp += data[i].ToString();
			}
		}
		return temp;
	}
}

public class TransformConstant
{
	
}
