/*
 * Each frame, in the editor too, forces the main camera's far plane to Max and its per-layer cull
 * distances to Distances, where a 0 entry falls back to the far plane.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class CullLayers : MonoBehaviour
{
    public float[] normalizedDistances = new float[32];
    public float[] Distances = new float[32];
    public int Max = 400;
    public float Min = 200;

    public virtual void Start()
    {
        Camera.main.far = (float)Max;
        Camera.main.layerCullDistances = Distances;
    }

    public virtual void Update()
    {
        Camera.main.far = (float)Max;
        Camera.main.layerCullDistances = Distances;
    }
}
