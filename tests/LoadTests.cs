/*
 * Checks how the saved player file and island file are restored into a freshly built island scene.
 * Each test writes one or both JSON files with the base class's Write, runs the engine for a
 * single short frame so that loading happens, and then inspects the player, the inventory, the
 * generator's lists and the console log. Two tests also call SaveData right after the load to
 * check that what was restored is written back out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadTests : GameTest
{
    /// <summary>
    /// Field initializers run before the GameTest constructor, so this island exists before the
    /// data folder is set; the tests write their files only afterwards and rely on the first
    /// Engine.Run to read them.
    /// </summary>
    readonly Island island = new Island();

    /// <summary>
    /// Counts live colliders on objects named "Rock(Clone)"; every test here expects exactly one,
    /// whether the island was loaded, partly damaged or newly generated.
    /// </summary>
    int rocks => Object.FindObjectsOfType<Collider>().Count(collider => collider.gameObject.name == "Rock(Clone)");

    [Fact]
    public void Restores_the_player_and_skips_an_unknown_item()
    {
        // A stack left over from before the load; the expected inventory below lacks it, so
        // loading replaces the inventory instead of adding to it.
        Player.inventory.Add((new Item { name = "Left over" }, 1, 1));
        // The four inventory lists are parallel by index: Wood gets 10 at durability 100, Gold 1,
        // and Spear 1 at durability 60 with modifier 3.
        Write(new PlayerData
        {
            playerPosition = new Vector3(5, 0, 7),
            inventoryItemNames = new List<string> { "Wood", "Gold", "Spear" },
            inventoryItemCounts = new List<int> { 10, 1, 1 },
            inventoryItemDurability = new List<int> { 100, 100, 60 },
            inventoryItemModifier = new List<int> { 0, 0, 3 },
            gatheringSkillLevel = 3,
            gatheringSkillValue = 0.5f,
            craftingSkillLevel = 2,
            craftingSkillValue = 0.25f,
            moneyCount = 42,
            playerHP = 75,
            weaponMelee = new UsableItem { name = "Spear", usableItemType = Constants.UsableItemType.MeleeWeapon },
            armor = new UsableItem { name = "Vest", usableItemType = Constants.UsableItemType.Armor },
        }, Constants.path);
        // A single frame of 0.01 seconds is enough for the load to finish.
        Engine.Run(0.01f);

        Player player = island.player;
        Assert.Equal(new Vector3(5, 0, 7), player.transform.position);
        Assert.Equal((3, 0.5f, 2, 0.25f, 42, 75f), (player.gatheringSkillLevel, player.gatheringSkillValue, player.craftingSkillLevel, player.craftingSkillValue, player.money, player.HP));
        // 75 HP shows as 0.25 on the slider, which matches (100 − 75) / 100, the share of HP lost.
        Assert.Equal(0.25f, player.HPslider.value, 3);
        Assert.Equal(("Spear", "Vest"), (player.equippedMeleeWeapon.name, player.equippedArmor.name));
        Assert.Null(player.equippedRangedWeapon);
        Assert.Null(player.equippedShield);
        // Only the two equipped items appear in the equip slots, melee weapon before armor.
        Assert.Equal(new[] { "Spear", "Vest" }, island.inventoryManager.equipSlots.Select(slot => slot.name));
        Assert.Equal("42", island.inventoryManager.moneyText);
        // Gold is missing because stringToItem does not know it, and the load goes on with the
        // next entry instead of stopping.
        Assert.Equal(new[] { ("Wood", 10, 100), ("Spear", 1, 60) }, Player.inventory.Select(stack => (stack.item.name, stack.count, stack.durability)));
        // The saved modifier ends up on the Spear entry that stringToItem hands out.
        Assert.Equal(3, ((UsableItem)island.constants.stringToItem["Spear"]).itemModifier);
        Assert.Contains("stringToItem error: Gold", log.ToString());
    }

    [Fact]
    public void Restores_the_island_so_that_the_next_save_matches()
    {
        // The three points have only two timers, so the boar gets none; both structures are marked
        // as built.
        Write(new IslandData
        {
            SpawnPointsName = { "Tree(Clone)", "Bush(Clone)", "Boar(Clone)" },
            SpawnPointsLocation = { new Vector3(10, 0, 10), new Vector3(20, 0, 20), new Vector3(30, 9, 30) },
            SpawnPointsTime = { 12.5f, 3 },
            StructuresType = { Constants.BuildingType.Workbench, Constants.BuildingType.Shelter },
            StructuresBuild = { true, true },
        }, Constants.path2);
        Engine.Run(0.01f);

        ProceduralGenerator generator = island.generator;
        Assert.Equal(new Vector3(10, 0, 10), generator.Trees.Single().transform.position);
        Assert.Equal(12.5f, generator.Trees[0].GetComponent<BaseResourceSpawnPointManager>().elapsedTime);
        Assert.Equal(3f, generator.Bushes.Single().GetComponent<BaseResourceSpawnPointManager>().elapsedTime);
        // The boar saved at height 9 comes back at height 0.
        Assert.Equal(new Vector3(30, 0, 30), generator.Animals.Single().transform.position);
        Assert.Empty(generator.Boulders);
        // The file lists no boulders, yet one rock still appears, so the rock does not come from
        // the spawn point lists.
        Assert.Equal(1, rocks);
        Assert.True(island.site.builtStructure.activeSelf);

        // Saving straight after the load must write back the same names and the same two timers,
        // although only one structure is written.
        island.saveManager.SaveData();
        IslandData saved = Read<IslandData>(Constants.path2);
        Assert.Equal(new[] { "Tree(Clone)", "Bush(Clone)", "Boar(Clone)" }, saved.SpawnPointsName);
        Assert.Equal(new[] { 12.5f, 3 }, saved.SpawnPointsTime);
        Assert.Equal(new[] { true }, saved.StructuresBuild);
    }

    [Fact]
    public void A_damaged_island_file_still_gets_its_environment_and_structures()
    {
        // Two names but only one location: no tree is restored from the mismatched lists, yet the
        // rock and the structure still appear.
        Write(new IslandData
        {
            SpawnPointsName = { "Tree(Clone)", "Bush(Clone)" },
            SpawnPointsLocation = { new Vector3(10, 0, 10) },
            SpawnPointsTime = { 1, 2 },
            StructuresType = { Constants.BuildingType.Shelter },
            StructuresBuild = { true },
        }, Constants.path2);
        Engine.Run(0.01f);
        Assert.Empty(island.generator.Trees);
        Assert.Equal(1, rocks);
        Assert.True(island.site.builtStructure.activeSelf);
    }

    [Fact]
    public void Without_save_files_the_player_stays_and_a_new_island_is_generated()
    {
        // The terrain is raised to height 5 and every generated object is expected at that height.
        island.terrain.transform.position = new Vector3(0, 5, 0);
        Engine.Run(0.01f);
        Assert.Contains("saved data not found", log.ToString());
        Assert.Equal(new Vector3(250, 0, 250), island.player.transform.position);

        ProceduralGenerator generator = island.generator;
        (List<GameObject> list, string prefab)[] lists =
        {
            (generator.Trees, "Tree"), (generator.Boulders, "Boulder"), (generator.IronStones, "IronStone"), (generator.CoalStones, "CoalStone"),
            (generator.FiberCrops, "FiberCrop"), (generator.Bushes, "Bush"), (generator.Animals, "Boar"),
        };
        foreach ((List<GameObject> list, string prefab) in lists)
        {
            // Five objects for each of the seven prefabs, all with x between 0 and 500.
            Assert.Equal(5, list.Count);
            Assert.All(list, obj => Assert.Equal(prefab + "(Clone)", obj.name));
            Assert.All(list, obj => Assert.Equal(5, obj.transform.position.y));
            Assert.All(list, obj => Assert.InRange(obj.transform.position.x, 0, 500));
        }
        Assert.Equal(1, rocks);
        island.saveManager.SaveData();
        // 7 prefabs × 5 objects gives the 35 saved spawn points; the rock is not among them.
        Assert.Equal(35, Read<IslandData>(Constants.path2).SpawnPointsName.Count);
    }
}
