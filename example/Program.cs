// The host: reads one command a line and plays the game's scenes on the engine stand-in,
// printing what the engine logged after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// keys maps the words a "key" command accepts to KeyCodes; any other word throws
/// KeyNotFoundException inside Execute's try, so it is reported through Engine.Error instead of
/// ending the input loop.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["Up"] = KeyCode.UpArrow, ["Down"] = KeyCode.DownArrow, ["Left"] = KeyCode.LeftArrow,
        ["Right"] = KeyCode.RightArrow, ["Submit"] = KeyCode.Return, ["Cancel"] = KeyCode.Escape,
    };

    public static void Main()
    {
        // Start has to come before the first command because it installs Scenes.Build as the
        // engine's scene builder; the loop below ends when ReadLine returns null at end of input.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            foreach (var output in Execute(line)) Console.WriteLine(output);
    }

    /// <summary>A fresh start of the game, with nothing in memory.</summary>
    public static void Start()
    {
        Engine.Reset();
        // playingBGM is static on SoundManager, so it is set back to None here alongside the
        // engine reset.
        SoundManager.playingBGM = BGMType.None;
        Engine.SceneBuilder = Scenes.Build;
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static List<string> Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var output = new List<string>();
        // Blank lines and lines starting with "#" return before the log is flushed, so anything
        // already logged is printed with the next real command.
        if (words.Length == 0 || words[0].StartsWith("#")) return output;
        try
        {
            switch (words[0])
            {
                // A missing scene name makes words[1] throw IndexOutOfRangeException, which the
                // catch below reports through Engine.Error.
                case "scene": SceneManager.LoadScene(words[1]); Engine.Step(); break;
                case "key":
                    // Every listed key is pressed together for a single Step, e.g. "key Left Right
                    // Up" holds three keys in the same frame; the finally releases them even when
                    // the step throws, so no key stays held into later commands.
                    var pressed = words.Skip(1).Select(k => keys[k]).ToArray();
                    Engine.Press(pressed);
                    try { Engine.Step(); }
                    finally { Engine.Release(pressed); }
                    break;
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                // The optional second word becomes a boxed int, otherwise null is broadcast.
                case "send": Engine.Broadcast(words[1], words.Length > 2 ? int.Parse(words[2]) : (object)null); break;
                case "set":
                    // An unknown field name makes GetField return null, and a number field given
                    // no value gets "" from Convert.ChangeType, which throws; both end in
                    // Engine.Error.
                    var field = typeof(GManager).GetField(words[1]);
                    field.SetValue(GManager.instance, Value(words.Length > 2 ? words[2] : "", field.FieldType));
                    break;
                case "spawn":
                    // FIELD=VALUE sets that public field on each spawned script that has it, as the inspector would.
                    var values = words.Skip(2).Where(w => w.Contains('=')).Select(w => w.Split('=', 2)).ToArray();
                    // Words without "=" are type names looked up in GManager's assembly with
                    // throwOnError set; Split with a count of 2 keeps any later "=" in the value,
                    // and components whose type lacks the field are skipped.
                    Scenes.Add(words[1], words.Skip(2).Where(w => !w.Contains('=')).Select(n => typeof(GManager).Assembly.GetType(n, true)).ToArray(), c =>
                    {
                        foreach (var pair in values)
                            if (c.GetType().GetField(pair[0]) is FieldInfo f) f.SetValue(c, Value(pair[1], f.FieldType));
                    });
                    break;
                case "show": output.AddRange(Show()); break;
                default: output.Add("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            // Every exception except OutOfMemoryException is turned into an Engine.Error entry, so
            // a failed command is printed with the log and reading goes on.
            Engine.Error(e);
        }
        // A run of the same line is printed once, with its count.
        for (int i = 0; i < Engine.Log.Count; i++)
        {
            int n = 1;
            while (i + n < Engine.Log.Count && Engine.Log[i + n] == Engine.Log[i]) n++;
            // For a log of [a, a, b] this prints "a (x2)" then "b"; adding n - 1 to i skips the
            // repeats just counted.
            output.Add(n == 1 ? Engine.Log[i] : Engine.Log[i] + " (x" + n + ")");
            i += n - 1;
        }
        // Clearing the log means each command prints only what was logged during that command.
        Engine.Log.Clear();
        return output;
    }

    /// <summary>A typed value: a Vector3 as x,y,z, an enum by name, numbers and bools as usual.</summary>
    static object Value(string text, Type type)
    {
        // Enum names are parsed case-sensitively; anything that is neither an enum nor a Vector3
        // goes through Convert with the invariant culture.
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type != typeof(Vector3)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        // "1,2,3" gives (1, 2, 3); fewer than three parts throws IndexOutOfRangeException, and any
        // parts past the third are ignored.
        var n = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(n[0], n[1], n[2]);
    }

    static IEnumerable<string> Show()
    {
        if (GManager.instance != null)
            yield return "GManager " + string.Join(" ", typeof(GManager).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Where(f => !f.FieldType.IsArray).Select(f => f.Name + "=" + Convert.ToString(f.GetValue(GManager.instance), CultureInfo.InvariantCulture)))
                + " Album=" + string.Join(",", GManager.instance.Album);
        foreach (var o in Engine.Objects.Where(o => o.activeSelf))
        {
            var position = o.transform.position;
            // Objects lying at z = 0 are printed as a two-part Vector2.
            var parts = new List<string> { o.name, "at " + (position.z == 0 ? ((Vector2)position).ToString() : position.ToString()) };
            // Angles are shown only for a non-identity rotation; taking the absolute value of w
            // treats both w = 1 and w = -1 as identity.
            if (Math.Abs(o.transform.rotation.w) < 1 - 1e-6) parts.Add("angles " + o.transform.eulerAngles);
            // Newlines are escaped so that each object stays on a single output line.
            if (o.TryGetComponent<Text>(out var text) && text.text != "") parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
            if (o.TryGetComponent<Image>(out var image) && image.sprite != null) parts.Add("sprite " + image.sprite.name);
            if (o.TryGetComponent<Slider>(out var slider)) parts.Add("slider " + slider.value.ToString(CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString(CultureInfo.InvariantCulture));
            if (o.TryGetComponent<Animator>(out var animator) && animator.state != null) parts.Add("animation " + animator.state);
            if (o.TryGetComponent<AudioSource>(out var audio) && audio.isPlaying) parts.Add("music " + audio.clip?.name);
            yield return string.Join("  ", parts);
        }
    }
}
