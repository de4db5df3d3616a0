/*
 * On Start, gives the card a flat 5 by 8 box collider, and raises MouseDownEvent with the card
 * each time the pointer enters it.
 */
using UnityEngine;

public class CardCollider : MonoBehaviour
{
    void Start()
    {
        this.gameObject.AddComponent<BoxCollider>();
        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(5f, 0.1f, 8f);
    }

    public delegate void MouseDownMethod(GameObject vo);  //Define delagate declaration
    public event MouseDownMethod MouseDownEvent;
    void OnMouseEnter()
    {
        MouseDownEvent(this.gameObject);
    }
}
