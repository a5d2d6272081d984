// Stand-in for the BepInEx loader: the plugin attributes, the plugin base class as the loader sets it
// up, and a settings file kept as plain text.
using BepInEx.Configuration;
using BepInEx.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// The version is ignored in this stub; BepInEx parses it and exposes it as Version.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
        }

        public string GUID { get; }
        public string Name { get; }
    }

    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency = 1 }

        /// <summary>
        /// The arguments are ignored here; BepInEx stores the dependency GUID and flags.
        /// </summary>
        public BepInDependency(string DependencyGUID, DependencyFlags Flags)
        {
        }
    }

    public abstract class BaseUnityPlugin
    {
        // As the loader does: settings at BepInEx/config/<GUID>.cfg, a log named after the plugin.
        protected BaseUnityPlugin()
        {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
            Logger = new ManualLogSource(info.Name);
        }

        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        readonly string sourceName;

        public ManualLogSource(string sourceName)
        {
            this.sourceName = sourceName;
        }

        public void LogInfo(object data) => Console.WriteLine($"[Info: {sourceName}] {data}");
        public void LogError(object data) => Console.WriteLine($"[Error: {sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; internal set; }
    }

    // "[Section]" headers, "## description" comments and "Key = Value" lines; saved values are read
    // when the file is opened, and every bind writes it again with all bound entries.
    public class ConfigFile
    {
        readonly string path;
        readonly Dictionary<(string, string), string> saved = new();
        readonly List<(string Section, string Key, string Description, string Value)> bound = new();

        public ConfigFile(string path)
        {
            this.path = path;
            string section = "";
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : [])
            {
                string text = line.Trim();
                int equals = text.IndexOf('=');
                if (text.StartsWith('[') && text.EndsWith(']'))
                {
                    section = text[1..^1];
                }
                else if (equals > 0 && !text.StartsWith('#'))
                {
                    saved[(section, text[..equals].Trim())] = text[(equals + 1)..].Trim();
                }
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string value = saved.TryGetValue((section, key), out string savedValue) ? savedValue : Convert.ToString(defaultValue);
            // A key bound twice is listed twice here, while BepInEx gives back the existing entry.
            bound.Add((section, key, description, value));
            Save();
            // Values are parsed with Convert.ChangeType here, not with the type converters BepInEx
            // uses.
            return new ConfigEntry<T> { Value = (T)Convert.ChangeType(value, typeof(T)) };
        }

        void Save()
        {
            var lines = new List<string>();
            string section = null;
            foreach (var entry in bound)
            {
                if (entry.Section != section)
                {
                    lines.Add($"[{section = entry.Section}]");
                }
                lines.AddRange(["", $"## {entry.Description}", $"{entry.Key} = {entry.Value}"]);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }
    }
}
