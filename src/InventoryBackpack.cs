/*
 * The backpack inventory with its grid layout, reachable through Instance once Awake has run.
 */
using UnityEngine.UI;

public class InventoryBackpack : Inventory
{
    public static InventoryBackpack Instance;
    public GridLayoutGroup gridLayoutGroup;

    void Awake()
    {
        Instance = this;
    }
}
