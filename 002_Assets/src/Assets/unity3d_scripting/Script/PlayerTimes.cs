/*
 * Init shows the given times value as timeLabel's text.
 */
using UnityEngine;

public class PlayerTimes : MonoBehaviour 
{
	public UILabel timeLabel;

	public void Init(int times)
	{
		timeLabel.text = times.ToString();
	}
}
