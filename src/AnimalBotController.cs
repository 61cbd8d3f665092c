/*
 * Holds an animal bot's health, which starts at 100, and an on/off flag that SetActive writes.
 */
using UnityEngine;

public class AnimalBotController : MonoBehaviour
{
    public float healthCurrent = 100;
    public bool isActive = true;

    public void SetActive(bool on)
    {
        isActive = on;
    }
}
