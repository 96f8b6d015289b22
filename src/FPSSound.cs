/*
 * Drives this object's AudioSource from the CharacterController's speed every frame. Two
 * coroutines also ramp the volume up or down, each guarded by its own flag, and each cancels the
 * other's flag when it starts.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FPSSound : MonoBehaviour
{
    private CharacterController characterController;
    public float maxVol;
    public bool fadingUp;
    public bool fadingDown;
    
    /// <summary>
    /// The default maxVol is full volume.
    /// </summary>
    public FPSSound()
    {
        maxVol = 1f;
    }
    
    public virtual void Start()
    {
        characterController = (CharacterController) GetComponent(typeof(CharacterController));
    }
    
    /// <summary>
    /// Exits if already fading up or already at maxVol. Otherwise it restarts from 0 and adds 5 per
    /// second, so a ramp to 1 takes about 0.2 s.
    /// </summary>
    public virtual IEnumerator FadeUp()
    {
        if (fadingUp)
        	yield break;
        if (audio.volume == maxVol)
        	yield break;
        audio.volume = 0;
        fadingUp = true;
        fadingDown = false;
        while (audio.volume < maxVol)
        {
            audio.volume = audio.volume + Time.deltaTime * 5;
            yield return null;
        }
        audio.volume = maxVol;
        fadingUp = false;
    }
    
    /// <summary>
    /// Exits if already fading down or already silent. It starts from maxVol and removes 20 per
    /// second, so a ramp from 1 takes about 0.05 s.
    /// </summary>
    public virtual IEnumerator FadeDown()
    {
        if (fadingDown)
        	yield break;
        if (audio.volume == 0)
        	yield break;
        audio.volume = maxVol;
        fadingDown = true;
        fadingUp = false;
        while (audio.volume > 0)
        {
            audio.volume = audio.volume - Time.deltaTime * 20;
            yield return null;
        }
        audio.volume = 0;
        fadingDown = false;
    }
    
    public virtual void Update()
    {
        // The squared speed is clamped to 0..1, so any speed of 1 m/s or more gives full maxVol.
        // For example, 0.5 m/s gives 0.25 * maxVol and a pitch of 0.575; pitch ranges from 0.5 to
        // 0.8.
        audio.volume = Mathf.Clamp01(characterController.velocity.sqrMagnitude) * maxVol;
        audio.pitch = 0.5f + Mathf.Clamp01(characterController.velocity.sqrMagnitude) * 0.3f;
    }
    
    public virtual void Main()
    {
    }
}
