/*
 * Builds the whole scene in code: a flat 500 by 500 terrain, named sound clips, prefab and item
 * tables, the player, the save objects, two natives, a shelter site and a tutorial-end trigger.
 * Nothing runs here. Scripts get Awake, Start and Update only once Engine.Run plays frames, so
 * every field set in the constructor is in place before any Awake reads it.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.AI.Navigation;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scene that the engine's editor would hold, built from the game's classes in an empty scene.
/// The engine loop starts it on the first frame.
/// </summary>
public class Island
{
    public Terrain terrain;
    public AudioManager audioManager;
    public ScriptableObjectsConstants constants;
    public Player player;
    public ProceduralGenerator generator;
    public InventoryManager inventoryManager;
    public SaveManager saveManager;
    public List<NativeManager> natives = new List<NativeManager>();
    public ConstructionSite site;
    public finishTutorial trigger;

    public Island()
    {
        // Drops any scene left from an earlier Island, so only these objects get frames.
        Engine.Reset();
        terrain = new GameObject("Island").AddComponent<Terrain>();
        terrain.terrainData.size = new Vector3(500, 0, 500);
        terrain.gameObject.AddComponent<NavMeshSurface>();

        audioManager = new GameObject("Audio").AddComponent<AudioManager>();
        audioManager.gameObject.AddComponent<AudioSource>();
        // 2 + 2 + 1 = 5 clips, one per sound name, for AudioManager.PlaySound to find by name.
        foreach (string sound in Constants.punchSounds.Concat(Constants.painSounds).Concat(Constants.deathSounds))
        {
            audioManager.sounds.Add(new AudioClip { name = sound });
        }

        constants = new GameObject("Constants").AddComponent<ScriptableObjectsConstants>();
        // Six prefabs, each named after its type, e.g. "Tree", which
        // ScriptableObjectsConstants.Awake keys as "Tree(Clone)"; Engine.Prefab keeps them out of
        // the scene, so they get no Update.
        foreach (Constants.SpawnPointType type in System.Enum.GetValues<Constants.SpawnPointType>())
        {
            GameObject spawnPoint = Engine.Prefab(type.ToString());
            spawnPoint.AddComponent<BaseResourceSpawnPointManager>().spawnPointType = type;
            constants.spawnPointPrefabs.Add(spawnPoint);
        }
        // With no spawn point script, the boar's copies go to Animals; seven prefabs at five each
        // give 35 copies in ProceduralGenerator.generate.
        GameObject animal = Engine.Prefab("Boar");
        animal.AddComponent<AnimalManager>();
        animal.AddComponent<NavMeshAgent>();
        constants.spawnPointPrefabs.Add(animal);
        constants.items.Add(new Item { name = "Wood" });
        constants.items.Add(new Item { name = "Stone" });
        constants.items.Add(new UsableItem { name = "Spear", usableItemType = Constants.UsableItemType.MeleeWeapon });

        player = new GameObject("Player") { tag = "Hero" }.AddComponent<Player>();
        player.gameObject.AddComponent<Collider>();
        player.HPslider = healthBar(player.gameObject);
        player.transform.position = new Vector3(250, 0, 250);

        GameObject save = new GameObject("Save");
        generator = save.AddComponent<ProceduralGenerator>();
        generator.island = terrain;
        GameObject rock = Engine.Prefab("Rock");
        rock.AddComponent<Collider>();
        generator.environmentalObjects.Add(rock);
        inventoryManager = save.AddComponent<InventoryManager>();
        saveManager = save.AddComponent<SaveManager>();
        // Fields are found by name; a misspelt one makes GetField return null and Set throw.
        Engine.Set(saveManager, "player", player);
        Engine.Set(saveManager, "proceduralGenerator", generator);

        native(100, 100);
        native(300, 100);

        // ConstructionSite.Awake, on the first frame, appends (buildingType, false) to the
        // generator's Structures, so the type must be set before any frame runs.
        site = new GameObject("Construction site").AddComponent<ConstructionSite>();
        site.buildingType = Constants.BuildingType.Shelter;
        site.builtStructure = new GameObject("Shelter");
        site.builtStructure.SetActive(false);

        // OnTriggerEnter reaches finishTutorial when another collider's position comes within 5 of
        // (400, 0, 400) on each axis; the player starts at (250, 0, 250), outside it.
        Collider tutorialEnd = new GameObject("Tutorial end").AddComponent<Collider>();
        tutorialEnd.isTrigger = true;
        tutorialEnd.size = new Vector3(10, 10, 10);
        tutorialEnd.transform.position = new Vector3(400, 0, 400);
        trigger = tutorialEnd.gameObject.AddComponent<finishTutorial>();
    }

    // A native standing in the middle of its 30 by 30 zone, whose bottom-left corner is (x, z).
    void native(float x, float z)
    {
        GameObject body = new GameObject("Native");
        body.AddComponent<NavMeshAgent>();
        healthBar(body);
        NativeManager native = body.AddComponent<NativeManager>();
        Engine.Set(native, "animator", body.AddComponent<Animator>());
        native.island = terrain;
        native.ZonebotLeft = new Vector3(x, 0, z);
        native.ZonebotRight = new Vector3(x + 30, 0, z);
        native.ZoneTopLeft = new Vector3(x, 0, z + 30);
        native.ZoneTopRight = new Vector3(x + 30, 0, z + 30);
        // native(100, 100) stands at (115, 0, 115).
        body.transform.position = new Vector3(x + 15, 0, z + 15);
        natives.Add(native);
    }

    static Slider healthBar(GameObject owner)
    {
        GameObject bar = new GameObject(owner.name + " HP");
        bar.transform.SetParent(owner.transform);
        return bar.AddComponent<Slider>();
    }
}
