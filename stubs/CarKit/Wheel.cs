// Stand-in for the car physics kit (Wheel): wheel sizes in metres; CarController reads the radius.
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public float radius = 0.3f;
    public float rimRadius = 0.2f;
    public float width = 0.2f;
}
