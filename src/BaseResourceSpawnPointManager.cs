using UnityEngine;

/// <summary>
/// A resource spot; elapsedTime is its timer in game seconds, and it is saved and restored.
/// </summary>
public class BaseResourceSpawnPointManager : MonoBehaviour
{
    public Constants.SpawnPointType spawnPointType;
    public float elapsedTime;

    void Update()
    {
        elapsedTime += Time.deltaTime;
    }
}
