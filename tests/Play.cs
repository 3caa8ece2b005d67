// Test helpers: each test starts a game through the example's Host, with its scenes, and plays it
// with the example's commands. The engine's state is shared, so tests run one at a time.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected readonly List<string> log = new List<string>();

    // prefs: saved entries as "key=value;key=value", or null for a first start.
    protected void Start(string game, string prefs = "")
    {
        File.Delete(PlayerPrefs.FileName);
        if (prefs != null) File.WriteAllText(PlayerPrefs.FileName, prefs.Replace(';', '\n'));
        Engine.Print = log.Add;
        Host.Start(game, 7);
    }

    // Example commands, separated by ';'.
    protected void Do(string commands)
    {
        foreach (string command in commands.Split(';')) Host.Run(command);
    }

    protected static GameObject Obj(string name) =>
        Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();

    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static bool Shown(string name) => Engine.objects.Any(g => g.name == name && g.activeInHierarchy);
    protected static IEnumerable<T> All<T>() => Engine.objects.Select(g => g.GetComponent<T>()).Where(c => c != null);
    protected static List<string> Boxes() => Engine.boxes.Select(b => b.style.name).ToList();
    protected bool Said(string line) => log.Contains(line);
    protected string Scene => log.Last(l => l.StartsWith("scene loaded: ")).Substring(14);
}
