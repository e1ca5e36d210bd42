/*
 * Keeps the camera at the offset it had from the player in Start, reapplied in LateUpdate; Revive
 * follows the new player, and with no player the camera stays put.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public static CameraMovement Instance;
    Transform player;
    Vector3 offset;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        player = PlayerControl.Instance.transform;
        offset = transform.position - player.position;
    }

    void LateUpdate()
    {
        if (player != null)
            transform.position = player.position + offset;
    }

    public void Revive()
    {
        player = PlayerControl.Instance.transform;
    }
}
