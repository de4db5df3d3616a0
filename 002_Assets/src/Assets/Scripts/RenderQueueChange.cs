/*
 * Applies a render queue, 3000 by default, to an assigned material on Awake and again whenever
 * queueValue changes.
 */
using UnityEngine;

public class RenderQueueChange : MonoBehaviour
{
    // Property
    public Material material;
    [SerializeField]
    protected int m_iQueueValue = 3000;
    public int queueValue
    {
        get
        {
            return m_iQueueValue;
        }
        set
        {
            // Writes the material only on a real change, but the field is stored even when no
            // material is set.
            if (m_iQueueValue != value && material != null)
                material.renderQueue = value;
            m_iQueueValue = value;
        }
    }

    // Unity function
    void Awake()
    {
        if (material != null)
            material.renderQueue = queueValue;
    }
}
