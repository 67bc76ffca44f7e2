using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Constants
{
    public enum NativeState { Roaming, Attacking, Returning }
    public enum EnemyType { Cannibal }
    public enum SpawnPointType { Tree, Boulder, IronStone, FiberCrop, CoalStone, Bush }
    public enum UsableItemType { MeleeWeapon, RangedWeapon, Shield, Armor }
    public enum BuildingType { Shelter, Workbench }

    // Names of the sounds that AudioManager plays.
    public static List<string> punchSounds = new List<string> { "punch1", "punch2" };
    public static List<string> painSounds = new List<string> { "pain1", "pain2" };
    public static List<string> deathSounds = new List<string> { "death" };

    // The player file and the island file, in the game's data folder.
    public static string path => Path.Combine(Application.persistentDataPath, "playerData.json");
    public static string path2 => Path.Combine(Application.persistentDataPath, "islandData.json");
}
