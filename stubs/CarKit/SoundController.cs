// Stand-in for the car physics kit (SoundController): keeps the engine clips set on it; plays nothing.
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioClip engineThrottle;
    public AudioClip engineNoThrottle;
}
