/*
 * Init takes a times value and changes nothing; the component holds no state.
 */
using UnityEngine;

public class BankerResult : MonoBehaviour 
{
	public void Init(int times)
	{
	}
}
