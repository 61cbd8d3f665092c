/*
 * Only lists the kinds of buildable object, as the nested CObjType enum; the component itself
 * holds no data.
 */
using UnityEngine;

public class CreatableObject : MonoBehaviour
{
    public enum CObjType
    {
        Table,
        TableMetal,
        Stone,
        Floor,
        Wall,
        WoodDoor,
        WoodWall,
        WoodRoof,
        Stair,
        Box,
        Bed
    }
}
