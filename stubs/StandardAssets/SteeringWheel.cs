// Stand-in for the SteeringWheel script: a component added to the steering wheel; it turns nothing.
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
}
