/*
 * SetTime clamps the time to the range 0 to 1, tints every assigned light from black to white by
 * that value, and sets the skybox "skyblend" to one minus the time.
 */
using System;
using UnityEngine;

[Serializable]
public class NighDayController : MonoBehaviour
{
    public float time;

    public Light[] lights;

    public virtual void SetTime(float _time)
    {
        time = Mathf.Clamp01(_time);
        {
            Light[] allLights = lights;
            int i = 0;
            for (int count = allLights.Length; 
                i < count; 
                i++)
            {
                Light light = allLights[i];
                // At time 0 the lights are black, at 0.5 mid grey, and at 1 white.
                light.color = Color.Lerp(
                        Color.black, 
                        Color.white, 
                        time);
            }
        }

        // skyblend moves opposite to time, so time 0.25 gives a blend of 0.75.
        RenderSettings.skybox.SetFloat("skyblend", Mathf.Lerp((float)1, (float)0, time));
    }
}
