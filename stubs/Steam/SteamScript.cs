// Stand-in for the Steam glue (SteamScript): no Steam; the licence check (hw2) and the DLCs stay false.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class SteamScript
{
    private static bool licence;
    private static readonly bool[] dlc = new bool[4];

    /// <summary>The licence check. False: nothing here can pass it.</summary>
    public static bool hw2
    {
        get { return licence; }
    }

    public static string personaName = Environment.UserName;

    /// <summary>Photo requests counted; nothing is captured.</summary>
    public static int photosRequested { get; private set; }

    public static bool GetDLC1() { return dlc[0]; }
    public static bool GetDLC2() { return dlc[1]; }
    public static bool GetDLC3() { return dlc[2]; }
    public static bool GetDLC4() { return dlc[3]; }

    public static void MakePhoto()
    {
        photosRequested++;
    }

    /// <summary>For tests only (visible to the Tests assembly alone).</summary>
    internal static void SetForTest(bool hw2, bool dlc1, bool dlc2, bool dlc3, bool dlc4)
    {
        licence = hw2;
        dlc[0] = dlc1;
        dlc[1] = dlc2;
        dlc[2] = dlc3;
        dlc[3] = dlc4;
    }
}
