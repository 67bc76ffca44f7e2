using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks up by saved name the prefabs of the spawn points and animals, and the items.
/// </summary>
public class ScriptableObjectsConstants : MonoBehaviour
{
    public List<GameObject> spawnPointPrefabs = new List<GameObject>();
    public List<Item> items = new List<Item>();
    public Dictionary<string, GameObject> stringToSpawnPoint = new Dictionary<string, GameObject>();
    public Dictionary<string, Item> stringToItem = new Dictionary<string, Item>();
    public bool initiated;

    void Awake()
    {
        // Saved objects are copies, which the engine names "<prefab>(Clone)".
        foreach (GameObject prefab in spawnPointPrefabs)
        {
            stringToSpawnPoint[prefab.name + "(Clone)"] = prefab;
        }
        foreach (Item item in items)
        {
            stringToItem[item.name] = item;
        }
        initiated = true;
    }
}
