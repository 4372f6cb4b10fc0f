using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean state: prefs cleared, every object gone, Main loaded.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Execute(line);
    }

    protected static GameObject Find(string name) { return Host.Find(name); }

    protected static bool Shown(string name) { return Find(name) != null; }

    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
}
