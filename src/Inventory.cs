using System.Collections.Generic;
using UnityEngine;

// What the backpack and the hot panel share: a slot for each item type, with its count.
public class Inventory : MonoBehaviour
{
    public Dictionary<ItemType, InventoryItem> itemsDictionary = new Dictionary<ItemType, InventoryItem>();

    public void UpdateItemCount(ItemType type, int count)
    {
        if (!itemsDictionary.ContainsKey(type))
        {
            InventoryItem item = new GameObject(type.ToString()).AddComponent<InventoryItem>();
            item.type = type;
            item.parentInventory = this;
            itemsDictionary[type] = item;
        }
        itemsDictionary[type].count = count;
    }

    // The slot stays, even at 0.
    public void RemoveItem(ItemType type)
    {
        itemsDictionary[type].count--;
    }
}
