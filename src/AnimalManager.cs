using UnityEngine;

/// <summary>
/// Marks an animal, which the save files keep among the spawn points.
/// </summary>
public class AnimalManager : MonoBehaviour
{
}
