/*
 * Holds an inspector-assigned array of shader references on a component.
 */
using UnityEngine;

public class ShaderKeeper : MonoBehaviour {

	// Property
	public Shader[] m_pShaders;
}
