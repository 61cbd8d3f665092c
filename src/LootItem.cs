/*
 * Marks an object as loot: the item type it gives and whether it is finite, true unless set.
 */
using UnityEngine;

public class LootItem : MonoBehaviour
{
    public ItemType type;
    public bool isFinite = true;
}
