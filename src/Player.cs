/*
 * Holds a bot's health, which starts at 100, and an on/off flag that SetActive writes.
 */
using UnityEngine;

// A bot.
public class Player : MonoBehaviour
{
    public float health = 100;
    public bool isActive = true;

    public void SetActive(bool on)
    {
        isActive = on;
    }
}
