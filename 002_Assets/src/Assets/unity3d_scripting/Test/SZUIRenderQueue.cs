/*
 * Every frame, sets the shared material's render queue, which affects every renderer using that
 * material.
 */
using UnityEngine;

public class SZUIRenderQueue : MonoBehaviour
{
	public int renderQueue = 3000;

	void Update ()
	{
		if(renderer != null && renderer.sharedMaterial != null)
		{
			renderer.sharedMaterial.renderQueue = renderQueue;
		}
	}
}
