/*
 * Moves this object's local height up and down on a sine wave while horizontal or vertical input
 * is held, and holds it at the midpoint once input stops. With the global head-bob setting off,
 * Update returns at once and leaves the position as it is.
 */
using System;

using UnityEngine;



[System.Serializable]
public class CameraHeadbob : MonoBehaviour {
	private float timer;
	public float bobbingSpeed;
	public float bobbingAmount;
	public float midpoint;
	
	public CameraHeadbob() {
		this.bobbingSpeed = 0.18f;
		this.bobbingAmount = 0.2f;
		this.midpoint = 2f;
	}
	
	public virtual void Update() {
		if (!(GameSettings.headBob)) {
			return;
		}
		float num = 0;
		float axis = Input.GetAxis("Horizontal");
		float axis2 = Input.GetAxis("Vertical");
		if ((Mathf.Abs(axis) == 0) && (Mathf.Abs(axis2) == 0)) {
			timer = 0;
		}
		else {
			// The sine is read before the timer advances, so the first moving frame gives 0 and
			// stays at the midpoint. The next frame, with speed 0.18, gives sin(0.18) ≈ 0.179.
			num = Mathf.Sin(timer);
			timer = timer + bobbingSpeed;
			// Wrapping at 2π keeps the timer small without changing the sine it produces.
			if (timer > (6.2831855f)) {
				timer = timer - (6.2831855f);
			}
		}
		if ((float) (num) != 0) {
			float num2 = num*bobbingAmount;
			// The summed input sizes are clamped to 1, so partial input shrinks the bob. With 0.5
			// input and amount 0.2, the peak offset is 0.1 either side of the midpoint.
			float num3 = Mathf.Abs(axis) + Mathf.Abs(axis2);
			num3 = Mathf.Clamp(num3, 0, 1);
			num2 = num3*num2;
			float newValue = midpoint + num2;
			UnityEngine.Vector3 localPosition = transform.localPosition;
			localPosition.y = newValue;
			transform.localPosition = localPosition;
		}
		else {
			float value = midpoint;
			UnityEngine.Vector3 localPosition2 = transform.localPosition;
			localPosition2.y = value;
			transform.localPosition = localPosition2;
		}
	}
	
	public virtual void Main() {
	}
}
