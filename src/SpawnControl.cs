/*
 * Spawns a copy of enemyPrefab at its own position every interval seconds, the first after one
 * interval. It skips ticks while the player is dead or for three seconds after a revive; interval
 * is read only in Start.
 */
using System.Collections;
using UnityEngine;

public class SpawnControl : MonoBehaviour
{
    public static SpawnControl Instance;
    public GameObject enemyPrefab;
    public float interval = 5f;
    bool hold;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InvokeRepeating("Spawn", interval, interval);
    }

    void Spawn()
    {
        if (!hold && !GameManager.Instance.playerDead)
            Instantiate(enemyPrefab, transform.position, transform.rotation);
    }

    /// <summary>
    /// Spawning is held for a few seconds after a revive.
    /// </summary>
    public IEnumerator Revive()
    {
        hold = true;
        yield return new WaitForSeconds(3f);
        hold = false;
    }
}
