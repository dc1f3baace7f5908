/*
 * Holds one level's layout as a list of wall piece records.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData
{
    public List<WallObjectData> pieces;
}
