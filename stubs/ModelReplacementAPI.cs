// Stand-in for the model replacement API plugin: it keeps what is registered, and does the game's part
// of putting a suit on a player, creating the replacement that applies and giving its model.
using BepInEx;
using BepInEx.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ModelReplacement;

[BepInPlugin("meow.ModelReplacementAPI", "ModelReplacementAPI", "1.0.0")]
public class ModelReplacementAPI : BaseUnityPlugin
{
    Type overrideType;
    Type defaultType;
    readonly Dictionary<string, Type> suitTypes = new(StringComparer.OrdinalIgnoreCase);

    public ModelReplacementAPI()
    {
        Instance = this;
    }

    public static ModelReplacementAPI Instance { get; private set; }
    public new ManualLogSource Logger => base.Logger;

    public static void RegisterModelReplacementOverride(Type type) => Instance.overrideType = type;
    public static void RegisterModelReplacementDefault(Type type) => Instance.defaultType = type;
    public static void RegisterSuitModelReplacement(string suitName, Type type) => Instance.suitTypes[suitName] = type;

    // The override wins, then the suit's own registration, then the default; null where none applies.
    public static GameObject PutOnSuit(string suitName)
    {
        Type type = Instance.overrideType ?? Instance.suitTypes.GetValueOrDefault(suitName, Instance.defaultType);
        return type == null ? null : ((BodyReplacementBase)Activator.CreateInstance(type)).LoadAssetsAndReturnModel();
    }
}

public abstract class BodyReplacementBase
{
    protected internal abstract GameObject LoadAssetsAndReturnModel();
}
