/*
 * Walks an enemy straight at the player at speed units a second while the player lives; Revive
 * puts it back where it was when Awake ran and freezes it for a second.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public float speed = 1f;
    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        if (!GameManager.Instance.playerDead && PlayerControl.Instance != null)
        {
            Vector3 way = PlayerControl.Instance.transform.position - transform.position;
            if (way.magnitude > speed * Time.deltaTime)
                transform.position += way * (speed * Time.deltaTime / way.magnitude);
        }
    }

    /// <summary>
    /// Back where it started, and still for a second.
    /// </summary>
    public IEnumerator Revive()
    {
        transform.position = startPosition;
        // Disabling stops Update but not this coroutine.
        enabled = false;
        yield return new WaitForSeconds(1f);
        enabled = true;
    }
}
