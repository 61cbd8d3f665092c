/*
 * Passes the player's trigger contacts with loot to GameController.ProcessLoot, with true on
 * entering and false on leaving. Contacts with any object that has no LootItem are ignored here.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerData playerData;
    public int money;
    public bool isActive = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<LootItem>() != null)
            GameController.Instance.ProcessLoot(other, true);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<LootItem>() != null)
            GameController.Instance.ProcessLoot(other, false);
    }
}
