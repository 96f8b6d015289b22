// Stand-in for the DepthOfFieldScatter image effect: keeps the focus values set on it; nothing is rendered.
using UnityEngine;

public class DepthOfFieldScatter : MonoBehaviour
{
    public float focalLength = 10f;
    public float focalSize = 0.05f;
}
