/*
 * Builds the chip selection view from a loaded prefab under this panel and starts it. It then
 * records the step, shows the panel and flashes the window.
 */
using UnityEngine;

public class SelectChipPanel : MonoBehaviour {
	
	private GameObject objSelectChip;
	
	public void Init()
	{
		GameObject preobj = StreamingAssets.GetInstance().Load("Models/UI/selectChip.asset") as GameObject;
		objSelectChip=(GameObject)Instantiate(preobj);
		objSelectChip.transform.parent=gameObject.transform;
		objSelectChip.transform.localPosition=Vector3.zero;
		objSelectChip.transform.localScale=Vector3.one;
		objSelectChip.GetComponent<SelectChips>().Init();
		
		LRGameRecorderAdapter.GetInstance().SelectChipPanel();
		
		gameObject.SetActive(true);
		
		PlatformAPIWrapper.FlashWindow();
	}

}
