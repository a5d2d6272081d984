// Stand-in for the Unity engine, which is not rebuilt: a bundle is read as the prefab names it holds,
// one a line, a prefab is a named GameObject, and Debug writes to the console.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class GameObject
{
    public string name { get; set; }
}

public class AssetBundle
{
    string[] prefabNames;

    public static AssetBundle LoadFromStream(Stream stream)
    {
        string[] prefabNames = new StreamReader(stream).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return prefabNames.Length == 0 ? null : new AssetBundle { prefabNames = prefabNames };
    }

    public T LoadAsset<T>(string name) where T : GameObject, new() => prefabNames.Contains(name) ? new T { name = name } : null;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine($"Warning: {message}");
    public static void LogError(object message) => Console.WriteLine($"Error: {message}");
}
