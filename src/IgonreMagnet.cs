/*
 * On enable, turns off physics collisions between this object's layer and the enemy layer for the
 * whole scene.
 */
using UnityEngine;

public class IgonreMagnet : MonoBehaviour
{
    void OnEnable()
    {
        Physics.IgnoreLayerCollision(gameObject.layer, Layers.enemy);
    }
}
