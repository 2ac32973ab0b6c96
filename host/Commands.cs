// The host's typed commands: a person's taps and keys, waits, and what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each typed line into an action on the running scenes and returns the text to print, or an
/// empty string. Run removes a trailing # comment, splits the line into a verb, one argument and
/// the rest, and dispatches on the verb. tap and open go through only while a button wired under
/// that exact command text is active. type and show find their class by simple name and its scene
/// instance through Engine. Scenes fill Buttons and labels through Wire as they build, and Forget
/// empties both, so the accepted commands and the labels that show prints always belong to the
/// current scene.
/// </summary>
public static class Commands
{
    /// <summary>On-screen buttons by the command that taps them ("tap Class.Method [arg]" or "open Class"), set by the scenes.</summary>
    public static readonly Dictionary<string, List<GameObject>> Buttons = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Reverse lookup of Buttons: each button's commands joined with " | ", printed beside it in
    /// the show tree.
    /// </summary>
    static readonly Dictionary<GameObject, string> labels = new Dictionary<GameObject, string>();

    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene("Menu");
    }

    /// <summary>
    /// A button wired twice, such as a hold button with a press and a release command, sits in both
    /// lists, and its label becomes for example "tap UIcontrol.FireDown | tap UIcontrol.FireUp".
    /// </summary>
    public static void Wire(GameObject button, string label)
    {
        if (!Buttons.TryGetValue(label, out var list)) Buttons[label] = list = new List<GameObject>();
        list.Add(button);
        labels[button] = labels.TryGetValue(button, out var before) ? before + " | " + label : label;
    }

    /// <summary>The old scene's buttons go with it.</summary>
    public static void Forget()
    {
        Buttons.Clear();
        labels.Clear();
    }

    /// <summary>
    /// Any exception from a command comes back as text, so one bad line does not end the script: a
    /// bad number, an unknown key name or class, or a missing member.
    /// </summary>
    public static string Run(string line)
    {
        try { return Do(line); }
        catch (Exception e) { return "can't do that: " + e.Message; }
    }

    static string Do(string line)
    {
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        // The count of 3 keeps everything after the second word together, so "type
        // Profilepage._Inputfieldref My Name" passes "My Name" whole.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line prints nothing.
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : null, rest = words.Length > 2 ? words[2] : null;
        switch (words[0])
        {
            case "tap": return Tap(arg, rest);
            case "open": return Open(arg);
            case "type": return Type(arg, rest ?? "");
            // The key name must match a KeyCode member exactly; one engine frame is run after the
            // press.
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg)); Engine.Frame(); return "";
            // Only the x axis is set, for example "tilt -0.5", and y and z become 0; the invariant
            // culture makes a dot the decimal mark.
            case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0); return "";
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
            case "show": return arg == null ? Screen() : Member(arg);
            default: return "unknown command: " + words[0];
        }
    }

    /// <summary>
    /// True only while at least one button wired under this exact text still exists and is active
    /// in the hierarchy; the bare b test skips destroyed objects.
    /// </summary>
    static bool OnScreen(string action)
    {
        return Buttons.TryGetValue(action, out var list) && list.Any(b => b && b.activeInHierarchy);
    }

    static System.Type Find(string name)
    {
        // Searches the game's assembly first, then Unity's, by simple name; the first match wins.
        return typeof(Gamecontrol).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == name)
            ?? throw new ArgumentException("no class " + name);
    }

    static Component Instance(System.Type type)
    {
        return Engine.FindInstance(type, true);
    }

    static string Tap(string target, string arg)
    {
        string command = target + (arg == null ? "" : " " + arg);
        // The argument is part of the text that must match, so "tap
        // Missionselectionpage.Challengeclicked 3" is accepted only while the button wired with 3
        // is showing.
        if (!OnScreen("tap " + command)) return "refused: the " + command + " button is not on screen";
        string[] parts = target.Split('.');
        var type = Find(parts[0]);
        var method = type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        var instance = Instance(type);
        // Every parameter is converted from the same argument string, so "true" becomes a bool and
        // "3" an int; a method without parameters gets an empty array, and the argument is
        // ignored.
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try { method.Invoke(instance, args); }
        catch (TargetInvocationException e) { Engine.Report(e); }
        return "";
    }

    static string Open(string name)
    {
        if (!OnScreen("open " + name)) return "refused: the " + name + " button is not on screen";
        Instance(Find(name)).gameObject.SetActive(true);
        return "";
    }

    static string Type(string target, string text)
    {
        string[] parts = target.Split('.');
        var type = Find(parts[0]);
        // The field must hold an InputField. The on-screen check looks at the field's own object,
        // not at any wired button.
        var field = (InputField)type.GetField(parts[1]).GetValue(Instance(type));
        if (!field.gameObject.activeInHierarchy) return "refused: " + target + " is not on screen";
        field.text = text;
        return "";
    }

    static string Member(string target)
    {
        string[] parts = target.Split('.');
        var type = Find(parts[0]);
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        // A field wins over a property of the same name, and private and static members are
        // readable too.
        var field = type.GetField(parts[1], all);
        var property = field == null ? type.GetProperty(parts[1], all) : null;
        if (field == null && property == null) return "no member " + target;
        // Static members are read without an instance, so they work in either scene.
        bool isStatic = field != null ? field.IsStatic : property.GetGetMethod(true).IsStatic;
        object instance = isStatic ? null : Instance(type);
        if (!isStatic && instance == null) return "no " + parts[0] + " in this scene";
        return target + " = " + Show(field != null ? field.GetValue(instance) : property.GetValue(instance));
    }

    static string Show(object value)
    {
        // Destroyed Unity objects test false and print as null rather than their name.
        if (value is UnityEngine.Object o && !o) return "null";
        if (value is Text t) return "\"" + t.text + "\"";
        if (value is Component c) return c.name;
        if (value is GameObject g) return g.name + (g.activeInHierarchy ? "" : " (inactive)");
        if (value is string s) return "\"" + s + "\"";
        // Strings are matched before IEnumerable so they print quoted instead of as a list of
        // characters; each list item goes back through Show.
        if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
        // Prints at most three decimals: 2.5 stays "2.5" and 1/3 becomes "0.333".
        if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        return value == null ? "null" : value.ToString();
    }

    /// <summary>The scene's name, then the active UI under the Canvas.</summary>
    static string Screen()
    {
        var text = new StringBuilder("Scene: " + Engine.SceneName + "\n");
        var canvas = Engine.Objects.FirstOrDefault(g => g.name == "Canvas");
        if (canvas != null) Tree(canvas.transform, 0, text);
        return text.ToString().TrimEnd();
    }

    static void Tree(Transform node, int depth, StringBuilder text)
    {
        var go = node.gameObject;
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy) return;
        text.Append(new string(' ', depth * 2)).Append(go.name);
        var label = go.GetComponent<Text>();
        if (label != null) text.Append(" \"").Append(label.text).Append('"');
        var image = go.GetComponent<Image>();
        // A filled image shows its fill to two decimals; any other image shows its sprite name.
        if (image != null && image.type == Image.Type.Filled) text.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        else if (image != null && image.sprite) text.Append(" (").Append(image.sprite.name).Append(')');
        var input = go.GetComponent<InputField>();
        if (input != null) text.Append(" \"").Append(input.text).Append('"');
        var bar = go.GetComponent<Scrollbar>();
        if (bar != null) text.Append(" at ").Append(bar.value.ToString("0.00", CultureInfo.InvariantCulture));
        // Only the x scale is printed, and only when the scale differs from one.
        if (go.transform.localScale != Vector3.one) text.Append(" scale ").Append(go.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
        if (labels.TryGetValue(go, out var what)) text.Append("  [").Append(what).Append(']');
        text.Append('\n');
        for (int i = 0; i < node.childCount; i++) Tree(node.GetChild(i), depth + 1, text);
    }
}
