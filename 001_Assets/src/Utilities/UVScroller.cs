/*
 * Scrolls the material's main texture offset each frame by elapsed time times speed, so after 2 s
 * at 0.5 the offset is 1.
 */
using UnityEngine;

namespace Utilities
{
    public class UVScroller : MonoBehaviour
    {
        public float scrollSpeed_X = 0.5f;
        public float scrollSpeed_Y = 0.5f;
        void Update()
        {
            float offset_x = Time.time * scrollSpeed_X;
            float offset_y = Time.time * scrollSpeed_Y;
            renderer.material.mainTextureOffset = new Vector2(offset_x, offset_y);
        }
    }
}
