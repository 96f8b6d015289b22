// Stand-in for the car physics kit (Axles, Axle): the suspension and brake figures set per axle; they are kept, not simulated.
using System;
using UnityEngine;

public class Axles : MonoBehaviour
{
    public Axle frontAxle = new Axle();
    public Axle rearAxle = new Axle();
}

[Serializable]
public class Axle
{
    public float suspensionRate;
    public float bumpRate;
    public float reboundRate;
    public float brakeFrictionTorque;
    public float handbrakeFrictionTorque;
    public float suspensionTravel;
}
