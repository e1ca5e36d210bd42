/*
 * Collects the UseItem scripts below it once, in Awake.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    public static Items Instance;
    public UseItem[] itemScripts;

    void Awake()
    {
        Instance = this;
        itemScripts = GetComponentsInChildren<UseItem>();
    }
}
