/*
 * Builds the item data table in Awake and exposes it through Instance. Entries are assigned rather
 * than added, so the two food lines overwrite the loop's plain entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The items' data: every type is named after itself; Meat and FriedMeat are food.
public class ItemsSetup : MonoBehaviour
{
    public static ItemsSetup Instance;
    public Dictionary<ItemType, ItemStats> itemsDictionary = new Dictionary<ItemType, ItemStats>();

    void Awake()
    {
        Instance = this;
        // Every enum value gets an entry, so a lookup by any ItemType finds one.
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            itemsDictionary[type] = new ItemStats { itemName = type.ToString() };
        }
        // Fried meat gives more of each stat than raw meat: 15 health, 10 energy and 40 fulness,
        // against 5, 5 and 15.
        itemsDictionary[ItemType.Meat] = new FoodStats { itemName = "Meat", healingAmount = 5, energyAmount = 5, fulnessAmount = 15 };
        itemsDictionary[ItemType.FriedMeat] = new FoodStats { itemName = "Fried Meat", healingAmount = 15, energyAmount = 10, fulnessAmount = 40 };
    }
}
