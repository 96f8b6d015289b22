// Stand-in for the standard-assets CharacterMotor: the canControl switch that the game sets and reads, and walking (2 m/s) with the Horizontal/Vertical axes along the camera's level view.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public bool canControl = true;

    public void Update()
    {
        if (!canControl || Camera.main == null) return;
        Vector3 f = Camera.main.transform.forward, r = Camera.main.transform.right;
        f.y = 0; r.y = 0;
        transform.position += (f.normalized * Input.GetAxis("Vertical") + r.normalized * Input.GetAxis("Horizontal")) * 2f * Time.deltaTime;
    }
}
