// Stand-in for the car physics kit (CarController): the axes "Vertical" (throttle, brake) and "Horizontal" (steer) move and turn the car; no other physics.
using UnityEngine;

/// <summary>
/// Each frame: throttle speeds the car up, brake slows it (and, once stopped, backs it up), steering
/// turns it in proportion to its speed. The car's transform is moved along its forward direction and
/// its Rigidbody is given the matching velocity. The gear is chosen automatically and the Drivetrain's
/// speed, gear, rpm and power are kept up to date.
/// </summary>
public class CarController : MonoBehaviour
{
    public float throttle;
    public float brake;
    public float steer;

    private const float acceleration = 4f;     // m/s² at full throttle
    private const float deceleration = 8f;     // m/s² at full brake
    private const float reverseSpeed = 5f;     // m/s
    private const float rolling = 0.3f;        // m/s² when coasting
    private const float turnRate = 45f;        // degrees/s at full steer, from 5 m/s up

    public virtual void Update()
    {
        float v = Input.GetAxis("Vertical");
        throttle = Mathf.Max(0f, v);
        brake = Mathf.Max(0f, -v);
        steer = Input.GetAxis("Horizontal");

        Drivetrain drivetrain = (Drivetrain)GetComponent(typeof(Drivetrain));
        float dt = Time.deltaTime;
        float speed = drivetrain ? drivetrain.velo : 0f;
        float topSpeed = TopSpeed(drivetrain);

        if (throttle > 0f && speed >= 0f)
            speed = Mathf.Min(topSpeed, speed + throttle * acceleration * dt);
        else if (brake > 0f && speed > 0.01f)
            speed = Mathf.Max(0f, speed - brake * deceleration * dt);
        else if (brake > 0f)
            speed = Mathf.Max(-reverseSpeed, speed - brake * acceleration * 0.5f * dt);
        else if (throttle > 0f)
            speed = Mathf.Min(0f, speed + throttle * deceleration * dt);
        else
            speed = Mathf.MoveTowards(speed, 0f, rolling * dt);

        float turn = steer * turnRate * Mathf.Clamp(speed / 5f, -1f, 1f) * dt;
        transform.Rotate(0f, turn, 0f);
        transform.position = transform.position + transform.forward * speed * dt;
        if (rigidbody)
            rigidbody.velocity = transform.forward * speed;

        if (drivetrain)
            UpdateDrivetrain(drivetrain, speed);
    }

    private float WheelRadius()
    {
        Wheel wheel = (Wheel)GetComponentInChildren(typeof(Wheel));
        return wheel && wheel.radius > 0f ? wheel.radius : 0.3f;
    }

    /// <summary>The speed at which the top gear reaches maxRPM.</summary>
    private float TopSpeed(Drivetrain drivetrain)
    {
        if (!drivetrain || drivetrain.gearRatios.Length <= drivetrain.neutral + 1)
            return 50f;
        float rpmPerMs = drivetrain.RPMAt(drivetrain.gearRatios.Length - 1, 1f, WheelRadius());
        return rpmPerMs > 0f ? drivetrain.maxRPM / rpmPerMs : 50f;
    }

    private void UpdateDrivetrain(Drivetrain drivetrain, float speed)
    {
        float radius = WheelRadius();
        drivetrain.velo = speed;
        int gear = drivetrain.neutral;
        if (speed < -0.01f)
            gear = drivetrain.neutral - 1;
        else if (speed > 0.01f || throttle > 0f)
        {
            // The lowest forward gear that keeps the engine below its power peak.
            gear = drivetrain.gearRatios.Length - 1;
            for (int g = drivetrain.neutral + 1; g < drivetrain.gearRatios.Length; g++)
            {
                if (drivetrain.RPMAt(g, speed, radius) <= drivetrain.maxPowerRPM)
                {
                    gear = g;
                    break;
                }
            }
        }
        if (gear < 0 || gear >= drivetrain.gearRatios.Length)
            gear = drivetrain.neutral;
        drivetrain.gear = gear;
        float rpm = drivetrain.RPMAt(gear, speed, radius);
        drivetrain.rpm = Mathf.Clamp(Mathf.Max(rpm, drivetrain.minRPM), 0f, drivetrain.maxRPM);
        drivetrain.currentPower = drivetrain.CalcEngineTorque(throttle, drivetrain.rpm) * drivetrain.rpm / 5252f;
    }
}
