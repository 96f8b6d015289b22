// Stand-in for the Steam glue (SteamScript): no Steam; the licence check (hw2) and the DLCs stay false.
using System;

public static class SteamScript
{
    /// <summary>The licence check. False: nothing here can pass it.</summary>
    public static bool hw2
    {
        get { return false; }
    }

    public static string personaName = Environment.UserName;

    public static bool GetDLC1() { return false; }
    public static bool GetDLC2() { return false; }
    public static bool GetDLC3() { return false; }
    public static bool GetDLC4() { return false; }

    public static void MakePhoto()
    {
    }
}
