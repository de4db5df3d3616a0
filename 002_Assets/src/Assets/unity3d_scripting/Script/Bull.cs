/*
 * SetBullContent sets the notice text, slides the object to local y 331 and removes it after 8
 * seconds. Removal then calls GameController.AddGameBull.
 */
using UnityEngine;
using System.Collections;

public class Bull : MonoBehaviour 
{
	public UILabel bullContentLabel;
	
	public void SetBullContent(string bullContent)
	{
		bullContentLabel.text = bullContent;
		MoveTo(331);
		Invoke("RemoveBull", 8.0f);
	}

    public IEnumerator roll()
	{
		// Run as a coroutine, this moves the label left 1 unit every 0.02 s, 450 units over about
		// 9 seconds.
		for(var i=0;i<450;i++)
		{
			yield return new WaitForSeconds(0.02f);
			var beforex = bullContentLabel.transform.localPosition.x;
			bullContentLabel.transform.localPosition = new Vector3(beforex-1,bullContentLabel.transform.localPosition.y);
		}
	}
	
	void MoveTo(float y)
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", y,"islocal",true,"time",0.2f,"easetype",iTween.EaseType.linear));
	}
	
	public void RemoveBull() 
	{
		gameObject.transform.parent = null;
		// Destroyed immediately, so it is gone before AddGameBull runs.
		GameObject.DestroyImmediate(gameObject);
		GameController.GetInstance().AddGameBull();
	}
}
