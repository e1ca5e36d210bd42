/*
 * Drives an in-game item button. A click consumes one owned item, applies its effect by type and
 * disables the button. After waitTime, ActivateItem re-enables the button and undoes the Magnet,
 * Shield or TimeTweak effect. GameManager.PlayerDead calls ActivateItem directly to end effects
 * early. Holding the button pauses touch attacks so the press does not also attack.
 */
using UnityEngine;
using System.Collections;

public class UseItem : MonoBehaviour
{
    public string index;
    public ItemType type;
    float usedTime;
    UIImageButton button;
    Item item;
    Sound sound;
    UILabel count;
    public float waitTime;

    void Start()
    {
        button = GetComponent<UIImageButton>();
        sound = GetComponent<Sound>();
        count = GetComponentInChildren<UILabel>();
        // Registers the ice wall button so IceCrush can re-enable it when a wall breaks.
        if (type == ItemType.IceWall)
            GameManager.Instance.iceWallButton = button;
    }

    void OnPress(bool isPressed)
    {
        if (!GameManager.Instance.playerDead)
        {
            if (isPressed)
                GameManager.Instance.touchEvent.StopAttack();
            else
                GameManager.Instance.touchEvent.StartAttack();
        }
    }

    public void OnClick()
    {
        // A click needs an unpaused game, at least one owned item and no active tutorial.
        if (Time.timeScale > 0f && (GameStateManager.ownedItems[index] > 0 && TutorManager.Instance == null))
        {
            item = GameStateManager.items[index];
            button.isEnabled = false;
            // The label shows the count after this use, for example "X4" when 5 are owned, and is
            // set before the stored count drops.
            count.text = "X" + (GameStateManager.ownedItems[index] - 1);

            GameStateManager.UpdateItem(index, -1);

            if (item.sound != null && sound != null)
                sound.PlaySound(item.sound);

            switch (item.type)
            {
                case ItemType.Magnet:
                    PlayerControl.Instance.PowerUp(item.type);
                    break;
                case ItemType.Shield:
                    PlayerControl.Instance.PowerUp(item.type);
                    break;
                case ItemType.TimeTweak:
                    Timer.Instance.SpeedUp(item.time);
                    break;
                case ItemType.IceWall:
                    // Starts the wall activation on GameManager's list; this button stays disabled
                    // until a wall breaks or the wait ends.
                    StartCoroutine(GameManager.Instance.IceWalls());
                    button.isEnabled = false;
                    break;
            }
            // The item's time sets both the effect length and the delay before the button returns.
            waitTime = item.time;
            StartCoroutine("WaitForActive");
        }
    }

    void Update()
    {
        // The T and Y keys trigger a six-second shield or the ice walls without using up owned
        // items.
        if (Input.GetKeyDown(KeyCode.T))
        {
            PlayerControl.Instance.PowerUp(ItemType.Shield);
            waitTime = 6f;
            StartCoroutine("WaitForActive");
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            StartCoroutine(GameManager.Instance.IceWalls());
            button.isEnabled = false;
        }
    }

    IEnumerator WaitForActive()
    {
        yield return new WaitForSeconds(waitTime);
        ActivateItem();
    }

    public void ActivateItem()
    {
        // The item is looked up again because ActivateItem can run before any click has set it.
        item = GameStateManager.items[index];
        button.isEnabled = true;
        // The null checks allow calls after the player or timer is gone, as during PlayerDead; for
        // an ice wall only the button is restored.
        if (PlayerControl.Instance != null && (item.type == ItemType.Magnet || item.type == ItemType.Shield))
            PlayerControl.Instance.PowerDown(item.type);
        else if (Timer.Instance != null && item.type == ItemType.TimeTweak)
            Timer.Instance.SpeedDown();
    }
}
