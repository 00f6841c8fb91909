using System;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// Each test is a fresh launch: the world, prefs and the game's statics as a new app has them, then
/// the menu opened through the start's commands. A test fails if a script threw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        foreach (FieldInfo f in typeof(GameConstant).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (f.FieldType != typeof(string)) f.SetValue(null, Activator.CreateInstance(f.FieldType));
        GSSInAppPurchases.paidForTests = false;
        CrossPlatformInputManager.registeredAxes.UnionWith(new[] { "Vertical", "Horizontal", "Mouse Y", "Mouse X" });
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Opens the menu on the prefs set so far, as a launch does.</summary>
    protected void Launch() { Commands.Open(); }

    protected static void Do(params string[] lines) { foreach (string line in lines) Commands.Run(line); }

    /// <summary>Plays the commands and returns what they printed.</summary>
    protected static string Printed(params string[] lines)
    {
        var output = new System.IO.StringWriter();
        System.IO.TextWriter standard = Console.Out;
        Console.SetOut(output);
        try { Do(lines); }
        finally { Console.SetOut(standard); }
        return output.ToString();
    }

    protected static GameObject Find(string path) { return Commands.Find(path); }

    protected static bool Active(string path) { return Find(path).activeInHierarchy; }

    protected static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>()[0]; }

    /// <summary>Opens the menu and starts a career level from level selection; its loading screen is on.</summary>
    protected void PlayCareer(int level)
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, Math.Max(level, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1)));
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel " + level);
    }

    public void Dispose() { Assert.Empty(Engine.errors); }
}
