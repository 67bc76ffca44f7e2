// The start: does the engine's part. Builds the island scene, runs it for the game seconds given,
// then quits the application, so the quit save is written to the data folder given.
// Usage: dotnet run --project example -- <seconds> <data folder>
using System.Globalization;
using System.IO;
using UnityEngine;

Application.persistentDataPath = Directory.CreateDirectory(args[1]).FullName;
new Island();
Engine.Run(float.Parse(args[0], CultureInfo.InvariantCulture));
Application.Quit();
