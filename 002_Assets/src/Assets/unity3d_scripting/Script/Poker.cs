/*
 * Raises MouseDownEvent with its own GameObject when its collider is clicked.
 */
using UnityEngine;

public class Poker : MonoBehaviour 
{
	public delegate void MouseDownMethod(GameObject vo);
	public event MouseDownMethod MouseDownEvent;

	void OnMouseDown()
	{
		MouseDownEvent(this.gameObject);
	}
}
