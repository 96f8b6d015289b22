/*
 * Toggles between two camera components with the C key. Entering the mode2 camera mutes the listed
 * in-car audio sources, and returning to the mode1 camera sets them to 0.3.
 */
using System;
using UnityEngine;

[Serializable]
public partial class DriveCameraChange : MonoBehaviour
{
    public bool autoInit;
    private SmoothFollow mode1;
    private CamFixTo mode2;
    /// <summary>
    /// True while mode2 is active. SwitchCam reads it before flipping it, so from false the next
    /// switch enables mode2 and mutes the sources.
    /// </summary>
    private bool currentMode;
    public AudioSource[] muteSoundInCar;
    private SSAOPro ssao;
    
    public virtual void Awake()
    {
        // Init runs at Awake only when autoInit is set.
        if (autoInit)
            Init();
    }
    
    public virtual void SwitchCam()
    {
        if (currentMode)
            {
                int i = 0;
                AudioSource[] aud = muteSoundInCar;
                for (int i_9 = aud.Length; i < i_9; i++)
                {
                    aud[i].volume = 0.3f;
                }
                mode1.enabled = true;
                mode2.enabled = false;
            }
            else
            {
                int j = 0;
                AudioSource[] aud_0 = muteSoundInCar;
                for (int j_10 = aud_0.Length; j < j_10; j++)
                {
                    aud_0[j].volume = 0;
                }
                mode2.enabled = true;
                mode1.enabled = false;
            }
        currentMode = !currentMode;
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
            {
                SwitchCam();
            }
    }
    
    public virtual void Main()
    {
    }
}
