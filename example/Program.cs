// The host's part: the loader starts the API, then the plugin (Unity calls its private Awake), and the
// game puts each suit named on the command line on a player.
using BoykisserModelReplacement;
using ModelReplacement;
using System;
using System.Reflection;

new ModelReplacementAPI();
typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);

foreach (string suitName in args)
{
    Console.WriteLine($"{suitName}: {ModelReplacementAPI.PutOnSuit(suitName)?.name ?? "no replacement"}");
}
