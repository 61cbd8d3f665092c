/*
 * Records the item type in hand, and closes the inventory by hiding GameController's inventory
 * panel and showing the playing panel.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public ItemType weaponInHand;

    public void ChangeWeaponTo(ItemType type)
    {
        weaponInHand = type;
    }

    public void CloseInventory()
    {
        GameController.Instance.inventorypanel.SetActive(false);
        GameController.Instance.plaingpanel.SetActive(true);
    }
}
