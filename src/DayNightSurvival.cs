/*
 * Keeps a running time value that AddTime increases; Sleeping adds its sleepTime here.
 */
using UnityEngine;

public class DayNightSurvival : MonoBehaviour
{
    public float time;

    public void AddTime(float t)
    {
        time += t;
    }
}
