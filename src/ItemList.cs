/*
 * The ordered shop items; Scenes.Menu fills them in code.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemList : ScriptableObject
{
    public List<Item> Items = new List<Item>();
}
