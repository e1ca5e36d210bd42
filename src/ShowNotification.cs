/*
 * Looks once a second, first a second after Start, for a queued notification. It shows the first
 * one in the map's order in the window and then stops looking; the entry stays queued.
 */
using System.Linq;
using UnityEngine;

public class ShowNotification : MonoBehaviour
{
    public static ShowNotification Instance;
    public GameObject window;
    public UILabel message;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InvokeRepeating("ChekcNotifications", 1f, 1f);
    }

    void ChekcNotifications()
    {
        if (MenuManager.notifications.Count > 0)
        {
            message.text = MenuManager.notifications.Values.First();
            window.SetActive(true);
            CancelInvoke("ChekcNotifications");
        }
    }
}
