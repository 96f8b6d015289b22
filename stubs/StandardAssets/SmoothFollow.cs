// Stand-in for the standard-assets SmoothFollow camera script: a component turned on and off; it moves nothing.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
}
