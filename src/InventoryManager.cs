using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps Player.inventory, the equip slots and the money display.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    public List<GameObject> equipSlots = new List<GameObject>();
    public string moneyText;

    /// <summary>
    /// Each stack's name, count and durability, and a UsableItem's modifier (0 for other items).
    /// </summary>
    public (List<string>, List<int>, List<int>, List<int>) GetItemsInInventory()
    {
        List<string> names = new List<string>();
        List<int> counts = new List<int>();
        List<int> durability = new List<int>();
        List<int> modifiers = new List<int>();
        foreach ((Item item, int count, int itemDurability) in Player.inventory)
        {
            names.Add(item.name);
            counts.Add(count);
            durability.Add(itemDurability);
            modifiers.Add(item is UsableItem usableItem ? usableItem.itemModifier : 0);
        }
        return (names, counts, durability, modifiers);
    }

    public void InstantiateEquipSlot(UsableItem item)
    {
        if (item)
        {
            equipSlots.Add(new GameObject(item.name));
        }
    }

    public void ChangeMoneyValue(int money)
    {
        moneyText = money.ToString();
    }

    /// <summary>
    /// The stacks, emptied first when clear is set, as a load does before it adds the saved ones.
    /// </summary>
    public List<(Item item, int count, int durability)> GetItems(bool clear)
    {
        if (clear)
        {
            Player.inventory.Clear();
        }
        return Player.inventory;
    }

    /// <summary>
    /// Adds a stack after the others.
    /// </summary>
    public void AddItem(Item item, int count, int slot, int durability)
    {
        Player.inventory.Add((item, count, durability));
    }
}
