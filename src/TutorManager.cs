using UnityEngine;

/// <summary>
/// Present only in the tutorial, where power-ups are not used.
/// </summary>
public class TutorManager : MonoBehaviour
{
    public static TutorManager Instance;

    void Awake()
    {
        Instance = this;
    }
}
