/*
 * Turns the object each frame to face away from the main camera, staying upright unless fullRotate
 * is set, and then adds a spin that grows over time.
 */
using UnityEngine;

public class LookAtCamBillboard : MonoBehaviour {

	public bool rotate;
	public Vector3 rotateVector;
	public bool fullRotate;
	public void Update () {
		
		Vector3 p = Camera.main.transform.position;
		// Using the object's own height for the camera point keeps the facing level, so the object
		// doesn't tilt up or down.
		if(!fullRotate)
			p.y = transform.position.y;
		 
		//Find out which way we should be facing
		Quaternion rotation = Quaternion.LookRotation( transform.position - p );
		
		// rotateVector is in degrees per second around the local axes: with (0, 90, 0), after 2
		// seconds the object is turned a further 180 degrees around y.
		rotation *= Quaternion.Euler(rotateVector * Time.time);
		 
		transform.rotation = rotation;
		 
	}
}
