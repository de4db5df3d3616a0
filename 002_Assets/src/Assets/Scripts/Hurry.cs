/*
 * Builds the list of quick-chat phrases at startup; a click hides the panel, sends the phrase id
 * and locks chat.
 */
using UnityEngine;

public class Hurry : MonoBehaviour 
{
	public GameObject objPrefabHurryItem;
	public GameObject objParent;
	public GameObject objUIGrid;

	private void Awake()
	{
		AddHurryItem();
		objUIGrid.GetComponent<UIGrid>().Reposition();
	}

	private void AddHurryItem()
	{
		// Creates items for ids 1 to 13 except 3, twelve in all, each labelled from config key
		// hurry_1_<id>.
		for (int i = 1; i <= 13; i++) 
		{
			if(i==3)
				continue;

			GameObject hurryItem = (GameObject)Instantiate(objPrefabHurryItem);
			hurryItem.name = CreateHurryItemName(i);
			hurryItem.transform.parent = objUIGrid.transform;
			hurryItem.transform.localPosition = Vector3.zero;
			hurryItem.transform.localScale = Vector3.one;
			hurryItem.GetComponent<UIHurryItem>().SetHurryLabel(ResourcesPrefs.GetString("Configs/hurry","hurry_1_"+i));
			UIEventListener.Get(hurryItem).onClick = ClickHurryHandler;
		}
	}

	/// <summary>
	/// Pads to three digits, so 7 becomes "007" and 12 "012"; int.Parse in the click handler turns
	/// the name back into the id.
	/// </summary>
	private string CreateHurryItemName(int index)
	{
		string name = string.Empty;
		if (index < 10) 
			name+=("00"+index);

		else if (index < 100) 
			name+=("0"+index);

		else 
			name+=(index);

		return name;
	}

	private void ClickHurryHandler(GameObject go)
	{
		objParent.SetActive(false);
		LobbyController.GetInstance().SendHurryChat(int.Parse(go.name));
		GameController.GetInstance().LockHurryChat();
	}
}
