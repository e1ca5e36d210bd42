/*
 * The player's actions. PowerUp and PowerDown show or hide its Magnet or Shield child, the shield
 * also setting GameManager.shieldActive. Attack destroys enemies within reach and counts them in
 * GameManager.enemyDead.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;
    public float reach = 2f;

    void Awake()
    {
        Instance = this;
    }

    public void PowerUp(ItemType type)
    {
        SetPower(type, true);
    }

    public void PowerDown(ItemType type)
    {
        SetPower(type, false);
    }

    void SetPower(ItemType type, bool on)
    {
        // Other item types change nothing here.
        if (type == ItemType.Magnet)
            Custom.SearchHierarchyForBone(transform, "Magnet").gameObject.SetActive(on);
        else if (type == ItemType.Shield)
        {
            Custom.SearchHierarchyForBone(transform, "Shield").gameObject.SetActive(on);
            GameManager.Instance.shieldActive = on;
        }
    }

    /// <summary>
    /// Knocks every enemy within reach off the floe.
    /// </summary>
    public void Attack()
    {
        // Distance counts all three axes: with reach 2 and the player at the origin, an enemy at x
        // 1.5 is destroyed and one at x 6 stays.
        foreach (EnemyAI e in FindObjectsOfType(typeof(EnemyAI)) as EnemyAI[])
        {
            if ((e.transform.position - transform.position).magnitude <= reach)
            {
                Destroy(e.gameObject);
                GameManager.Instance.enemyDead++;
            }
        }
    }
}
