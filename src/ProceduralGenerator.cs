using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the island's spawn points, animals and structures, and makes a new island.
/// </summary>
public class ProceduralGenerator : MonoBehaviour
{
    public Terrain island;
    public List<GameObject> environmentalObjects = new List<GameObject>();
    public int countPerPrefab = 5;

    public List<GameObject> Trees = new List<GameObject>();
    public List<GameObject> Boulders = new List<GameObject>();
    public List<GameObject> IronStones = new List<GameObject>();
    public List<GameObject> CoalStones = new List<GameObject>();
    public List<GameObject> FiberCrops = new List<GameObject>();
    public List<GameObject> Bushes = new List<GameObject>();
    public List<GameObject> Animals = new List<GameObject>();
    public List<(Constants.BuildingType, bool)> Structures = new List<(Constants.BuildingType, bool)>();

    /// <summary>
    /// The scenery, which is not saved: placed anew on every start.
    /// </summary>
    public void placeEnvironmentalObjects()
    {
        foreach (GameObject prefab in environmentalObjects)
        {
            placeAtRandom(prefab);
        }
    }

    /// <summary>
    /// A new island: the scenery, then countPerPrefab of each spawn point and animal prefab, each in its list.
    /// </summary>
    public void generate()
    {
        placeEnvironmentalObjects();
        foreach (GameObject prefab in FindObjectOfType<ScriptableObjectsConstants>().spawnPointPrefabs)
        {
            for (int i = 0; i < countPerPrefab; i++)
            {
                GameObject obj = placeAtRandom(prefab);
                BaseResourceSpawnPointManager spawnPoint = obj.GetComponent<BaseResourceSpawnPointManager>();
                if (spawnPoint)
                {
                    listOf(spawnPoint.spawnPointType).Add(obj);
                }
                else if (obj.GetComponent<AnimalManager>())
                {
                    Animals.Add(obj);
                }
            }
        }
    }

    List<GameObject> listOf(Constants.SpawnPointType type) => type switch
    {
        Constants.SpawnPointType.Tree => Trees,
        Constants.SpawnPointType.Boulder => Boulders,
        Constants.SpawnPointType.IronStone => IronStones,
        Constants.SpawnPointType.FiberCrop => FiberCrops,
        Constants.SpawnPointType.CoalStone => CoalStones,
        _ => Bushes,
    };

    // A copy at a random point of the island, on the ground.
    GameObject placeAtRandom(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab);
        Vector3 corner = island.transform.position, size = island.terrainData.size;
        Vector3 point = new Vector3(Random.Range(corner.x, corner.x + size.x), 0, Random.Range(corner.z, corner.z + size.z));
        point.y = island.SampleHeight(point);
        obj.transform.position = point;
        return obj;
    }
}
