using UnityEngine;

/// <summary>
/// First-person look (GameScript.mouseLook): while readInput, the mouse axes turn this transform
/// (yaw and pitch, pitch limited). The turn is added to the current rotation, so a rotation set
/// from outside is kept. In photo mode the Q and E keys roll the view. Zoom narrows the main
/// camera's field of view. The head bob (CameraHeadbob) runs only while this look does, on foot.
/// </summary>
[System.Serializable]
public class MouseLook : MonoBehaviour
{
	public bool readInput = true;
	private float minimumY = -80f;
	private float maximumY = 80f;

	private bool photoMode;
	private float roll;
	private float orgFOV = 60f;
	private float targetFOV = 60f;
	private bool zooming;
	private Vector3 head; // the camera's place on the player; a fixed view or the orbit camera leaves it elsewhere
	private CameraHeadbob headBob;

	public virtual void Awake() { head = transform.localPosition; headBob = (CameraHeadbob)GetComponent(typeof(CameraHeadbob)); }

	public virtual void OnEnable() { transform.localPosition = head; headBob.enabled = true; }

	public virtual void OnDisable() { headBob.enabled = false; }

	public virtual void Start()
	{
		if (Camera.main) orgFOV = Camera.main.fieldOfView;
		targetFOV = orgFOV;
	}

	public virtual void SetPhotoMode(bool on)
	{
		photoMode = on;
		if (!on) roll = 0;
		Vector3 e = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(e.x, e.y, roll);
	}

	public virtual void Zoom(bool on)
	{
		if (on) targetFOV = 40f; else targetFOV = orgFOV;
		zooming = true;
	}

	public virtual float GetCameraRoll()
	{
		return roll;
	}

	public virtual void Update()
	{
		if (!readInput) return;
		float x = Input.GetAxis("Mouse X") * GameSettings.mouseSens * 0.4f;
		float y = Input.GetAxis("Mouse Y") * GameSettings.mouseSens * 0.4f * ((!GameSettings.invertMouse) ? 1 : (-1));
		float r = 0;
		if (photoMode)
		{
			if (Input.GetKey(KeyCode.Q)) r += 30f * Time.deltaTime;
			if (Input.GetKey(KeyCode.E)) r -= 30f * Time.deltaTime;
		}
		if (x == 0 && y == 0 && r == 0) return;
		roll += r;
		Vector3 e = transform.localEulerAngles;
		float pitch = e.x;
		if (pitch > 180f) pitch -= 360f;
		pitch = Mathf.Clamp(pitch - y, -maximumY, -minimumY);
		transform.localEulerAngles = new Vector3(pitch, e.y + x, roll);
	}

	public virtual void LateUpdate()
	{
		if (!zooming || !Camera.main) return;
		Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, targetFOV, Time.deltaTime * 10);
		if (Mathf.Abs(Camera.main.fieldOfView - targetFOV) < 0.1f)
		{
			Camera.main.fieldOfView = targetFOV;
			zooming = false;
		}
	}
}
