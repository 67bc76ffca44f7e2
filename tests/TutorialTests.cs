/*
 * Checks that only the player, and not any other collider, sets off the tutorial trigger, which
 * then switches to the "timeline" scene, empties the inventory loaded from the save file and
 * removes both the trigger and the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void Only_the_hero_ends_the_tutorial_and_empties_the_loaded_inventory()
    {
        Island island = new Island();
        Write(new PlayerData
        {
            inventoryItemNames = new List<string> { "Wood" },
            inventoryItemCounts = new List<int> { 4 },
            inventoryItemDurability = new List<int> { 100 },
            inventoryItemModifier = new List<int> { 0 },
        }, Constants.path);
        Engine.Run(0.01f);
        Assert.Single(Player.inventory);

        // A bird with a collider on the trigger must not set it off; the trigger stays and the
        // inventory is kept.
        GameObject bird = new GameObject("Bird");
        bird.AddComponent<Collider>();
        bird.transform.position = island.trigger.transform.position;
        Engine.Run(0.05f);
        Assert.True(island.trigger);
        Assert.Single(Player.inventory);

        // The player on the trigger ends the tutorial within one short frame.
        island.player.transform.position = island.trigger.transform.position;
        Engine.Run(0.05f);
        Assert.Equal("timeline", SceneManager.GetActiveScene().name);
        Assert.Empty(Player.inventory);
        Assert.False(island.trigger);
        Assert.False(island.player);
    }
}
