/*
 * Shows the player's owned item counts. Each child UILabel is keyed by its GameObject name, which
 * must match an item type name. Start then fills those labels from GameStateManager's owned items.
 */
using Facebook;
using System.Collections.Generic;
using UnityEngine;

public class UserItems : MonoBehaviour
{
    public UILabel[] itemLabels;
    private Dictionary<string, UILabel> items = new Dictionary<string, UILabel>();

    public static UserItems Instance;
    void Awake()
    {
        Instance = this;
        itemLabels = GetComponentsInChildren<UILabel>();
    }
    void Start()
    {
        foreach (var i in itemLabels)
        {
            // Two children with the same name make Add throw.
            items.Add(i.gameObject.name, i);
        }
        foreach (var i in GameStateManager.ownedItems)
        {
            Item item = GameStateManager.items[i.Key];
            items[item.type.ToString()].text = "X" + i.Value.ToString();
        }
        GetComponent<UIGrid>().Reposition();
    }

    public void UpdateItem(string type, int count)
    {
        // Throws if no label has this type name.
        items[type].text = "X" + count.ToString();
    }
}
