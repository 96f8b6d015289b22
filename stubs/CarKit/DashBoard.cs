// Stand-in for the car physics kit (DashBoard): keeps the on-board needles and their factors; draws nothing.
using UnityEngine;

public class DashBoard : MonoBehaviour
{
    public GameObject speedoMeterNeedleOnBoard;
    public GameObject tachoMeterNeedleOnBoard;
    public float speedoMeterFactorOB;
    public float speedoMeterNeedleAngleOB;
    public float RPMFactorOB;
    public float tachoMeterNeedleAngleOB;
}
