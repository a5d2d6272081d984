/*
 * Loads the plugin's settings, loads the embedded asset bundle, registers BodyReplacementBoykisser
 * with ModelReplacementAPI according to those settings, then applies Harmony patches.
 * Assets.MainAssetBundle is static state shared with BodyReplacementBoykisser, which loads its
 * model from it, so PopulateAssets runs before any registration. The three registration kinds are
 * independent, and every enabled one is applied.
 */
using BepInEx.Configuration;
using HarmonyLib;
using ModelReplacement;
using System.Reflection;
using UnityEngine;

namespace BoykisserModelReplacement;

[BepInEx.BepInPlugin("boykisser.modelreplacement", "Boykisser Model", "1.0.1")]
[BepInEx.BepInDependency("meow.ModelReplacementAPI", BepInEx.BepInDependency.DependencyFlags.HardDependency)]
public class Plugin : BepInEx.BaseUnityPlugin
{
    /// <summary>
    /// Set in Awake before InitConfig runs; InitConfig binds through this field and would fail if
    /// it were still null.
    /// </summary>
    public static ConfigFile config;
    public static ConfigEntry<bool> enableModelForAllSuits { get; private set; }
    public static ConfigEntry<bool> enableModelAsDefault { get; private set; }
    public static ConfigEntry<string> suitNamesToEnableModel { get; private set; }

    /// <summary>
    /// Each Bind returns the value stored in the config file, or the given default when the entry
    /// is absent.
    /// </summary>
    static void InitConfig()
    {
        enableModelForAllSuits = config.Bind("Suits to Replace Settings", "Enable Model for all Suits", false, "Enable to replace every suit with the Boykisser model.");
        enableModelAsDefault = config.Bind("Suits to Replace Settings", "Enable Model as default", true, "Enable to replace every suit that hasn't been otherwise registered.");
        suitNamesToEnableModel = config.Bind("Suits to Replace Settings", "Suits to enable Model for", "Boykisser", "Enter a comma separated list of suit names. (e.g. Boykisser, Default)");
    }

    void Awake()
    {
        config = this.Config;
        InitConfig();
        
        Assets.PopulateAssets();

        if (enableModelForAllSuits.Value)
        {
            ModelReplacementAPI.RegisterModelReplacementOverride(typeof(BodyReplacementBoykisser));
        }

        if (enableModelAsDefault.Value)
        {
            ModelReplacementAPI.RegisterModelReplacementDefault(typeof(BodyReplacementBoykisser));
        }

        // For "Boykisser, Default" the split gives "Boykisser" and " Default", and the trim turns
        // the second into "Default"; empty or blank pieces, such as after a trailing comma, are
        // skipped.
        foreach (string suitName in suitNamesToEnableModel.Value.Split(','))
        {
            if (!string.IsNullOrWhiteSpace(suitName))
            {
                ModelReplacementAPI.RegisterSuitModelReplacement(suitName.Trim(), typeof(BodyReplacementBoykisser));
            }
        }

        // Uses the same ID as the plugin GUID; PatchAll scans this assembly for Harmony patch
        // classes.
        var harmony = new Harmony("boykisser.modelreplacement");
        harmony.PatchAll();

        Logger.LogInfo("Boykisser Model plugin v1.0.1 is loaded!");
    }
}

public static class Assets
{
    /// <summary>
    /// Null until PopulateAssets succeeds, and stays null if no resource name yields a bundle.
    /// </summary>
    public static AssetBundle MainAssetBundle;

    public static void PopulateAssets()
    {
        // Once a bundle is loaded, repeat calls do nothing.
        if (MainAssetBundle == null)
        {
            // Try multiple possible resource names
            string[] possibleNames = new string[] {
                "boykisserbundle",
                "LC_BoykisserModelReplacement.boykisserbundle",
                "BoykisserModelReplacement.boykisserbundle"
            };

            // Log all available resources for debugging
            Assembly assembly = Assembly.GetExecutingAssembly();
            // These names are only logged, so the real name is visible when every candidate fails.
            string[] allResources = assembly.GetManifestResourceNames();

            Debug.Log("Available resources:");
            foreach (string resourceName in allResources)
            {
                Debug.Log($"  - {resourceName}");
            }

            // Try each possible name until one works
            foreach (string resourceName in possibleNames)
            {
                try
                {
                    // Returns null when no resource has this name, which the check below handles.
                    using (var assetStream = assembly.GetManifestResourceStream(resourceName))
                    {
                        if (assetStream != null)
                        {
                            MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                            // A null bundle falls through so the next name is tried.
                            if (MainAssetBundle != null)
                            {
                                Debug.Log($"AssetBundle loaded successfully from: {resourceName}");
                                return;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A failure on one name is logged and the loop moves on.
                    Debug.LogWarning($"Failed to load from {resourceName}: {ex.Message}");
                }
            }

            // Reached only when no candidate name produced a bundle.
            Debug.LogError("Failed to load AssetBundle from any known resource name!");
        }
    }
}
