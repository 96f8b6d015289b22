/*
 * Drives a dyno scene for an already placed car. Update writes RPM, power and torque into UI
 * labels found by ConnectToDynoText and sets the roller sound pitch from RPM. FixedUpdate tilts
 * the car body about X in step with RPM. Both do nothing until inited is set. SetCarColor repaints
 * the body materials of the model.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PrepareCarForDynoTest : MonoBehaviour
{
    public Transform spawnPoint;
    public GameObject manualPlace;
    private GameObject prefabCar;
    private GameObject model;
    private GameObject car;
    private bool inited;
    private Drivetrain drivetrain;
    private CarController carController;
    public float pos;
    private Vector3 orgPos;
    public GameObject prefab;
    private UILabel rpm;
    private UILabel power;
    private UILabel torque;
    private UILabel maxPowerDiff;
    private UILabel maxPowerStock;
    private UILabel maxPowerTuned;
    private float maxTuned;
    private float maxStock;
    private float backUp_engineFrictionFactor;
    private UIButton buttonTest;
    private bool revUp;
    public Rotate fan;
    public AudioSource rollSfx;
    
    public void Init()
    {
    }
    
    /// <summary>
    /// Only the materials whose name, up to the first space, is "lakier" change. Alpha scales the
    /// gloss, reflection and _FrezPow values from their current values, so the scaling compounds:
    /// two calls with alpha 0.5 leave a quarter of the starting gloss.
    /// </summary>
    public void SetCarColor(Color color)
    {
        if (!model)
            return;
        Material[] components;
        // Only the direct children of model are visited, and each one is expected to have a
        // renderer.
        foreach (Transform t in (IEnumerable)model.transform)
        {
            components = t.renderer.materials;
            int i = 0;
            while (i < components.Length)
            {
                char[] separator = new char[]
                {
                    ' '
                };
                string[] names = components[i].name.Split(separator);
                if (names[0] == "lakier")
                {
                    Material component = (Material)components[i];
                    component.color = color;
                    
                    component.SetFloat("_Gloss", component.GetFloat("_Gloss") * color.a);
                    component.SetFloat("_Reflection", component.GetFloat("_Reflection") * color.a);
                    
                    component.SetFloat("_FrezPow", component.GetFloat("_FrezPow") * color.a);
                }
                i++;
            }
        }
    }
    
    /// <summary>
    /// The labels and button are looked up by child name under the scene object "Dyno". They must
    /// be found before Update can show values, because Update skips any label that is missing.
    /// </summary>
    public void ConnectToDynoText()
    {
        GameObject dyno = GameObject.Find("Dyno");
        rpm = (UILabel)dyno.transform.FindChild("speedLabel").GetComponent(typeof(UILabel));
        power = (UILabel)dyno.transform.FindChild("powerLabel").GetComponent(typeof(UILabel));
        torque = (UILabel)dyno.transform.FindChild("nmLabel").GetComponent(typeof(UILabel));
        buttonTest = (UIButton)dyno.transform.FindChild("ButtonTest").GetComponent(typeof(UIButton));
        maxPowerDiff = (UILabel)dyno.transform.FindChild("maxPowerDiffLabel").GetComponent(typeof(UILabel));
        maxPowerStock = (UILabel)dyno.transform.FindChild("maxPowerStockLabel").GetComponent(typeof(UILabel));
        maxPowerTuned = (UILabel)dyno.transform.FindChild("maxPowerTunedLabel").GetComponent(typeof(UILabel));
    }
    
    public void RunTest()
    {
    }
    
    // Update is called once per frame
    public void Update()
    {
        if (!inited)
            return;
        if ((bool)rpm)
            rpm.text = drivetrain.rpm.ToString("0");
        if ((bool)power)
            power.text = drivetrain.currentPower.ToString("0");
        if ((bool)torque)
            torque.text = drivetrain.CalcEngineTorque(1f, drivetrain.rpm).ToString("0");
        if ((bool)drivetrain)
        {
            // Pitch climbs from 0.5 at 0 RPM to 2.5 at 8000. Volume is 0.3 times the pitch,
            // clamped to between 0.2 and 1. At 4000 RPM, this gives a pitch of 1.5 and a volume of
            // 0.45.
            rollSfx.pitch = 0.5f + drivetrain.rpm / 8000f * 2f;
            rollSfx.volume = Mathf.Clamp(rollSfx.pitch * 0.3f, 0.2f, 1f);
        }
        // While revUp is set, full throttle is forced again every frame.
        if (revUp)
            carController.throttle = 1f;
    }
    
    public void FixedUpdate()
    {
        if (!inited)
            return;
        // The tilt in degrees grows with RPM above minRPM. With RPM 4000, minRPM 1000 and maxRPM
        // 8000, it is -(3000/8000)*2 = -0.75. Only the X angle is replaced; Y and Z are kept.
        float targetRotation = -((drivetrain.rpm - drivetrain.minRPM) / drivetrain.maxRPM) * 2f;
        Quaternion rr = car.rigidbody.rotation;
        Vector3 e = rr.eulerAngles;
        e.x = targetRotation;
        rr.eulerAngles = e;
        car.rigidbody.rotation = rr;
    }
}
