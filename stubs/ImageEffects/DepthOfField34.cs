// Stand-in for the DepthOfField34 image effect: keeps the focus values set on it; nothing is rendered.
using UnityEngine;

public class DepthOfField34 : MonoBehaviour
{
    public float focalPoint = 1f;
    public float focalSize;
    public float maxBlurSpread = 1.75f;
}
