/*
 * Records each placed building in two parallel lists, its item type and its transform, which
 * AddBuild keeps in step by always appending to both.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildSaver : MonoBehaviour
{
    public List<ItemType> buildTypes = new List<ItemType>();
    public List<Transform> builds = new List<Transform>();

    public void AddBuild(ItemType type, Transform build)
    {
        buildTypes.Add(type);
        builds.Add(build);
    }
}
