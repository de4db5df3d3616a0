/*
 * Turns the object to face a camera every frame, using the main camera if none is assigned.
 */
using UnityEngine;

namespace Utilities
{
    public class LookAtCamera : MonoBehaviour
    {
        public Camera cameraToLookAt;
        public bool bClearYRotate;
        // Use this for initialization
        void Start()
        {
            if (cameraToLookAt == null)
            {
                cameraToLookAt = Camera.main;
            }
        }

        // Update is called once per frame
        void Update()
        {
            this.transform.LookAt(cameraToLookAt.transform);
            // Setting the Y angle to zero after LookAt keeps only pitch and roll.
            if (bClearYRotate)
                this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, 0, this.transform.eulerAngles.z);
        }
    }
}
