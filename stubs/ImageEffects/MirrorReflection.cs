// Stand-in for the MirrorReflection effect: a component that renders nothing.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}
