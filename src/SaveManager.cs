/*
 * Saves the player's state and the island's contents to two JSON files, and restores them when the
 * scene starts. Start collects references and starts two coroutines: a loop that saves every 10
 * seconds, and a wait for the constants object to report initiated, after which Load and then
 * loadIsland run. Each save (autosave, SaveData, application quit) builds fresh PlayerData and
 * IslandData objects and writes the player file first, then the island file. The island data holds
 * parallel lists filled from the procedural generator's per-kind object lists, followed by
 * structure type/built pairs. Loading reverses this, and if there is no island file it falls back
 * to fresh generation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;
using UnityEngine.AI;
using Unity.AI.Navigation;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Found in Start. In this class it is only looked up and logged when missing.
    /// </summary>
    NavMeshSurface navMeshSurface;
    /// <summary>
    /// Assigned in the inspector. Its position, skills, money, HP and equipment are read on every
    /// save and written back by Load.
    /// </summary>
    [SerializeField]
    Player player;
    /// <summary>
    /// Assigned in the inspector. Its per-kind lists are the source of every island snapshot, and
    /// loadIsland refills them with the objects it recreates.
    /// </summary>
    [SerializeField]
    ProceduralGenerator proceduralGenerator;
    /// <summary>
    /// Must sit on the same GameObject as this component, because Start fetches it with
    /// GetComponent.
    /// </summary>
    InventoryManager inventoryManager;
    /// <summary>
    /// Replaced with a new instance at the start of each save, so values from an earlier save never
    /// carry over.
    /// </summary>
    PlayerData playerDataToSave;
    /// <summary>
    /// Also replaced before each save, so its Add-only lists start empty; reusing one instance
    /// would append duplicate entries on every save.
    /// </summary>
    IslandData islandDataToSave;
    /// <summary>
    /// Supplies the initiated flag that gates loading, plus the name-to-prefab and name-to-item
    /// dictionaries that Load and loadIsland look names up in.
    /// </summary>
    ScriptableObjectsConstants scriptableObjectsConstants;
    /// <summary>
    /// The autosave coroutine starts before the constants and navmesh lookups, which is harmless
    /// because its first save happens only after a 10 second wait. Loading is deferred to
    /// WaitforConstants instead of being done here.
    /// </summary>
    void Start()
    {
        inventoryManager = GetComponent<InventoryManager>();
        if (!inventoryManager)
        {
            Debug.LogError("inventory manager not found");
        }
        playerDataToSave = new PlayerData();
        playerDataToSave.playerPosition = new Vector3(0, 0, 0);
        StartCoroutine(SaveDataPeriodically());
        // If this lookup fails, WaitforConstants dereferences the null reference on its first
        // check.
        scriptableObjectsConstants = FindObjectOfType<ScriptableObjectsConstants>();
        if (!scriptableObjectsConstants)
        {
            Debug.LogError("scriptableObjectsConstants not found");
        }
        navMeshSurface = FindObjectOfType<NavMeshSurface>();
        if (!navMeshSurface)
        {
            Debug.Log("didnt find navmeshsurface");
        }
        StartCoroutine(WaitforConstants());
        islandDataToSave=new IslandData();
    }
    void Awake()
    {
        // Awake runs before Start, so the 60 fps cap is in place before loading begins.
        Application.targetFrameRate = 60;
    }   
    /// <summary>
    /// Takes a final snapshot on quit with the same content as SaveData, so progress made since the
    /// last 10 second autosave is kept.
    /// </summary>
    void OnApplicationQuit()
    {
        // A fresh IslandData keeps the quit snapshot from appending onto lists filled by an
        // earlier autosave.
        islandDataToSave=new IslandData();
        playerDataToSave = new PlayerData();
        // The zero position is overwritten on the next line by the player's actual position.
        playerDataToSave.playerPosition = new Vector3(0, 0, 0);
        playerDataToSave.playerPosition = player.transform.position;
        (List<string> itemNames, List<int> itemCounts, List<int> itemDurability,List<int> itemModifier) = inventoryManager.GetItemsInInventory();
        playerDataToSave.inventoryItemNames=itemNames;
        playerDataToSave.inventoryItemCounts=itemCounts;
        playerDataToSave.inventoryItemDurability=itemDurability;
        playerDataToSave.inventoryItemModifier=itemModifier;
        playerDataToSave.gatheringSkillLevel=player.gatheringSkillLevel;
        playerDataToSave.gatheringSkillValue=player.gatheringSkillValue;
        playerDataToSave.craftingSkillLevel=player.craftingSkillLevel;
        playerDataToSave.craftingSkillValue=player.craftingSkillValue;
        playerDataToSave.moneyCount=player.money;
        playerDataToSave.playerHP=player.HP;
        playerDataToSave.weaponMelee=player.equippedMeleeWeapon;
        playerDataToSave.weaponRange=player.equippedRangedWeapon;
        playerDataToSave.shield=player.equippedShield;
        playerDataToSave.armor=player.equippedArmor;
        Save(playerDataToSave);
        // Each resource kind appends a name, position and elapsed time at the same index. Entries
        // that Unity reports as destroyed fail the truth test and are skipped. The order is trees,
        // boulders, iron, coal, fiber crops, bushes, then animals.
        for (int i = 0; i < proceduralGenerator.Trees.Count; i++)
        {
            if (proceduralGenerator.Trees[i])
            {
                GameObject obj = proceduralGenerator.Trees[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                // Every resource object is expected to carry this component. Its elapsedTime is
                // stored so the object's timer resumes from that value after loading.
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.Boulders.Count; i++)
        {
            if (proceduralGenerator.Boulders[i])
            {
                GameObject obj = proceduralGenerator.Boulders[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.IronStones.Count; i++)
        {
            if (proceduralGenerator.IronStones[i])
            {
                GameObject obj = proceduralGenerator.IronStones[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.CoalStones.Count; i++)
        {
            if (proceduralGenerator.CoalStones[i])
            {
                GameObject obj = proceduralGenerator.CoalStones[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.FiberCrops.Count; i++)
        {
            if (proceduralGenerator.FiberCrops[i])
            {
                // Same three values as the other kinds, read through the list element directly
                // instead of a local variable.
                islandDataToSave.SpawnPointsName.Add(proceduralGenerator.FiberCrops[i].gameObject.name);
                islandDataToSave.SpawnPointsLocation.Add(proceduralGenerator.FiberCrops[i].transform.position);
                BaseResourceSpawnPointManager baserspm = proceduralGenerator.FiberCrops[i].GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.Bushes.Count; i++)
        {
            if (proceduralGenerator.Bushes[i])
            {
                GameObject obj = proceduralGenerator.Bushes[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        // Animals append a name and a position but no elapsed time, so SpawnPointsTime only has
        // entries for the resource kinds.
        for (int i = 0; i < proceduralGenerator.Animals.Count; i++)
        {
            if (proceduralGenerator.Animals[i])
            {
                GameObject obj = proceduralGenerator.Animals[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
            }
        }
        // Each structure entry is a pair: Item1 goes to StructuresType and the Item2 flag goes to
        // StructuresBuild at the same index. Unlike the object lists, there is no destroyed-object
        // check here.
        for (int i = 0; i < proceduralGenerator.Structures.Count; i++)
        {
            islandDataToSave.StructuresType.Add(proceduralGenerator.Structures[i].Item1);
            islandDataToSave.StructuresBuild.Add(proceduralGenerator.Structures[i].Item2);
        }
        // Overwrites the island file at Constants.path2 with the snapshot built above.
        Save(islandDataToSave);
    }
    /// <summary>
    /// Polls the initiated flag every 2 seconds. If it is already true on the first check, loading
    /// runs immediately inside the StartCoroutine call. Load runs before loadIsland, so the player
    /// and inventory are restored before the island is rebuilt.
    /// </summary>
    IEnumerator WaitforConstants()
    {    
        while (!scriptableObjectsConstants.initiated)
            yield return new WaitForSeconds(2f);
        Load();
        loadIsland();
    }
    /// <summary>
    /// Chooses between restoring a saved island and generating a new one, based only on whether the
    /// island file exists.
    /// </summary>
    void loadIsland()
    {
        if (File.Exists(Constants.path2))
        {
            IslandData data = JsonUtility.FromJson<IslandData>(File.ReadAllText(Constants.path2));
            Debug.Log("loadin");
            // Called before the saved objects are recreated, on the restore path only.
            proceduralGenerator.placeEnvironmentalObjects();
            // Spawn points are restored only when the name and location lists have the same
            // length. If they differ, no objects are recreated, but structures are still processed
            // below.
            if (data.SpawnPointsLocation.Count == data.SpawnPointsName.Count)
            {
                for (int i = 0; i < data.SpawnPointsLocation.Count; i++)
                {
                    // Each saved name must be a key in stringToSpawnPoint. The dictionary indexer
                    // throws for an unknown key, which ends loadIsland at that entry.
                    GameObject obj = Instantiate(scriptableObjectsConstants.stringToSpawnPoint[data.SpawnPointsName[i]]);
                    BaseResourceSpawnPointManager baseresourcespawnpointmanager=obj.GetComponent<BaseResourceSpawnPointManager>();
                    // Resource objects get their timer back and are filed into the generator list
                    // that matches spawnPointType, so the next save finds them again. A type
                    // outside the six branches is instantiated but not added to any list.
                    if(baseresourcespawnpointmanager)
                    {
                        // Reads the time at the same index i as the name and location.
                        baseresourcespawnpointmanager.elapsedTime=data.SpawnPointsTime[i];
                        if(baseresourcespawnpointmanager.spawnPointType==Constants.SpawnPointType.Tree)
                        {
                            proceduralGenerator.Trees.Add(obj);
                        }
                        else if(baseresourcespawnpointmanager.spawnPointType==Constants.SpawnPointType.Boulder)
                        {
                            proceduralGenerator.Boulders.Add(obj);
                        }    
                        else if(baseresourcespawnpointmanager.spawnPointType==Constants.SpawnPointType.IronStone)
                        {
                            proceduralGenerator.IronStones.Add(obj);
                        }        
                        else if(baseresourcespawnpointmanager.spawnPointType==Constants.SpawnPointType.FiberCrop)
                        {
                            proceduralGenerator.FiberCrops.Add(obj);
                        }
                        else if(baseresourcespawnpointmanager.spawnPointType==Constants.SpawnPointType.CoalStone)
                        {
                            proceduralGenerator.CoalStones.Add(obj);
                        }
                        else if(baseresourcespawnpointmanager.spawnPointType==Constants.SpawnPointType.Bush)
                        {
                            proceduralGenerator.Bushes.Add(obj);
                        }
                    }
                    // Objects with an AnimalManager are tracked as animals and placed through
                    // their NavMeshAgent rather than by transform. Warp moves the agent's own
                    // navmesh position, which a plain transform assignment does not reliably do.
                    if(obj.GetComponent<AnimalManager>())
                    {
                        proceduralGenerator.Animals.Add(obj);
                        NavMeshAgent navMeshAgent = obj.GetComponent<NavMeshAgent>();
                        if (navMeshAgent)
                        {
                            NavMeshHit hit;
                            // With an infinite search distance this takes the nearest navmesh
                            // point on any area to the saved position. For example, a position
                            // saved slightly above the ground snaps down onto the mesh. The bool
                            // result of the sampling is not checked.
                            NavMesh.SamplePosition(data.SpawnPointsLocation[i], out hit, Mathf.Infinity, NavMesh.AllAreas);
                            Debug.Log("nowwww");
                            navMeshAgent.Warp(hit.position);
                        }
                    }
                    else
                    {
                        // Non-animal objects go straight to their saved position. An animal
                        // without a NavMeshAgent is not moved at all and stays where its prefab
                        // put it.
                        obj.transform.position = data.SpawnPointsLocation[i];
                    }
                    
                }
            }

            // For each entry whose built flag is true, the first ConstructionSite with a matching
            // buildingType is built, and the scene is searched again for every entry. For example,
            // types [A, B] with flags [true, false] build only the first A site, and B is left
            // unbuilt.
            if (data.StructuresType.Count == data.StructuresBuild.Count)
            {
                for (int i = 0; i < data.StructuresType.Count; i++)
                {
                    if (data.StructuresBuild[i])
                    {
                        foreach (ConstructionSite building in FindObjectsOfType<ConstructionSite>())
                        {
                            if (building.buildingType == data.StructuresType[i])
                            {
                                building.buildStructure();
                                break;
                            }
                        }
                        
                    }   
                }     
            }
        }
        else
        {
            // With no island file there is nothing to restore, so the generator creates a new
            // island.
            Debug.Log("generatin");
            proceduralGenerator.generate();
        }
    }
    /// <summary>
    /// Runs for the life of this component and saves every 10 seconds. Unity stops the coroutine if
    /// the GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator SaveDataPeriodically()
    {   
        while(true)
        {
            yield return new WaitForSeconds(10);
            // Builds the same snapshot as OnApplicationQuit and SaveData. The fields are assigned
            // in a slightly different order, which does not change what is written.
            islandDataToSave=new IslandData();
            playerDataToSave = new PlayerData();
            playerDataToSave.playerPosition = new Vector3(0, 0, 0);
            playerDataToSave.playerPosition = player.transform.position;
            (List<string> itemNames, List<int> itemCounts, List<int> itemDurability,List<int> itemModifier) = inventoryManager.GetItemsInInventory();
            playerDataToSave.inventoryItemNames=itemNames;
            playerDataToSave.inventoryItemCounts=itemCounts;
            playerDataToSave.inventoryItemDurability=itemDurability;
            playerDataToSave.gatheringSkillLevel=player.gatheringSkillLevel;
            playerDataToSave.gatheringSkillValue=player.gatheringSkillValue;
            playerDataToSave.craftingSkillLevel=player.craftingSkillLevel;
            playerDataToSave.craftingSkillValue=player.craftingSkillValue;
            playerDataToSave.inventoryItemModifier=itemModifier;
            playerDataToSave.moneyCount=player.money;
            playerDataToSave.playerHP=player.HP;
            playerDataToSave.weaponMelee=player.equippedMeleeWeapon;
            playerDataToSave.weaponRange=player.equippedRangedWeapon;
            playerDataToSave.shield=player.equippedShield;
            playerDataToSave.armor=player.equippedArmor;
            Save(playerDataToSave);
            // Same per-kind loop order as the other save paths, so every save lays out its entries
            // identically.
            for (int i = 0; i < proceduralGenerator.Trees.Count; i++)
            {
                if (proceduralGenerator.Trees[i])
                {
                    GameObject obj = proceduralGenerator.Trees[i].gameObject;
                    islandDataToSave.SpawnPointsName.Add(obj.name);
                    islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                    BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                    islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
                }
            }
            for (int i = 0; i < proceduralGenerator.Boulders.Count; i++)
            {
                if (proceduralGenerator.Boulders[i])
                {
                    GameObject obj = proceduralGenerator.Boulders[i].gameObject;
                    islandDataToSave.SpawnPointsName.Add(obj.name);
                    islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                    BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                    islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
                }
            }
            for (int i = 0; i < proceduralGenerator.IronStones.Count; i++)
            {
                if (proceduralGenerator.IronStones[i])
                {
                    GameObject obj = proceduralGenerator.IronStones[i].gameObject;
                    islandDataToSave.SpawnPointsName.Add(obj.name);
                    islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                    BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                    islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
                }
            }
            for (int i = 0; i < proceduralGenerator.CoalStones.Count; i++)
            {
                if (proceduralGenerator.CoalStones[i])
                {
                    GameObject obj = proceduralGenerator.CoalStones[i].gameObject;
                    islandDataToSave.SpawnPointsName.Add(obj.name);
                    islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                    BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                    islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
                }
            }
            for (int i = 0; i < proceduralGenerator.FiberCrops.Count; i++)
            {
                if (proceduralGenerator.FiberCrops[i])
                {
                    islandDataToSave.SpawnPointsName.Add(proceduralGenerator.FiberCrops[i].gameObject.name);
                    islandDataToSave.SpawnPointsLocation.Add(proceduralGenerator.FiberCrops[i].transform.position);
                    BaseResourceSpawnPointManager baserspm = proceduralGenerator.FiberCrops[i].GetComponent<BaseResourceSpawnPointManager>();
                    islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
                }
            }
            for (int i = 0; i < proceduralGenerator.Bushes.Count; i++)
            {
                if (proceduralGenerator.Bushes[i])
                {
                    GameObject obj = proceduralGenerator.Bushes[i].gameObject;
                    islandDataToSave.SpawnPointsName.Add(obj.name);
                    islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                    BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                    islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
                }
            }
            for (int i = 0; i < proceduralGenerator.Animals.Count; i++)
            {
                if (proceduralGenerator.Animals[i])
                {
                    GameObject obj = proceduralGenerator.Animals[i].gameObject;
                    islandDataToSave.SpawnPointsName.Add(obj.name);
                    islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                }
            }
            // Structure pairs are copied in the generator's list order.
            for (int i = 0; i < proceduralGenerator.Structures.Count; i++)
            {
                islandDataToSave.StructuresType.Add(proceduralGenerator.Structures[i].Item1);
                islandDataToSave.StructuresBuild.Add(proceduralGenerator.Structures[i].Item2);
            }
            Save(islandDataToSave);
            Debug.Log("saved game");
        }
    }
    /// <summary>
    /// Public entry point for an immediate save, with the same content and file order as the
    /// autosave.
    /// </summary>
    public void SaveData()
    {
        islandDataToSave = new IslandData();
        playerDataToSave = new PlayerData();
        playerDataToSave.playerPosition = new Vector3(0, 0, 0);
        playerDataToSave.playerPosition = player.transform.position;
        (List<string> itemNames, List<int> itemCounts, List<int> itemDurability,List<int> itemModifier) = inventoryManager.GetItemsInInventory();
        playerDataToSave.inventoryItemNames=itemNames;
        playerDataToSave.inventoryItemCounts=itemCounts;
        playerDataToSave.inventoryItemDurability=itemDurability;
        playerDataToSave.inventoryItemModifier=itemModifier;
        playerDataToSave.gatheringSkillLevel=player.gatheringSkillLevel;
        playerDataToSave.gatheringSkillValue=player.gatheringSkillValue;
        playerDataToSave.craftingSkillLevel=player.craftingSkillLevel;
        playerDataToSave.craftingSkillValue=player.craftingSkillValue;
        playerDataToSave.moneyCount=player.money;
        playerDataToSave.playerHP=player.HP;
        playerDataToSave.weaponMelee=player.equippedMeleeWeapon;
        playerDataToSave.weaponRange=player.equippedRangedWeapon;
        playerDataToSave.shield=player.equippedShield;
        playerDataToSave.armor=player.equippedArmor;
        Save(playerDataToSave);
        for (int i = 0; i < proceduralGenerator.Trees.Count; i++)
        {
            if (proceduralGenerator.Trees[i])
            {
                GameObject obj = proceduralGenerator.Trees[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.Boulders.Count; i++)
        {
            if (proceduralGenerator.Boulders[i])
            {
                GameObject obj = proceduralGenerator.Boulders[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.IronStones.Count; i++)
        {
            if (proceduralGenerator.IronStones[i])
            {
                GameObject obj = proceduralGenerator.IronStones[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.CoalStones.Count; i++)
        {
            if (proceduralGenerator.CoalStones[i])
            {
                GameObject obj = proceduralGenerator.CoalStones[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.FiberCrops.Count; i++)
        {
            if (proceduralGenerator.FiberCrops[i])
            {
                islandDataToSave.SpawnPointsName.Add(proceduralGenerator.FiberCrops[i].gameObject.name);
                islandDataToSave.SpawnPointsLocation.Add(proceduralGenerator.FiberCrops[i].transform.position);
                BaseResourceSpawnPointManager baserspm = proceduralGenerator.FiberCrops[i].GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.Bushes.Count; i++)
        {
            if (proceduralGenerator.Bushes[i])
            {
                GameObject obj = proceduralGenerator.Bushes[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
                BaseResourceSpawnPointManager baserspm = obj.GetComponent<BaseResourceSpawnPointManager>();
                islandDataToSave.SpawnPointsTime.Add(baserspm.elapsedTime);
            }
        }
        for (int i = 0; i < proceduralGenerator.Animals.Count; i++)
        {
            if (proceduralGenerator.Animals[i])
            {
                GameObject obj = proceduralGenerator.Animals[i].gameObject;
                islandDataToSave.SpawnPointsName.Add(obj.name);
                islandDataToSave.SpawnPointsLocation.Add(obj.transform.position);
            }
        }
        for (int i = 0; i < proceduralGenerator.Structures.Count; i++)
        {
            islandDataToSave.StructuresType.Add(proceduralGenerator.Structures[i].Item1);
            islandDataToSave.StructuresBuild.Add(proceduralGenerator.Structures[i].Item2);
        }
        Save(islandDataToSave);
        Debug.Log("saved game");
    }
    /// <summary>
    /// Writes JSON from JsonUtility and replaces the whole file at Constants.path, so each save
    /// fully overwrites the previous one.
    /// </summary>
    public void Save(PlayerData data)
    {
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(Constants.path, json);
    }
    /// <summary>
    /// Same as the player overload, but targets Constants.path2.
    /// </summary>
    public void Save(IslandData data)
    {
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(Constants.path2, json);
    }
    /// <summary>
    /// Restores the player from Constants.path. Stats and money are set before equipment and
    /// inventory, because ChangeMoneyValue below reads player.money.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Constants.path))
        {
            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Constants.path));
            player.transform.position = data.playerPosition;
            player.gatheringSkillLevel=data.gatheringSkillLevel;
            player.gatheringSkillValue=data.gatheringSkillValue;
            player.craftingSkillLevel=data.craftingSkillLevel;
            player.craftingSkillValue=data.craftingSkillValue;
            player.money=data.moneyCount;
            player.HP=data.playerHP;
            // The slider shows the fraction of health lost out of 100. For example, HP 75 gives 1
            // - 0.75 = 0.25.
            player.HPslider.value=1-(player.HP/100f);
            player.HPslider.gameObject.SetActive(true);
            // Each of the four saved equipment values gets an equip slot first, then is equipped
            // on the player with a null second argument.
            inventoryManager.InstantiateEquipSlot(data.weaponMelee);
            inventoryManager.InstantiateEquipSlot(data.weaponRange);
            inventoryManager.InstantiateEquipSlot(data.shield);
            inventoryManager.InstantiateEquipSlot(data.armor);
            player.equip(data.weaponMelee,null);
            player.equip(data.weaponRange,null);
            player.equip(data.shield,null);
            player.equip(data.armor,null);
            
            
            // Pushes the restored money into the inventory's display.
            inventoryManager.ChangeMoneyValue(player.money);
            // Called with true before the saved items are re-added below.
            inventoryManager.GetItems(true);
            // Relies on the four inventory lists being index-aligned. Names missing from
            // stringToItem are logged and skipped, and the other entries take their count,
            // durability and modifier from the same index.
            for (int i = 0; i < data.inventoryItemNames.Count; i++)
            {   
                if(scriptableObjectsConstants.stringToItem.ContainsKey(data.inventoryItemNames[i]))
                {
                    Item item = scriptableObjectsConstants.stringToItem[data.inventoryItemNames[i]];
                    // The exact type comparison means only items whose runtime type is UsableItem
                    // itself get the modifier, not subclasses. The modifier is written onto the
                    // object held in stringToItem just before AddItem for that entry.
                    if(item.GetType()==typeof(UsableItem))
                    {
                        ((UsableItem)item).itemModifier=data.inventoryItemModifier[i];
                    }
                    // Adds the saved count and durability for this entry, with 0 as the third
                    // argument.
                    inventoryManager.AddItem(item,  data.inventoryItemCounts[i],0,data.inventoryItemDurability[i]);
                }
                else
                {
                    Debug.LogError("scriptable constants stringToItem error: "+data.inventoryItemNames[i]);
                }
            }
        }
        else
        {
            // With no player file, the player keeps its scene values and the inventory is left as
            // it was.
            Debug.LogError("saved data not found");
        }
    }
}
