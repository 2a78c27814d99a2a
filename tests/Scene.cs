// Runs the game through the example's scene, one test at a time: the stand-in keeps static state.
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    public static StringWriter Log;

    /// <summary>The example's scene, its log captured, with the given stored values.</summary>
    public static GUIScript Build(params (string key, int value)[] prefs)
    {
        GUIScript gui = Game.Build();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        System.Console.SetOut(Log = new StringWriter());
        return gui;
    }

    /// <summary>A new scene, started, and the gaze and trigger on the menu item.</summary>
    public static GUIScript Open(string item, params (string key, int value)[] prefs)
    {
        GUIScript gui = Build(prefs);
        Game.Wait(2);
        Game.Look(item);
        Game.Trigger();
        return gui;
    }

    /// <summary>Runs frames until done, two minutes of game at most.</summary>
    public static void Until(System.Func<bool> done)
    {
        for (int i = 0; !done() && i < 7200; i++) Engine.Frame();
    }

    public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);
    public static bool Shows(string name) => Find(name) != null;
}
