/*
 * Removes this object's audio component on startup when ambient sound is turned off in the game
 * settings.
 */
using UnityEngine;

public class AmbientSetter : MonoBehaviour {
    void Awake()
    {
        //if ambientSounds are off
        if(!GameSettings.audioAmbient && audio)
        {
            Destroy(audio);
        }
    }
}
