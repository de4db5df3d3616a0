/*
 * Relays Unity's mouse down, enter and exit callbacks on this object's collider to three matching
 * events, each passing this GameObject so one listener can tell chips apart.
 */
using UnityEngine;

public class ChipCollider : MonoBehaviour
{
    public delegate void MouseDownMethod(GameObject vo);

    public event MouseDownMethod MouseDownEvent;

    public delegate void MouseEnterMethod(GameObject vo);

    public event MouseEnterMethod MouseEnterEvent;

    public delegate void MouseExitMethod(GameObject vo);

    public event MouseExitMethod MouseExitEvent;

    /// <summary>
    /// 筹码按下事件
    /// </summary>

    void OnMouseDown()
    {
        // Unity calls this when the mouse button is pressed over this object's collider.
        MouseDownEvent(gameObject);

    }

    /// <summary>
    /// 筹码进入
    /// </summary>

    void OnMouseEnter()
    {
        // Unity calls this when the pointer first moves over the collider.
        MouseEnterEvent(gameObject);


    }

    /// <summary>
    /// 筹码出去
    /// </summary>
    void OnMouseExit()
    {
        MouseExitEvent(gameObject);
    }

}
