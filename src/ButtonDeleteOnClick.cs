/*
 * Destroys the assigned GameObject when this object gets an OnClick message, if one is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonDeleteOnClick : MonoBehaviour
{
    public GameObject obj;

    public virtual void OnClick()
    {
        if ((bool)obj)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }

    public virtual void Main()
    {
    }
}
