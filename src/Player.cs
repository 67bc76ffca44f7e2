using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour, IEntity
{
    /// <summary>
    /// The stacks the player carries; it outlives the scene.
    /// </summary>
    public static List<(Item item, int count, int durability)> inventory = new List<(Item item, int count, int durability)>();

    public int gatheringSkillLevel;
    public float gatheringSkillValue;
    public int craftingSkillLevel;
    public float craftingSkillValue;
    public int money;
    public float HP = 100;
    public Slider HPslider;
    public UsableItem equippedMeleeWeapon;
    public UsableItem equippedRangedWeapon;
    public UsableItem equippedShield;
    public UsableItem equippedArmor;

    /// <summary>
    /// Puts the item in the equipment field that its type names; nothing happens for no item.
    /// </summary>
    public void equip(UsableItem item, GameObject equipSlot)
    {
        if (!item)
        {
            return;
        }
        switch (item.usableItemType)
        {
            case Constants.UsableItemType.MeleeWeapon:
                equippedMeleeWeapon = item;
                break;
            case Constants.UsableItemType.RangedWeapon:
                equippedRangedWeapon = item;
                break;
            case Constants.UsableItemType.Shield:
                equippedShield = item;
                break;
            case Constants.UsableItemType.Armor:
                equippedArmor = item;
                break;
        }
    }

    public void takeDamage(int damage, GameObject attacker)
    {
        HP -= damage;
        // The slider shows missing health out of 100, as SaveManager.Load sets it.
        HPslider.value = 1 - (HP / 100f);
    }
}
