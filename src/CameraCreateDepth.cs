/*
 * On Awake, makes the main camera render a depth-and-normals texture.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraCreateDepth : MonoBehaviour
{
    public virtual void Awake()
    {
        Camera.main.depthTextureMode = DepthTextureMode.DepthNormals;
    }

    public virtual void Main()
    {
    }
}
