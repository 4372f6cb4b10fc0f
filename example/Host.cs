using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scene builders, loads Main, and runs the typed commands (frames,
/// taps, pointer drags, keys and physics contacts).
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 60f;
    static bool dragging;

    public static void Start()
    {
        Engine.Reset();
        Engine.RegisterScene("Main", Scenes.BuildMain);
        Engine.RegisterScene("Home", Scenes.BuildHome);
        Engine.RegisterScene("Game", Scenes.BuildGame);
        Engine.LoadScene("Main");
        Console.WriteLine("loaded Main");
    }

    public static void Execute(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "wait":
                Wait(Number(a[1]));
                Console.WriteLine("waited " + a[1] + " s, scene " + Engine.SceneName);
                break;
            case "click":
                Click(a[1]);
                break;
            case "press":
            case "drag":
            case "release":
                Pointer(a[0], a[1], new Vector2(Number(a[2]), Number(a[3])));
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(a[1]));
                Engine.Step(FrameTime);
                Console.WriteLine("pressed " + a[1]);
                break;
            case "trigger":
            case "collide":
                GameObject first = Find(a[1]), second = Find(a[2]);
                if (first == null || second == null) return;
                Engine.Contact(first, second, a[0] == "trigger");
                Console.WriteLine(a[1] + " touches " + a[2]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + a[0]);
                break;
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
    }

    /// <summary>The first active object of that name, or null when it is not there.</summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject g in Engine.Objects)
        {
            if (g.name == name && g.activeInHierarchy) return g;
        }
        Console.WriteLine(name + " is not there");
        return null;
    }

    static void Click(string name)
    {
        GameObject g = Find(name);
        if (g == null) return;
        Button button = g.GetComponent<Button>();
        if (button == null || !button.enabled)
        {
            Console.WriteLine(name + " is not an enabled button");
            return;
        }
        button.onClick.Invoke();
        Console.WriteLine("clicked " + name);
    }

    static void Pointer(string action, string name, Vector2 position)
    {
        GameObject g = Find(name);
        if (g == null) return;
        EventTrigger trigger = g.GetComponent<EventTrigger>();
        PointerEventData data = new PointerEventData { position = position };
        Input.mousePosition = position;
        if (action == "press")
        {
            Input.SetMouseButton(0, true);
            EventSystem.current.pointerOverGameObject = true;
            dragging = false;
            trigger?.OnPointerDown(data);
        }
        else if (action == "drag")
        {
            if (!dragging) trigger?.OnBeginDrag(data);
            dragging = true;
            trigger?.OnDrag(data);
        }
        else
        {
            Input.SetMouseButton(0, false);
            EventSystem.current.pointerOverGameObject = false;
            if (dragging) trigger?.OnEndDrag(data);
            trigger?.OnPointerUp(data);
            if (!dragging) trigger?.OnPointerClick(data);
            dragging = false;
        }
        Console.WriteLine(action + " " + name + " at " + position.x + "," + position.y);
    }

    /// <summary>The scene, the music, the active buttons, and every active text and partly filled image.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        string buttons = "";
        foreach (GameObject g in Engine.Objects)
        {
            if (!g.activeInHierarchy) continue;
            AudioSource source = g.GetComponent<AudioSource>();
            if (source != null && source.loop && source.isPlaying) Console.WriteLine("music " + source.clip.name);
            Button button = g.GetComponent<Button>();
            if (button != null) buttons += " " + g.name + (button.enabled ? "" : "(disabled)");
            Text text = g.GetComponent<Text>();
            if (text != null && text.text != "") Console.WriteLine(g.name + ": " + text.text.Replace("\n", " / "));
            Image image = g.GetComponent<Image>();
            if (image != null && image.fillAmount < 1) Console.WriteLine(g.name + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        Console.WriteLine("buttons" + buttons);
        if (Engine.SoundsPlayed.Count > 0) Console.WriteLine("sounds " + string.Join(" ", Engine.SoundsPlayed));
        Engine.SoundsPlayed.Clear();
    }
}
