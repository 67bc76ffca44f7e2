using UnityEngine;

/// <summary>
/// A place for a building; it shows the built form once built, and keeps its entry in
/// ProceduralGenerator.Structures up to date for the save.
/// </summary>
public class ConstructionSite : MonoBehaviour
{
    public Constants.BuildingType buildingType;
    public GameObject builtStructure;
    ProceduralGenerator proceduralGenerator;
    int structureIndex;

    void Awake()
    {
        proceduralGenerator = FindObjectOfType<ProceduralGenerator>();
        structureIndex = proceduralGenerator.Structures.Count;
        proceduralGenerator.Structures.Add((buildingType, false));
    }

    public void buildStructure()
    {
        builtStructure.SetActive(true);
        proceduralGenerator.Structures[structureIndex] = (buildingType, true);
    }
}
