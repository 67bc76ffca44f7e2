/*
 * Checks what SaveData writes to the player file and the island file, that saving also happens
 * every 10 seconds, and that quitting saves. The island is prepared through live play: objects are
 * generated and destroyed, a structure is built and items are added and equipped before the files
 * are read back with the base class's Read.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    readonly Island island = new Island();

    [Fact]
    public void SaveData_writes_the_player_and_the_live_island()
    {
        ProceduralGenerator generator = island.generator;
        // One object per prefab keeps the saved lists short and in a known order.
        generator.countPerPrefab = 1;
        Engine.Run(0.05f);
        // The destroyed boulder is missing from the saved names, while the other six spawn points
        // stay in list order.
        Object.Destroy(generator.Boulders[0]);
        island.site.buildStructure();
        Engine.Run(0.05f);
        UsableItem spear = (UsableItem)island.constants.stringToItem["Spear"];
        spear.itemModifier = 4;
        // Seven Wood at durability 100, then the Spear at 55; its modifier of 4 is set on the item
        // itself before it is added.
        island.inventoryManager.AddItem(island.constants.stringToItem["Wood"], 7, 0, 100);
        island.inventoryManager.AddItem(spear, 1, 0, 55);
        Player player = island.player;
        (player.gatheringSkillLevel, player.gatheringSkillValue, player.craftingSkillLevel, player.craftingSkillValue) = (1, 0.5f, 2, 0.25f);
        (player.money, player.HP) = (12, 70);
        player.equip(spear, null);

        island.saveManager.SaveData();

        PlayerData saved = Read<PlayerData>(Constants.path);
        Assert.Equal(player.transform.position, saved.playerPosition);
        Assert.Equal(new[] { "Wood", "Spear" }, saved.inventoryItemNames);
        Assert.Equal(new[] { 7, 1 }, saved.inventoryItemCounts);
        Assert.Equal(new[] { 100, 55 }, saved.inventoryItemDurability);
        Assert.Equal(new[] { 0, 4 }, saved.inventoryItemModifier);
        Assert.Equal((1, 0.5f, 2, 0.25f, 12, 70f), (saved.gatheringSkillLevel, saved.gatheringSkillValue, saved.craftingSkillLevel, saved.craftingSkillValue, saved.moneyCount, saved.playerHP));
        Assert.Equal("Spear", saved.weaponMelee.name);
        Assert.Null(saved.shield);

        IslandData savedIsland = Read<IslandData>(Constants.path2);
        GameObject[] live = { generator.Trees[0], generator.IronStones[0], generator.CoalStones[0], generator.FiberCrops[0], generator.Bushes[0], generator.Animals[0] };
        Assert.Equal(new[] { "Tree(Clone)", "IronStone(Clone)", "CoalStone(Clone)", "FiberCrop(Clone)", "Bush(Clone)", "Boar(Clone)" }, savedIsland.SpawnPointsName);
        Assert.Equal(live.Select(obj => obj.transform.position), savedIsland.SpawnPointsLocation);
        // Six spawn points but five timers, as the boar has none.
        Assert.Equal(5, savedIsland.SpawnPointsTime.Count);
        Assert.Equal(new[] { Constants.BuildingType.Shelter }, savedIsland.StructuresType);
        Assert.Equal(new[] { true }, savedIsland.StructuresBuild);
    }

    [Fact]
    public void Saves_every_10_seconds_with_the_spots_timers()
    {
        island.generator.countPerPrefab = 1;
        Engine.Run(9.9f);
        Assert.False(File.Exists(Constants.path));
        // No file exists after 9.9 seconds; one does by 10.1 seconds.
        Engine.Run(0.2f);
        Assert.True(File.Exists(Constants.path));
        Engine.Run(20f);
        // After 30.1 seconds every saved timer is about 30, so the timers count from the start of
        // play.
        Assert.All(Read<IslandData>(Constants.path2).SpawnPointsTime, time => Assert.InRange(time, 29.9f, 30.1f));
    }

    [Fact]
    public void Quitting_saves()
    {
        Engine.Run(1f);
        island.player.money = 31;
        // Quit saves at once: both files can be read on the next line, with the default 35 spawn
        // points.
        Application.Quit();
        Assert.Equal(31, Read<PlayerData>(Constants.path).moneyCount);
        Assert.Equal(35, Read<IslandData>(Constants.path2).SpawnPointsName.Count);
    }
}
