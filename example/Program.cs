// The start: plays Unity's part. It registers the scenes, loads Title, then reads a player's
// commands from standard input, one a line, and runs the frames at 60 a second of game time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const string Help = "commands: wait SECONDS, key Escape, click OBJECT, call OBJECT METHOD, load SCENE, pause, resume, show OBJECT, quit";

    static void Main()
    {
        PlayerPrefs.Open(Environment.GetEnvironmentVariable("DOMINO_PREFS") ?? "playerprefs.txt");
        Scenes.Register();
        Run("load Title");
        Console.WriteLine(Help);
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            string answer = Run(line);
            if (answer != null) { Console.WriteLine(answer); }
        }
    }

    /// <summary>
    /// Carries out one command and runs the frames it takes; gives what it answers, or null.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return null;
                case "wait":
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60f); i > 0 && !Engine.quit; i--) { Engine.Frame(1f / 60f); }
                    return null;
                case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "click": Engine.Click(Find(words[1], true)); break;
                case "call": Call(Find(words[1], true), words[2]); break;
                case "load": Application.LoadLevel(words[1]); break;
                case "pause": Engine.Pause(true); break;
                case "resume": Engine.Pause(false); break;
                case "show": return Show(Find(words[1], false));
                case "quit": Engine.quit = true; return null;
                default: return Help;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            return e.Message;
        }
        Engine.Frame(1f / 60f);
        return null;
    }

    static GameObject Find(string name, bool active)
    {
        var found = Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name + " in scene " + Application.loadedLevelName);
        if (active && !found.activeSelf) { throw new ArgumentException(name + " is not shown"); }
        return found;
    }

    // A public method with no parameters, as the inspector binds to a button.
    static void Call(GameObject target, string method)
    {
        var component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null)
            ?? throw new ArgumentException(target.name + " has no public method " + method + "()");
        try { component.GetType().GetMethod(method, Type.EmptyTypes).Invoke(component, null); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
    }

    static string Show(GameObject target)
    {
        string shown = $"{target.name}: active {target.activeSelf}, scale {target.transform.localScale}, position {target.transform.position}";
        if (target.GetComponent<Text>() is Text text) { shown += ", text \"" + text.text + "\""; }
        if (target.GetComponent<Image>() is Image image) { shown += ", image " + (image.enabled ? "shown" : "hidden"); }
        if (target.GetComponent<RawImage>() is RawImage raw) { shown += ", image " + (raw.texture == null ? "none" : raw.texture.name); }
        return shown;
    }
}
