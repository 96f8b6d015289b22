// Stand-in for the car physics kit (Drivetrain): engine figures, gears and the read-outs (speed, rpm, gear, power); CarController drives it.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
    public enum Transmissions { RWD, FWD, AWD }

    public Transmissions transmission = Transmissions.RWD;

    /// <summary>Index 0 is reverse, index 1 (neutral) is 0, then the forward gears.</summary>
    public float[] gearRatios = { -2.9f, 0f, 3.6f, 2.1f, 1.4f, 1.0f, 0.84f, 0.72f, 0.62f };
    public float finalDriveRatio = 3.5f;

    public float maxPower = 100f;
    public float maxTorque = 140f;
    public float maxPowerRPM = 6000f;
    public float maxTorqueRPM = 4000f;
    public float minRPM = 1000f;
    public float maxRPM = 7000f;

    public int neutral = 1;
    public int gear = 1;
    public float rpm;
    /// <summary>Speed along the car's forward direction, m/s.</summary>
    public float velo;
    public float currentPower;

    /// <summary>
    /// Engine torque at this rpm and throttle: rises in a straight line from 0 to maxTorque at
    /// maxTorqueRPM, goes to the torque of maxPower at maxPowerRPM (power = torque * rpm / 5252,
    /// the relation the car configs use), then falls to 0 at maxRPM.
    /// </summary>
    public float CalcEngineTorque(float throttle, float rpm)
    {
        float powerTorque = maxPowerRPM > 0f ? maxPower * 5252f / maxPowerRPM : 0f;
        float torque;
        if (rpm <= maxTorqueRPM)
            torque = maxTorqueRPM > 0f ? maxTorque * Mathf.Max(0f, rpm) / maxTorqueRPM : 0f;
        else if (rpm <= maxPowerRPM)
            torque = Mathf.Lerp(maxTorque, powerTorque, (rpm - maxTorqueRPM) / (maxPowerRPM - maxTorqueRPM));
        else if (rpm < maxRPM)
            torque = Mathf.Lerp(powerTorque, 0f, (rpm - maxPowerRPM) / (maxRPM - maxPowerRPM));
        else
            torque = 0f;
        return torque * throttle;
    }

    /// <summary>Engine rpm in a gear at a road speed, for wheels of this radius.</summary>
    internal float RPMAt(int gearIndex, float speed, float wheelRadius)
    {
        return Mathf.Abs(speed) / wheelRadius * Mathf.Abs(gearRatios[gearIndex] * finalDriveRatio) * 60f / (2f * Mathf.PI);
    }
}
