/*
 * Loads the Game scene immediately when this object awakes.
 */
using UnityEngine;

public class Loading : MonoBehaviour 
{
	void Awake() 
	{
		LoadLevel();
	}
	
	void LoadLevel()
	{
		Application.LoadLevel("Game");	
	}
}
