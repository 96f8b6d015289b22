// Stand-in for the standard-assets CharacterMotor: only the canControl switch that the game sets and reads.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public bool canControl = true;
}
