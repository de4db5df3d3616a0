/*
 * Shows a hurry phrase and plays its sound; text comes from the hurry config under prefix hurry_0_
 * or hurry_1_ chosen by character id, with an extra s_ segment for random phrases.
 */
using UnityEngine;

public class PlayerHurry : MonoBehaviour {

	public UILabel hurryLabel;

	public void Init(int iClientIndex,int iWordID,int iCharterID)
	{
		SetHurry(iWordID,iCharterID);
		SoundFactory.GetInstance().PlayHurry(iCharterID,iWordID);
	}

	public void InitRandomHurry(int iClientIndex,int iWordID,int iCharterID)
	{
		SetRandomHurry(iWordID,iCharterID);
		SoundFactory.GetInstance().PlayRandomHurry (iCharterID,iWordID);
		gameObject.SetActive (true);
	}

	private void SetHurry(int iWordID,int iCharterID)
	{
		// Characters 2, 4 and 7 use the hurry_0 text set; every other character uses hurry_1, the
		// set that Hurry lists for selection.
		if(iCharterID==2 || iCharterID==4 || iCharterID==7)
		{
			hurryLabel.text = ResourcesPrefs.GetString("Configs/hurry","hurry_0_"+iWordID);
		}
		else
		{
			hurryLabel.text = ResourcesPrefs.GetString("Configs/hurry","hurry_1_"+iWordID);
		}
	}

	private void SetRandomHurry(int iWordID,int iCharterID)
	{
		NGUILogger.Log("SetRandomHurry",iWordID);
		if(iCharterID==2 || iCharterID==4 || iCharterID==7)
		{
			hurryLabel.text = ResourcesPrefs.GetString("Configs/hurry","hurry_0_s_"+iWordID);
		}
		else
		{
			hurryLabel.text = ResourcesPrefs.GetString("Configs/hurry","hurry_1_s_"+iWordID);
		}
	}
}
