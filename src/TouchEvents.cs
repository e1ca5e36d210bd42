using System;
using UnityEngine;

[Serializable]
public class TouchEvents
{
    bool canAttack;

    public void InitControl()
    {
        canAttack = true;
    }

    public void StopAttack()
    {
        canAttack = false;
    }

    public void StartAttack()
    {
        canAttack = true;
    }

    /// <summary>
    /// A new tap while attacks are allowed and the player lives makes the player attack.
    /// </summary>
    public void InGameTouchCtrl()
    {
        if (canAttack && Input.GetMouseButtonDown(0) && !GameManager.Instance.playerDead)
            PlayerControl.Instance.Attack();
    }
}
