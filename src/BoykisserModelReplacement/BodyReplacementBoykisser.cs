using BepInEx;
using BepInEx.Configuration;
using ModelReplacement;
using UnityEngine;

namespace BoykisserModelReplacement;

public class BodyReplacementBoykisser : BodyReplacementBase
{
    // We must override the function that returns the path to our gameobject prefab.
    protected override GameObject LoadAssetsAndReturnModel()
    {
        string asset = "Boykisser";

        // We can't have these as part of the base class since the reference to our asset bundle would be different per mod.
        // Needs a prefab named exactly "Boykisser" in the bundle.
        GameObject model = Assets.MainAssetBundle.LoadAsset<GameObject>(asset);

        if (model == null)
        {
            ModelReplacementAPI.Instance.Logger.LogError("Boykisser model not found in asset bundle!");
            // Null is returned after logging when the prefab is absent.
            return null;
        }

        return model;
    }
}
