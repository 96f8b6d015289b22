// Stand-in for the BloomAndLensFlares image effect: a component that renders nothing.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
}
