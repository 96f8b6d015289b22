/*
 * At Awake, deactivates its own GameObject when a DLC flag is set and SteamScript reports that DLC
 * as not owned. With both flags set, both DLCs must be owned.
 */
using System;
using UnityEngine;

[Serializable]
public class DisableIfNoDLC : MonoBehaviour
{
    public bool forDLC1;
    public bool forDLC2;
    public virtual void Awake()
    {
        if (forDLC1 && !SteamScript.GetDLC1())
        	active = false;
        if (forDLC2 && !SteamScript.GetDLC2())
        	active = false;
    }

    public virtual void Main()
    {
    }
}
