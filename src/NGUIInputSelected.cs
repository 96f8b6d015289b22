/*
 * Each time this object is enabled, the assigned input field is marked selected.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUIInputSelected : MonoBehaviour
{
    public UIInput input;

    public virtual void OnEnable()
    {
        input.selected = true;
    }
}
