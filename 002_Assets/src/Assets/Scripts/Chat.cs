/*
 * Each quick-chat button is renamed 51, 52, … by its array position; a click hides the panel,
 * sends that parsed name as the chat id, then locks chat.
 */
using UnityEngine;

public class Chat : MonoBehaviour 
{
	public GameObject objParent;
	public UIButton[] chatBtns;

	private void Awake()
	{
		for (int i = 0; i < chatBtns.Length; i++) 
		{
			chatBtns[i].gameObject.name = (i+51).ToString();
			UIEventListener.Get(chatBtns[i].gameObject).onClick = ClickChatHandler;
		}
	}

	private void ClickChatHandler(GameObject button)
	{
		objParent.SetActive(false);
		LobbyController.GetInstance().SendHurryChat(int.Parse(button.name));

		GameController.GetInstance().LockHurryChat();
	}
}
