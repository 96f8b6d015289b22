/*
 * Each frame, updates a dashboard from the assigned Drivetrain: a speed label in km/h, a needle
 * rotated about Z from engine rpm, and an optional gear label.
 */
using System;
using UnityEngine;

[Serializable]
public class DashBoardNGUI : MonoBehaviour
{
    public Transform RPMNeedle;
    public UILabel speedText;
    public UILabel gearText;
    public Drivetrain drivetrain;
    public float RPMFactor = 1;
    public float tachoMeterNeedleAngle;
    
    public virtual void Update()
    {
        if (!drivetrain)
            return;
        float speed = Mathf.Abs(drivetrain.velo);
        // Converts m/s to km/h, so velo 10 shows "36".
        float _speed = speed * 3.6f;
        speedText.text = _speed.ToString("0");
        object rpm = 0.0f;
        if (drivetrain)
            rpm = -drivetrain.rpm * (RPMFactor / 10) + tachoMeterNeedleAngle;
        RPMNeedle.transform.localRotation =
            Quaternion.Euler(RPMNeedle.transform.localEulerAngles.x, RPMNeedle.transform.localEulerAngles.y, (float) rpm);
        if (gearText != null)
        {
            // Gears below neutral show R and neutral shows N. Higher gears show their distance
            // from neutral, so neutral + 2 shows "2".
            if (drivetrain.gear < drivetrain.neutral)
                gearText.text = "R";
            else
            {
                if (drivetrain.gear == drivetrain.neutral)
                    gearText.text = "N";
                else
                    gearText.text = string.Empty + (drivetrain.gear - drivetrain.neutral);
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
