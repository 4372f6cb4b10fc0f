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

    protected static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }

    protected static string Music()
    {
        AudioSource music = Find("Base").GetComponent<AudioSource>();
        return music.isPlaying ? music.clip.name : null;
    }

    /// <summary>The distance the game shows, in cm.</summary>
    protected static int Distance() { return int.Parse(TextOf("DistanceTextObs").Replace("cm", "")); }

    protected static int Count(string name)
    {
        int n = 0;
        foreach (GameObject g in Engine.Objects) if (g.name == name && g.activeInHierarchy) n++;
        return n;
    }

    /// <summary>Reaches Home, then starts a game with the tutorial done and the intro skipped.</summary>
    protected static void StartGame(string modeButton = "StoryBtn")
    {
        Base.Instance.SetGuideState(true);
        Run("wait 1.2", "click " + modeButton, "wait 0.1", "click SkipAnimBtn", "wait 0.1");
    }

    /// <summary>Runs frames until the named object is shown, at most the given seconds.</summary>
    protected static GameObject WaitFor(System.Func<GameObject, bool> match, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.5f)
        {
            foreach (GameObject g in Engine.Objects) if (g.activeInHierarchy && match(g)) return g;
            Host.Wait(0.5f);
        }
        return null;
    }
}
