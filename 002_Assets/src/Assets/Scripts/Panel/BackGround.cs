using UnityEngine;

/// <summary>
/// 背景框: 启动参数正确后显示
/// </summary>
public class BackGround : MonoBehaviour {

	public void Init()
	{
		gameObject.SetActive(true);
	}
}
