// Stand-in for the PlayerPrefsX helper: bools kept in PlayerPrefs as the ints 1 and 0.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue)
    {
        if (!PlayerPrefs.HasKey(name))
            return defaultValue;
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }
}
