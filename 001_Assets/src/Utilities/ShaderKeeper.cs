/*
 * A component that only holds an array of shaders assigned in the Inspector.
 */
using NetComm;
using NetComm.GameLogic;
using UnityEngine;

namespace Utilities
{
    public class ShaderKeeper : MonoBehaviour
    {
        public Shader[] m_pShaders;
    }
}
