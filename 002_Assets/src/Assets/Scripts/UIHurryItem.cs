/*
 * Labels longer than 15 characters show their first 15 followed by "...".
 */
using UnityEngine;

public class UIHurryItem : MonoBehaviour 
{
	public UILabel hurryLabel;

	public void SetHurryLabel(string text)
	{
		if(text.Length>15)
		{
			hurryLabel.text = text.Substring(0,15)+"...";
		}
		else
		{
			hurryLabel.text = text;
		}
	}

}
