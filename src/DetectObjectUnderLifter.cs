/*
 * Keeps a static flag that is true while a collider tagged "OilBin" is inside this trigger, and
 * clears it at Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class DetectObjectUnderLifter : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it. With several detectors, the most recent enter, exit or
    /// Awake decides the value.
    /// </summary>
    [NonSerialized]
    public static bool isInside;
    
    public virtual void Awake()
    {
        isInside = false;
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "OilBin")
            isInside = true;
    }
    
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.collider.tag == "OilBin")
            isInside = false;
    }
    
    public virtual void Main()
    {
    }
}
