/*
 * Tests of the plugin's startup, run against the stubs. Each test writes or removes the settings
 * file and sets the static bundle. It then starts the API and the plugin's private Awake in the
 * same order as the example host, and checks which model PutOnSuit gives for a suit name.
 */
using ModelReplacement;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

namespace BoykisserModelReplacement.Tests;

// One class: the API instance, the bundle and the plugin's settings are static.
public class PluginTests
{
    /// <summary>
    /// The BaseUnityPlugin stub builds the settings path as BepInEx/config/&lt;GUID&gt;.cfg, so
    /// this file name must be the plugin's GUID for the plugin to read it.
    /// </summary>
    const string ConfigPath = "BepInEx/config/boykisser.modelreplacement.cfg";

    // Writes the settings file (none for null), then starts the API and the plugin as the example does.
    static void Start(string settings, AssetBundle bundle = null)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
        // Removes any file an earlier test wrote, so its saved values cannot leak into this one.
        File.Delete(ConfigPath);
        if (settings != null)
        {
            // Every key written after this header is read under that section.
            File.WriteAllText(ConfigPath, "[Suits to Replace Settings]\n" + settings);
        }
        // The bundle is set on every start because it is static and would otherwise carry over
        // from the previous test.
        Assets.MainAssetBundle = bundle;
        // The constructor replaces the static Instance, which drops registrations from earlier
        // tests.
        new ModelReplacementAPI();
        typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
    }

    [Fact]
    public void NoSettingsFile_WritesTheDefaultsAndAnyUnregisteredSuitGetsTheBundledModel()
    {
        Start(null);

        string written = File.ReadAllText(ConfigPath);
        Assert.Contains("Enable Model for all Suits = False", written);
        Assert.Contains("Enable Model as default = True", written);
        Assert.Contains("Suits to enable Model for = Boykisser", written);
        Assert.Equal("Boykisser", ModelReplacementAPI.PutOnSuit("Pajama").name);
    }

    [Fact]
    public void SavedSuitList_WithDefaultOff_SkipsBlanksAndTrimsNames()
    {
        // The saved list should register only "Boykisser" and "Default" after trimming and
        // dropping blank entries. With the default off, "Pajama" gets null.
        Start("Enable Model as default = false\nSuits to enable Model for =  Boykisser, ,Default,\n");

        Assert.Equal("Boykisser", ModelReplacementAPI.PutOnSuit("Boykisser").name);
        Assert.Equal("Boykisser", ModelReplacementAPI.PutOnSuit("Default").name);
        Assert.Null(ModelReplacementAPI.PutOnSuit("Pajama"));
    }

    [Fact]
    public void SavedAllSuits_GivesEverySuitTheModel()
    {
        Start("Enable Model for all Suits = true\nEnable Model as default = false\nSuits to enable Model for = \n");

        Assert.Equal("Boykisser", ModelReplacementAPI.PutOnSuit("Pajama").name);
    }

    [Fact]
    public void BundleAlreadyLoadedWithoutThePrefab_IsKeptAndGivesNoModel()
    {
        // This bundle holds only a prefab named "Other", so LoadAsset gives null for any other
        // name.
        Start(null, AssetBundle.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes("Other\n"))));

        Assert.Null(ModelReplacementAPI.PutOnSuit("Pajama"));
    }
}
