/*
 * At Awake, destroys its own GameObject when the graphics preset is below lowestPreset. For
 * example, preset 1 with lowestPreset 2 removes it, while an equal value keeps it.
 */
using System;
using UnityEngine;

[Serializable]
public class DeleteIfDetail : MonoBehaviour
{
    public int lowestPreset;
    
    public virtual void Awake()
    {
        if (GameSettings.gfxPreset < lowestPreset)
        {
            Destroy(gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
