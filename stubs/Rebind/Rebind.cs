// Stand-in for the key-rebinding package (Rebind): actions bound to inputs, kept in PlayerPrefs, restorable to the defaults.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bindings live in the PlayerPrefs string "KeyBinds", one action a line: "Action=Code,Code".
/// keys always shows what PlayerPrefs holds (the defaults when nothing is kept).
/// </summary>
public static class Rebind
{
    private const string prefsKey = "KeyBinds";

    private static KeyBinds cached;
    private static string cachedFrom;

    public static KeyBinds keys
    {
        get
        {
            string text = PlayerPrefs.GetString(prefsKey, "");
            if (cached == null || text != cachedFrom)
            {
                cached = new KeyBinds(text == "" ? Defaults() : Parse(text));
                cachedFrom = text;
            }
            return cached;
        }
    }

    public static readonly KeyBindsSerializer keyBindsSerializer = new KeyBindsSerializer();

    /// <summary>Puts the input at that place in the action's list (added at the end when past it).</summary>
    public static void BindKeyToAction(string action, InputCode code, int listIndex)
    {
        List<InputCode> list;
        if (!keys.Dictionary.TryGetValue(action, out list))
            keys.Dictionary[action] = list = new List<InputCode>();
        if (listIndex < list.Count)
            list[listIndex] = code;
        else
            list.Add(code);
    }

    public static void RestoreDefaultKeys()
    {
        keyBindsSerializer.Save(Defaults());
    }

    private static Dictionary<string, List<InputCode>> Defaults()
    {
        return new Dictionary<string, List<InputCode>>
        {
            { "Forward", new List<InputCode> { InputCode.W } },
            { "Backward", new List<InputCode> { InputCode.S } },
            { "Left", new List<InputCode> { InputCode.A } },
            { "Right", new List<InputCode> { InputCode.D } },
            { "Run", new List<InputCode> { InputCode.LeftShift } },
            { "Action", new List<InputCode> { InputCode.Mouse0 } },
        };
    }

    internal static string Format(Dictionary<string, List<InputCode>> binds)
    {
        var lines = new List<string>();
        foreach (KeyValuePair<string, List<InputCode>> bind in binds)
            lines.Add(bind.Key + "=" + string.Join(",", bind.Value));
        return string.Join("\n", lines);
    }

    private static Dictionary<string, List<InputCode>> Parse(string text)
    {
        var binds = new Dictionary<string, List<InputCode>>();
        foreach (string line in text.Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq < 0)
                continue;
            var list = new List<InputCode>();
            foreach (string code in line.Substring(eq + 1).Split(',', StringSplitOptions.RemoveEmptyEntries))
                list.Add((InputCode)Enum.Parse(typeof(InputCode), code));
            binds[line.Substring(0, eq)] = list;
        }
        return binds;
    }

    /// <summary>The current bindings, action name to its inputs, in display order.</summary>
    public class KeyBinds
    {
        public readonly Dictionary<string, List<InputCode>> Dictionary;

        internal KeyBinds(Dictionary<string, List<InputCode>> dictionary)
        {
            Dictionary = dictionary;
        }
    }

    /// <summary>Keeps bindings in PlayerPrefs.</summary>
    public class KeyBindsSerializer
    {
        public void Save(Dictionary<string, List<InputCode>> binds)
        {
            string text = Format(binds);
            PlayerPrefs.SetString(prefsKey, text);
            if (binds == (cached == null ? null : cached.Dictionary))
                cachedFrom = text;
        }
    }
}
