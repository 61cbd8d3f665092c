/*
 * Using the bed adds sleepTime, 8 unless changed, to the day-night time and refills energy to its
 * max.
 */
using UnityEngine;

// The bed.
public class Sleeping : MonoBehaviour
{
    public float sleepTime = 8;

    public void Sleep()
    {
        GameController.Instance.daynight.AddTime(sleepTime);
        PlayerData playerData = GameController.Instance.playerData;
        playerData.energyCurrent = playerData.energyMax;
    }
}
