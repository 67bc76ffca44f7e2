/*
 * Serializable record of the player's state: position, the inventory as four lists of names,
 * counts, durability and modifiers, both skills, money, HP and the four equipped items.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public Vector3 playerPosition;
    public List<string> inventoryItemNames;
    public List<int> inventoryItemCounts;
    public List<int> inventoryItemDurability;
    public List<int> inventoryItemModifier;
    public int gatheringSkillLevel;
    public float gatheringSkillValue;
    public int craftingSkillLevel;
    public float craftingSkillValue;
    public int moneyCount;
    public float playerHP;
    public UsableItem weaponMelee;
    public UsableItem weaponRange;
    public UsableItem shield;
    public UsableItem armor;
}
