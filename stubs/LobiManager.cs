// Stand-in for LobiManager, a video recording service: recording and its view print a line.
using UnityEngine;

public static class LobiManager
{
    public static void Rec() => Engine.Print("[recording] started");
    public static void Stop() => Engine.Print("[recording] stopped");
    public static void ShowView(string title, string text) => Engine.Print($"[recording] view shown: {title} {text}");
}
