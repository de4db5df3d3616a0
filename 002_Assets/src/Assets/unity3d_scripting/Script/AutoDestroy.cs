/*
 * Destroys its GameObject destroyTime seconds after Start; SetDestroyTime restarts that timer with
 * a new delay.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float destroyTime = 5.0f;
    void Start()
    {
        Invoke("DestroySelf", destroyTime);
    }

    void DestroySelf()
    {
        CancelInvoke();
        gameObject.transform.parent = null;
        GameObject.DestroyObject(gameObject);
    }

    public void SetDestroyTime(float destroyTime)
    {
        // Cancels the pending call so only the new delay applies.
        CancelInvoke();
        this.destroyTime = destroyTime;
        Start();
    }
}
