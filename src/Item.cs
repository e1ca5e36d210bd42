/*
 * Data for one shop item; index is its key, as a string.
 */
using System;
using UnityEngine;

[Serializable]
public class Item
{
    public string index;
    public ItemType type;
    public int price;
    public float survivalLimit;
    public float time;
    public AudioClip sound;
}
