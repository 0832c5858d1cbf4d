using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game as the start does, with the start's scenes, and plays it by the start's commands.
/// </summary>
static class Game
{
    // A new launch; save data from the file given, or none.
    public static void Launch(string prefsFile = null)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        typeof(dominoServerManager).GetField("hasChecked", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        dominoServerManager.isInSignUp = false;
        Scenes.Register();
        Play("load Title", "wait 0.1");
    }

    public static void Play(params string[] commands)
    {
        foreach (var command in commands) { Assert.Null(Program.Run(command)); }
    }

    public static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);
    public static T Get<T>(string name) => Object(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public static bool Shown(string name) => Object(name).activeSelf;
    public static bool Printed(string line) => Engine.printed.Contains(line);
}
