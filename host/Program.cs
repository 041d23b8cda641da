using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads typed commands one a line (wait S, tap, click NAME,
/// type NAME TEXT, drag NAME DY, back, show, quit) until quit, Application.Quit or the end of input. The game
/// only advances inside a command.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
        // Engine.Reset seeds Random from SEED.
        Engine.Reset();
        SceneBuilder.Build();

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (command == "quit") break;
            Run(command, rest);
        }
    }

    public static void Run(string command, string rest)
    {
        switch (command)
        {
            case "wait":
                float seconds;
                if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Engine.Run(seconds);
                else Console.WriteLine("wait needs seconds");
                break;
            case "tap":
                Engine.Tap();
                Engine.Frame();
                break;
            case "back":
                Engine.Back();
                Engine.Frame();
                break;
            case "click":
                GameObject go = GameObject.Find(Unquote(rest));
                if (go == null)
                {
                    Console.WriteLine("no active object " + Unquote(rest));
                    break;
                }
                // An active "Block" overlay over a button takes the touch, as its collider would.
                Transform block = go.transform.Find("Block");
                Engine.Click(block != null && block.gameObject.activeSelf ? block.gameObject : go);
                Engine.Frame();
                break;
            case "type":
                TypeText(rest);
                break;
            case "drag":
                Drag(rest);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + command + " (wait S, tap, click NAME, type NAME TEXT, drag NAME DY, back, show, quit)");
                break;
        }
    }

    // NAME may hold spaces: a quoted name, or the longest run of leading words naming a UIInput.
    static void TypeText(string rest)
    {
        string name = null, text = "";
        if (rest.StartsWith("\""))
        {
            int end = rest.IndexOf('"', 1);
            name = end < 0 ? rest.Substring(1) : rest.Substring(1, end - 1);
            text = end < 0 ? "" : rest.Substring(end + 1).Trim();
        }
        else
        {
            string[] words = rest.Split(' ');
            for (int n = words.Length; n >= 1 && name == null; n--)
            {
                string candidate = string.Join(" ", words, 0, n);
                GameObject found = GameObject.Find(candidate);
                if (found != null && found.GetComponent<UIInput>() != null)
                {
                    name = candidate;
                    text = string.Join(" ", words, n, words.Length - n);
                }
            }
            if (name == null) name = words[0];
        }
        GameObject go = GameObject.Find(name);
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        input.value = text;
    }

    // NAME DY: a finger drag of DY pixels (up > 0) on NAME or its contents: as NGUI's drag, it scrolls
    // the enclosing draggable panel unless that panel is disabled, holds for a frame, and on release the
    // panel springs back inside its clip area.
    static void Drag(string rest)
    {
        int space = rest.LastIndexOf(' ');
        float dy;
        GameObject go = space < 0 ? null : GameObject.Find(Unquote(rest.Substring(0, space).Trim()));
        if (go == null || !float.TryParse(rest.Substring(space + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dy))
        {
            Console.WriteLine("drag needs an active object and pixels");
            return;
        }
        Transform t = go.transform;
        while (t != null && t.GetComponent<UIDraggablePanel>() == null) t = t.parent;
        if (t == null)
        {
            Console.WriteLine("no draggable panel holds " + go.name);
            return;
        }
        UIDraggablePanel panel = t.GetComponent<UIDraggablePanel>();
        if (panel.enabled) t.GetComponent<UIPanel>().MoveBy(new Vector3(0f, dy, 0f));
        Engine.Frame();
        if (panel != null && panel.enabled) panel.RestrictWithinBounds(false);
    }

    static void Show()
    {
        UIController ui = UIController.Instance;
        object scene = typeof(UIController).GetField("m_curUIScene", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        Console.WriteLine("screen: " + scene);
        Console.WriteLine("popup: " + (ui.m_popup != null ? ui.m_popup.name : "none"));
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            // The parent's name too, since many labels share a name ("Name", "Label").
            Transform parent = label.transform.parent;
            string name = parent != null ? parent.name + "/" + label.name : label.name;
            Console.WriteLine("  " + name + ": " + label.text.Replace("\n", " | "));
        }
        foreach (string gui in Engine.GuiLabels)
        {
            Console.WriteLine("  gui: " + gui);
        }
    }

    static string Unquote(string s)
    {
        return s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s;
    }
}
