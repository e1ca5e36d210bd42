/*
 * Queues reminder messages for the menu. Start offers three, each stored under its key in the
 * static map that ShowNotification reads, unless ES2 holds a date for it under a day old.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;
    public static Dictionary<string, string> notifications = new Dictionary<string, string>();
    public GameObject menuPanel;
    public string selectedItem;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Notify("Rate", "lastRate111", "Rate the game and get fish!");
        Notify("FBScore", "lastScore", "Share your score with your friends!");
        Notify("FBInvite", "lastInvite11", "Invite your friends!");
    }

    /// <summary>
    /// Queues the message when its saved date is missing or over a day old.
    /// </summary>
    void Notify(string key, string dateKey, string message)
    {
        // Exists short-circuits, so Load runs only for saved dates; e.g. a date 30 hours old gives
        // 1.25 days and queues the message.
        if (!ES2.Exists(dateKey) || (DateTime.Now - DateTime.Parse(ES2.Load<string>(dateKey))).TotalDays > 1d)
            notifications[key] = message;
    }
}
