/*
 * Holds the story pages, the current page index and the page counter label.
 */
using UnityEngine;

public class Story : MonoBehaviour
{
    public static Story Instance;
    public GameObject[] stories;
    public int ind;
    public UILabel count;

    void Awake()
    {
        Instance = this;
    }
}
