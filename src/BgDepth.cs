/*
 * Caches the object's UISprite at start; LateUpdate only checks whether the object is active.
 */
using UnityEngine;

public class BgDepth : MonoBehaviour
{
    UISprite bg;

    void Start()
    {
        bg = GetComponent<UISprite>();
    }
    void LateUpdate()
    {
        if (gameObject.activeSelf)
        {
        }
    }
}
