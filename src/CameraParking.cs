/*
 * Follows a target from a fixed angle off its heading, easing the camera toward a point distance
 * units away at height 1.5 and turning it toward the target. When the head-bob setting is on,
 * noise adds a shake. It runs in LateUpdate and does nothing until a target is set.
 */
using System;

using UnityEngine;



[System.Serializable]
public class CameraParking : MonoBehaviour {
	public Transform target;
	public float distance;
	public float heightDamping;
	public float rotationDamping;
	public float lookY;
	private Vector3 lastPos;
	private Vector3 currentVelocity;
	private float wantedRotationAngle;
	
	public CameraParking() {
		this.distance = 10f;
		this.heightDamping = 2f;
		this.rotationDamping = 3f;
		this.lookY = 0.25f;
		this.lastPos = Vector3.zero;
		this.currentVelocity = Vector3.zero;
	}
	
	public virtual void LateUpdate() {
		if (((bool) target) == false) {
			return;
		}
		Vector3 vector = (target.position - lastPos)/Time.deltaTime;
		vector.y = 0;
		lastPos = target.position;
		wantedRotationAngle = -45;
		float num = 1.5f;
		float y = transform.eulerAngles.y;
		float y2 = transform.position.y;
		y = wantedRotationAngle;
		// Height first eases toward 1.5 by heightDamping × deltaTime of the gap, and the whole
		// position is eased again below, so height settles more slowly than yaw.
		y2 = Mathf.Lerp(y2, num, heightDamping*Time.deltaTime);
		// The yaw is the target's heading minus 200 degrees, and the offset is subtracted below.
		// This places the camera in front of the target, turned 20 degrees to one side.
		Quaternion lhs = Quaternion.Euler(0, target.rotation.eulerAngles.y - (180) - (20), 0);
		// The noise x and z, times 4, become degree offsets on the look yaw and pitch. Its y
		// shortens the distance by a tenth of its value.
		Vector3 vector2 = Vector3.Scale(HelpClass.Noise(0.1f), new Vector3(1, 1, 1));
		if (!(GameSettings.headBob)) {
			vector2 = Vector3.zero;
		}
		float x = vector2.x*4;
		float z = vector2.z*4;
		Vector3 b = target.position;
		b = b - ((lhs*Vector3.forward)*(distance - vector2.y*0.1f));
		b.y = y2;
		transform.position = Vector3.Lerp(transform.position, b, Time.deltaTime*5);
		Vector3 normalized = target.position;
		// The camera aims at the target's ground position raised to lookY, not at the target's own
		// height.
		normalized.y = lookY;
		float vector5 = vector2.y;
		Vector3 forward = normalized - transform.position;
		Quaternion quaternion = Quaternion.LookRotation(forward);
		// A factor of deltaTime × 4 closes about 0.067 of the remaining turn per frame at 60 fps.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(quaternion.eulerAngles.x + z, quaternion.eulerAngles.y + x, quaternion.eulerAngles.z), Time.deltaTime*4);
	}
	
	public virtual void Main() {
	}
}
