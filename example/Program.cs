// The host's part that Unity's scene files and editor play: builds the scenes "Game" and "Shop",
// fills the scripts' fields, turns typed lines into button presses and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The handlers that sit behind a button, with that button's field.</summary>
    static readonly Dictionary<string, string> Gates = new Dictionary<string, string>
    {
        ["Click"] = "btn",
        ["Buy"] = "buybtn",
        ["Equip"] = "equipbtn",
    };

    public static void Main()
    {
        Setup();
        Console.WriteLine(Screen());
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Play(line));
    }

    /// <summary>Registers both scenes and loads "Game", as a new start of the game does.</summary>
    public static void Setup()
    {
        SceneManager.scenes["Game"] = () =>
        {
            Fill(new MainScript()).EndMusic.clip = new AudioClip { name = "EndMusic" };
            Fill(new SceneScript()).txt.text = "Loading...";
        };
        SceneManager.scenes["Shop"] = () =>
        {
            Fill(new Shop());
            new SceneScript();
        };
        Application.quit = false;
        SceneManager.LoadScene("Game");
        Engine.Frame(null);
    }

    /// <summary>Gives each public field of a Unity object type a new object named after it.</summary>
    static T Fill<T>(T script)
    {
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (!typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) continue;
            var obj = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
            obj.name = field.Name;
            field.SetValue(script, obj);
        }
        return script;
    }

    /// <summary>Plays one line, "wait SECONDS" or a press, and returns the screen after it.</summary>
    public static string Play(string line)
    {
        string[] words = line.Trim().Split(' ');
        if (words[0] == "wait" && words.Length == 2
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
            return Screen();
        }
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        var (script, handler) = (from s in Engine.objects.OfType<MonoBehaviour>()
                                 let m = s.GetType().GetMethod(words[0], flags)
                                 where m != null && m.GetParameters().Length == words.Length - 1
                                 select (s, m)).FirstOrDefault();
        if (handler == null) return "unknown: " + line;
        Engine.Frame(() => Press(script, handler, words.Skip(1).ToArray()));
        return Screen();
    }

    /// <summary>A press on a button that is not interactable does nothing, as in Unity.</summary>
    static void Press(MonoBehaviour script, MethodInfo handler, string[] args)
    {
        if (Gates.TryGetValue(handler.Name, out string gate)
            && script.GetType().GetField(gate).GetValue(script) is Button button && !button.interactable) return;
        try
        {
            handler.Invoke(script, handler.GetParameters()
                .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>The scene, its enabled texts and images, buttons, sprites in front and tracks that play.</summary>
    public static string Screen()
    {
        var objects = Engine.objects;
        return string.Join("\n",
            "scene " + SceneManager.scene,
            "texts " + string.Join(" ", objects.OfType<Text>().Where(t => t.enabled).Select(t => t.name + "=" + t.text)),
            "images " + string.Join(" ", objects.OfType<Image>().Where(i => i.enabled).Select(i => i.name)),
            "buttons " + string.Join(" ", objects.OfType<Button>().Select(b => b.name + (b.interactable ? "=on" : "=off"))),
            "front " + string.Join(" ", objects.OfType<SpriteObj>().Where(s => s.transform.position.z < 0)
                .Select(s => s.name + "=" + s.transform.position.z)),
            "playing " + string.Join(" ", objects.OfType<AudioSource>().Where(a => a.isPlaying)
                .Select(a => a.name + "=" + a.clip.name)));
    }
}
