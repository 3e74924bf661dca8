// The player's side of the host: taps, drags, keys and time passing, as typed commands or as calls
// from the tests, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Igrac
{
    /// <summary>
    /// Keyed by reference, not by text, so that two Text components with equal contents stay apart.
    /// It holds the last text printed for each component, so that Izvrsi prints a component on its
    /// first sight and then only when its text changes.
    /// </summary>
    static readonly Dictionary<Text, string> seen = new Dictionary<Text, string>(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Throws an ArgumentException instead of giving null. Izvrsi catches it and prints its
    /// message.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>The centre of the object's collider on the screen.</summary>
    static Vector3 Centre(string name)
    {
        // Centre needs a BoxCollider, so only tappable parts can be pressed or dragged by name.
        var box = Find(name).GetComponent<BoxCollider>() ?? throw new ArgumentException(name + " has no collider");
        // The stub camera sits at (0,0,-10) with orthographicSize 5, and Program sets a 1920x1080
        // screen. So world (0,0) maps to pixel (960,540), and one world unit spans 108 pixels: a
        // part at world (1.5,-1.5) lands at (1122,378).
        return Camera.main.WorldToScreenPoint(box.transform.position + box.center);
    }

    public static void Press(string name)
    {
        var p = Centre(name);
        // PointerDown only sets the Input state. The following frame is what lets the scripts'
        // Update see the press.
        Host.PointerDown(p.x, p.y);
        Host.Frame();
    }

    public static void Move(float dx, float dy)
    {
        // Moves are relative to the last pointer position, not to the object, so they only make
        // sense between Press and Release.
        Host.PointerMove(Input.mousePosition.x + dx, Input.mousePosition.y + dy);
        Host.Frame();
    }

    public static void Release()
    {
        Host.PointerUp();
        Host.Frame();
    }

    public static void Tap(string name)
    {
        // Press and Release each run one frame, so a tap takes two frames.
        Press(name);
        Release();
    }

    /// <summary>Press, move in five steps, one a frame, and release.</summary>
    public static void Drag(string name, float dx, float dy)
    {
        Press(name);
        // The offsets are screen pixels. Drag "x" 100 0 makes five moves of 20 pixels, and the
        // whole drag takes 1 + 5 + 1 = 7 frames.
        for (int i = 0; i < 5; i++) Move(dx / 5, dy / 5);
        Release();
    }

    public static void Key(KeyCode key)
    {
        Host.Key(key);
        Host.Frame();
    }

    /// <summary>
    /// Host.Run turns seconds into frames of 1/60 s, so 0.5 gives 30 frames. It stops early once
    /// the game quits.
    /// </summary>
    public static void Wait(float seconds) => Host.Run(seconds);

    /// <summary>As a UI button does.</summary>
    public static void Send(string name, string message)
    {
        // The method named by message is called on the object's own components.
        Find(name).SendMessage(message);
        Host.Frame();
    }

    /// <summary>A public static field of the game's, as a settings toggle would set it.</summary>
    public static void Set(string classField, string value)
    {
        // The name splits at its last dot: "guicontrol.P" gives the class "guicontrol" and the
        // field "P". The class is looked up in the assembly that holds _gameControl.
        int dot = classField.LastIndexOf('.');
        var type = typeof(_gameControl).Assembly.GetType(classField.Substring(0, Math.Max(dot, 0)));
        var field = type?.GetField(classField.Substring(dot + 1)) ?? throw new ArgumentException("no static field " + classField);
        // The value is converted to the field's type under the invariant culture, so "0.5" reads
        // the same everywhere. Text that does not fit the type gives a FormatException, which
        // Izvrsi prints.
        field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    /// <summary>The active objects with an enabled sprite or a text, indented by hierarchy.</summary>
    public static string Show() => string.Concat(Host.Roots.Select(r => Lines(r, "")));

    static string Lines(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree, whatever its children are set to.
        if (!go.activeSelf) return "";
        var sprite = go.GetComponent<SpriteRenderer>();
        var text = go.GetComponent<Text>();
        // The children are built first, because a parent that shows nothing itself still needs a
        // line when something below it shows.
        var below = string.Concat(Enumerable.Range(0, go.transform.childCount).Select(i => Lines(go.transform.GetChild(i).gameObject, indent + "  ")));
        string line = go.name;
        // A text wins over a sprite. A sprite with no image still gives the bare name.
        if (text && text.enabled) line += ": " + Flat(text.text);
        else if (sprite && sprite.enabled) line += sprite.sprite ? " [" + sprite.sprite.name + "]" : "";
        else if (below == "") return "";
        return indent + line + "\n" + below;
    }

    /// <summary>
    /// Keeps one line per object, even for multi-line texts.
    /// </summary>
    static string Flat(string s) => s.Replace("\n", " / ");

    /// <summary>Runs one typed command, then prints each text on the screen that it changed.</summary>
    public static void Izvrsi(string line)
    {
        // Runs of spaces count as one separator, and a blank line does nothing.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Invariant culture, so a dot is always the decimal point.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                // Object names may hold spaces, so all remaining words form the name.
                case "tap": Tap(string.Join(" ", w.Skip(1))); break;
                case "press": Press(string.Join(" ", w.Skip(1))); break;
                case "move": Move(F(1), F(2)); break;
                case "release": Release(); break;
                // The last two words are dx and dy, and the words between are the name: "drag
                // Metak 17 0 -200" gives the name "Metak 17", dx 0 and dy -200.
                case "drag": Drag(string.Join(" ", w.Skip(1).Take(w.Length - 3)), F(w.Length - 2), F(w.Length - 1)); break;
                case "key": Key(Enum.Parse<KeyCode>(w[1])); break;
                case "wait": Wait(F(1)); break;
                case "send": Send(w[1], w[2]); break;
                case "set": Set(w[1], w[2]); break;
                case "show": Console.Write(Show()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message);
        }
        // This runs after every line, even one that failed or was unknown. The first command
        // therefore prints every active text.
        foreach (var t in Host.Roots.SelectMany(Texts))
            if (!seen.TryGetValue(t, out var old) || old != t.text)
                Console.WriteLine(t.name + ": " + Flat(seen[t] = t.text));
    }

    static IEnumerable<Text> Texts(GameObject go)
    {
        // Depth first, parent before children. Inactive subtrees are skipped, as in Lines.
        if (!go.activeSelf) yield break;
        var text = go.GetComponent<Text>();
        if (text) yield return text;
        for (int i = 0; i < go.transform.childCount; i++)
            foreach (var t in Texts(go.transform.GetChild(i).gameObject)) yield return t;
    }
}
