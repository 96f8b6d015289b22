/*
 * On OnClick, deactivates the assigned GameObject and its children, or the parent's GameObject
 * when none is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonDisableOnClick : MonoBehaviour
{
    public GameObject obj;

    public virtual void OnClick()
    {
        if (!obj)
        {
            ((Component)transform.parent).gameObject.SetActiveRecursively(false);
        }
        else
        {
            obj.SetActiveRecursively(false);
        }
    }

    public virtual void Main()
    {
    }
}
