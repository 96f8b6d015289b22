/*
 * Each LateUpdate, copies the main camera's field of view to this object's camera.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraCopy : MonoBehaviour
{
    public virtual void LateUpdate()
    {
        GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
    }

    public virtual void Main()
    {
    }
}
