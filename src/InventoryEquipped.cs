/*
 * Holds the single equipped inventory item; AddItem replaces it, and Awake sets Instance.
 */
using UnityEngine;

public class InventoryEquipped : MonoBehaviour
{
    public static InventoryEquipped Instance;
    public InventoryItem item;

    void Awake()
    {
        Instance = this;
    }

    public void AddItem(InventoryItem newItem)
    {
        item = newItem;
    }
}
