/*
 * A trigger that starts GameManager's death coroutine when the Player-tagged object enters while
 * the player lives; PlayerDead then destroys the current player.
 */
using UnityEngine;

public class FallZone : MonoBehaviour
{
    public static FallZone Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !GameManager.Instance.playerDead)
            GameManager.Instance.StartCoroutine(GameManager.Instance.PlayerDead());
    }

    public void PlayerDead()
    {
        Destroy(PlayerControl.Instance.gameObject);
    }
}
