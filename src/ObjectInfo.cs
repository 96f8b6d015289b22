/*
 * Has empty Awake and Update methods, so the component does nothing when it runs.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectInfo : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void Update()
    {
    }
}
