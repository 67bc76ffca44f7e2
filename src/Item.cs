/*
 * A bare item type; the game looks items up by name.
 */
using UnityEngine;

public class Item : ScriptableObject
{
}
