// Stand-in for Native, the device's dialogs and app version: a dialog prints its text, and the
// version is the one the build sets.
using UnityEngine;

public static class Native
{
    public static void ShowDialog(string title, string message, GameObject receiver, string callback = null)
    {
        Engine.Print($"[dialog] {title}: {message}");
    }

    public static string GetAppVersion() => typeof(Native).Assembly.GetName().Version.ToString(3);
}
