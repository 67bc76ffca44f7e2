/*
 * Unity asset type, created from the Create menu, holding an item's modifiers, type and
 * durability.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable object/UsableItem")]
public class UsableItem : Item
{
    public int itemModifier;
    public int itemBaseModifier;
    public int decayModifier;
    public Constants.UsableItemType usableItemType;
    /// <summary>
    /// New assets start at 100 until changed.
    /// </summary>
    public int durability = 100;
}
