/*
 * Animates pouring oil from a can while the left mouse button is held. A power value ramps between
 * 0 and 1 at one unit per second. It sets how far the can tilts and, above 0.4, plays sound, emits
 * particles and adds oil through carLoader.
 */
using System;
using UnityEngine;

[Serializable]
public class PuszkaWlewOleju : MonoBehaviour
{
    public CarLoader carLoader;
    public float power;
    public Transform puszka;
    public ParticleSystem emit;
    public ParticleSystem emitFull;
    private Quaternion fromRotation;
    
    public void Awake()
    {
        // The rest rotation is saved once; every tilt is built from it.
        fromRotation = puszka.localRotation;
    }
    
    // Update is called once per frame
    public void Update()
    {
        if (Input.GetMouseButton(0))
            power += Time.deltaTime;
        else
            power -= Time.deltaTime;
        // Holding the button for 0.4 seconds crosses the pour threshold below, and one second of
        // holding reaches full power.
        power = Mathf.Clamp01(power);
        Quaternion rotationToBe = default(Quaternion);
        // Below an oil level of 0.65, the can tilts to -40 degrees about Z; from 0.65 up, it tilts
        // to -20.
        if (!(carLoader.GetOilLevel() >= 0.65f))
            rotationToBe = fromRotation * Quaternion.Euler(new Vector3(0f, 0f, -40f));
        else
            rotationToBe = fromRotation * Quaternion.Euler(new Vector3(0f, 0f, -20f));
        if (!(power <= 0.4f))
        {
            if (!audio.isPlaying)
                audio.Play();
            emit.enableEmission = true;
            // Oil below 0.05 resets the oil condition to 1 before more oil is added.
            if (!(carLoader.GetOilLevel() >= 0.05f))
                carLoader.SetOilCondition(1f);
            if (!(carLoader.GetOilLevel() >= 0.65f))
            {
                // Below 0.65, the level rises by 0.1 per second, with a heavier stream. From 0.65
                // up, it rises by 0.06 per second. The second argument to AddOil uses a matching
                // rate.
                carLoader.AddOil(Time.deltaTime * 0.1f, Time.deltaTime * 0.05f);
                emit.emissionRate = 300f;
            }
            else
            {
                carLoader.AddOil(Time.deltaTime * 0.06f, Time.deltaTime * 0.003f);
                emit.emissionRate = 100f;
            }
            // The full-can effect starts only when the level is exactly 1.
            if (carLoader.GetOilLevel() == 1f)
                emitFull.enableEmission = true;
        }
        else
        {
            audio.Pause();
            emit.enableEmission = false;
            emitFull.enableEmission = false;
        }
        // The target rotation is blended from rest by power, and the can eases toward it at a rate
        // of 10 per second.
        puszka.localRotation = Quaternion.Lerp(puszka.localRotation, Quaternion.Lerp(fromRotation, rotationToBe, power), Time.deltaTime * 10f);
    }
}
