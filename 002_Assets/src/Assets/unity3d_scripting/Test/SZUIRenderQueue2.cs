/*
 * Sets the shared material's render queue once, at Start, for every renderer using it.
 */
using UnityEngine;

public class SZUIRenderQueue2 : MonoBehaviour 
{
	public int renderQueue = 3000;

	void Start()
	{
		if(renderer != null && renderer.sharedMaterial != null)
		{
			renderer.sharedMaterial.renderQueue = renderQueue;
		}
	}
}
