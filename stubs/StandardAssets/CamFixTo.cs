// Stand-in for the CamFixTo camera script: a component turned on and off; it moves nothing.
using UnityEngine;

public class CamFixTo : MonoBehaviour
{
}
