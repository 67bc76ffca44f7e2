using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resource spots then animals, by index in the three spawn point lists (animals have no time),
/// and the structures by index in the two structure lists.
/// </summary>
[System.Serializable]
public class IslandData
{
    public List<string> SpawnPointsName = new List<string>();
    public List<Vector3> SpawnPointsLocation = new List<Vector3>();
    public List<float> SpawnPointsTime = new List<float>();
    public List<Constants.BuildingType> StructuresType = new List<Constants.BuildingType>();
    public List<bool> StructuresBuild = new List<bool>();
}
