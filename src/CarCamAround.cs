/*
 * Orbits the camera around a target at a fixed distance, turning 30 degrees a second from a start
 * of -45. It eases toward wantedHeight and looks at the ground point under the target. Without a
 * target, it makes an empty object at the origin and orbits that.
 */
using System;

using UnityEngine;



[System.Serializable]
public class CarCamAround : MonoBehaviour {
	public Transform target;
	public float distance;
	public float wantedHeight;
	private float heightDamping;
	private float rotationDamping;
	private Vector3 lastPos;
	private Vector3 currentVelocity;
	private float wantedRotationAngle;
	public float rot;
	
	public CarCamAround() {
		this.distance = 5f;
		this.wantedHeight = 1f;
		this.heightDamping = 2f;
		this.rotationDamping = 3f;
		this.lastPos = Vector3.zero;
		this.currentVelocity = Vector3.zero;
	}
	
	public virtual void LateUpdate() {
		GameObject gameObject;
		if (((bool) target) == false) {
			// The new object becomes the target, so this happens only while no target exists.
			gameObject = new GameObject();
			gameObject.transform.position = Vector3.zero;
			target = gameObject.transform;
		}
		Vector3 vector = (target.position - lastPos)/Time.deltaTime;
		vector.y = 0;
		lastPos = target.position;
		rot = rot + (Time.deltaTime);
		// rot counts elapsed seconds, so after 3 seconds the yaw is -45 - 90 = -135 degrees.
		wantedRotationAngle = -45 - rot*30;
		float y = transform.eulerAngles.y;
		float y2 = transform.position.y;
		y = wantedRotationAngle;
		y2 = Mathf.Lerp(y2, wantedHeight, heightDamping*Time.deltaTime);
		Quaternion lhs = Quaternion.Euler(0, y, 0);
		Vector3 b = target.position;
		b = b - ((lhs*Vector3.forward)*distance);
		b.y = y2;
		// A factor of deltaTime × 10 makes the camera trail the orbit point slightly instead of
		// snapping to it.
		transform.position = Vector3.Lerp(transform.position, b, Time.deltaTime*10);
		Vector3 worldPosition = target.position;
		worldPosition.y = 0;
		// Zeroing y aims the camera at ground level beneath the target, tilting it down from
		// wantedHeight.
		transform.LookAt(worldPosition);
	}
	
	public virtual void Main() {
	}
}
