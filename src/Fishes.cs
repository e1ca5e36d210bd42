/*
 * Shows the fish count its callers pass, on the UILabel of the same object.
 */
using UnityEngine;

public class Fishes : MonoBehaviour
{
    public static Fishes Instance;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateFishes(int fishes)
    {
        GetComponent<UILabel>().text = fishes.ToString();
    }
}
