/*
 * Scrolls this renderer's main texture diagonally at 1.5 units per second on each axis, using
 * total elapsed time as the offset.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{
    float scrollSpeed_X = 1.5f;
    float scrollSpeed_Y = 1.5f;
    Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offset_X = Time.time * scrollSpeed_X;
        float offset_Y = Time.time * scrollSpeed_Y;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset_X, offset_Y));
    }
}
