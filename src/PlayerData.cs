/*
 * Holds the player's five stats with their maxima, a gathered counter for each item type and the
 * game state. ChangeStats adds deltas with no limit, and UpdateStats then clamps each stat into 0
 * to its max. When health is at zero and the player controller is still active, UpdateStats shows
 * the lose screen and stops time.
 */
using System;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public float healthCurrent = 100;
    public float healthMax = 100;
    public float energyCurrent = 100;
    public float energyMax = 100;
    public float fulnessCurrent = 100;
    public float fulnessMax = 100;
    public float oxygenCurrent = 100;
    public float oxygenMax = 100;
    public float waterCurrent = 100;
    public float waterMax = 100;
    /// <summary>
    /// One counter per ItemType value, sized from the enum's value count when the component is
    /// made.
    /// </summary>
    public int[] counterGathered = new int[Enum.GetValues(typeof(ItemType)).Length];
    public GameState gameState;

    /// <summary>
    /// Values may pass their max or drop below 0 until UpdateStats runs: health 95 plus 15 is 110
    /// here and is clamped back to 100 later.
    /// </summary>
    public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
    {
        healthCurrent += health;
        energyCurrent += energy;
        fulnessCurrent += fulness;
        oxygenCurrent += oxygen;
        waterCurrent += water;
    }

    public void UpdateStats()
    {
        healthCurrent = Math.Clamp(healthCurrent, 0, healthMax);
        energyCurrent = Math.Clamp(energyCurrent, 0, energyMax);
        fulnessCurrent = Math.Clamp(fulnessCurrent, 0, fulnessMax);
        oxygenCurrent = Math.Clamp(oxygenCurrent, 0, oxygenMax);
        waterCurrent = Math.Clamp(waterCurrent, 0, waterMax);

        PlayerController playerController = GameController.Instance.playerController;
        // Clearing isActive means the lose screen is raised only once; later calls at zero health
        // skip this block.
        if (healthCurrent <= 0 && playerController.isActive)
        {
            GameController.Instance.ScreenLose.SetActive(true);
            // At timeScale 0 the host's frames give deltaTime 0 and skip FixedUpdate.
            Time.timeScale = 0;
            GameController.Instance.HideJOY();
            playerController.isActive = false;
        }
    }
}
