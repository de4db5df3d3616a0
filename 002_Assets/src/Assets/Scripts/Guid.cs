/*
 * Shows tutorial guidance: markers for betting, seeing cards and the first limit are positioned
 * and toggled by callers, and a pointer sprite loops a click demo. MoveMouse stores the path,
 * tweens the pointer from begin to end over 1.5 s, then alternates two click frames every
 * invoke_time seconds; after four seconds it stops and restarts the same path, repeating until
 * ResetMouseAnim cancels the invokes and hides it.
 */
using UnityEngine;

public class Guid : MonoBehaviour 
{
	public GameObject objBetNotice;
	public GameObject objSeeCard;
	public GameObject objFirstLimit;
	public UILabel numLabel;
	public UISprite[] guidSprite;

	public UISprite mouseAnimSprite;
	private int mKeyIndex;
	public float invoke_time = 0.5f;
	/// <summary>
	/// Filled with the two click frame names by PlayMouseAnim; until then both entries are null.
	/// </summary>
	private string[] mKeyName = new string[2];
	private Vector3 beginPos = Vector3.zero;
	private Vector3 endPos = Vector3.zero;

	public void AddBetNotice(Vector3 newPos)
	{
		objBetNotice.gameObject.transform.localPosition = newPos;
		guidSprite[0].gameObject.SetActive(true);
		objBetNotice.gameObject.SetActive(true);
		guidSprite[1].gameObject.SetActive(false);
		guidSprite[2].gameObject.SetActive(false);
		numLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Index 0 is the initial hint; 1 or 2 replaces it, and numLabel shows only with index 1. A
	/// sprite shown earlier at 1 or 2 is not hidden here.
	/// </summary>
	public void UpdateBetNotice(int index)
	{
		guidSprite[0].gameObject.SetActive(false);
		numLabel.gameObject.SetActive (false);
		guidSprite[index].gameObject.SetActive(true);
		if(index==1)
		{
			numLabel.gameObject.SetActive(true);
		}
	}

	public void GuidFirstLimit(Vector3 newPos)
	{
		objFirstLimit.gameObject.transform.localPosition = newPos;
		objFirstLimit.gameObject.SetActive(true);
	}

	public void ResetCancelBetChip()
	{
		objBetNotice.gameObject.transform.localPosition = Vector3.zero;
		objBetNotice.gameObject.SetActive(false);
	}

	public void SetSeeCard(Vector3 newPos)
	{
		objSeeCard.gameObject.transform.localPosition = newPos;
		objSeeCard.gameObject.SetActive(true);
	}

	public void ResetSeeCard()
	{
		objSeeCard.gameObject.transform.localPosition = Vector3.zero;
		objSeeCard.gameObject.SetActive(false);
	}


	public void MoveMouse(Vector3 beginPos,Vector3 endPos)
	{
		RegisterVector3 (beginPos,endPos);
		MoveMouseAndPlayAnim (beginPos,endPos);
	}

	private void RegisterVector3(Vector3 beginPos,Vector3 endPos)
	{
		this.beginPos = beginPos;
		this.endPos = endPos;
	}

	private void MoveMouseAndPlayAnim(Vector3 beginPos,Vector3 endPos)
	{
		mouseAnimSprite.gameObject.transform.position = beginPos;
		mouseAnimSprite.gameObject.SetActive(true);

		iTween.MoveTo (mouseAnimSprite.gameObject, iTween.Hash ("position", endPos, 
		                                  "time", 1.5f, 
		                                  "easetype", iTween.EaseType.linear, 
		                                  "oncompletetarget", gameObject,
		                                  "oncomplete", "OnMoveMouseComplete"));
	}

	private void OnMoveMouseComplete()
	{
		PlayMouseAnim ();
		// Schedules the restart; the CancelInvoke in ResetMouseAnim clears it together with the
		// frame loop.
		Invoke ("OnMoveMouseDestroy", 4.0f);
	}

	private void PlayMouseAnim()
	{
		mKeyIndex = 0;
		mKeyName[0] = "xsyd_dj1";
		mKeyName[1] = "xsyd_dj2";
		mouseAnimSprite.spriteName = mKeyName[mKeyIndex];
		InvokeRepeating("UpdateSprite",invoke_time,invoke_time);
	}

	public void ResetMouseAnim()
	{
		StopMouseAnim ();
		mouseAnimSprite.gameObject.transform.localPosition = Vector3.zero;
		mouseAnimSprite.gameObject.SetActive(false);
	}

	private void StopMouseAnim()
	{
		this.CancelInvoke ();
		// Leaves the first frame showing, so a restarted or reset pointer is not left mid-click.
		mouseAnimSprite.spriteName = mKeyName[0];
	}

	private void UpdateSprite()
	{
		mKeyIndex ++;
		
		if (mKeyIndex == mKeyName.Length)
		{
			mKeyIndex = 0;
		}
		
		mouseAnimSprite.spriteName = mKeyName[mKeyIndex];
	}
	

	
	private void OnMoveMouseDestroy()
	{
		StopMouseAnim ();
		MoveMouse (beginPos,endPos);
	}
}
