using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own data folder, an empty inventory and a log to read.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Application.persistentDataPath = folder;
        Player.inventory.Clear();
        Console.SetOut(log);
    }

    public void Dispose() => Directory.Delete(folder, true);

    protected static void Write(object data, string path) => File.WriteAllText(path, JsonUtility.ToJson(data));

    protected static T Read<T>(string path) => JsonUtility.FromJson<T>(File.ReadAllText(path));
}
