using UnityEngine;

/// <summary>
/// Turned on while a tool is held up to be looked at (GameScript.ShowExamineTool): the mouse axes
/// turn the object about the world up axis and its own right axis.
/// </summary>
[System.Serializable]
public class RotateObjectByMouse : MonoBehaviour
{
	private float speed = 5f;

	public virtual void Update()
	{
		transform.Rotate(Vector3.up, -Input.GetAxis("Mouse X") * speed, Space.World);
		transform.Rotate(Vector3.right, Input.GetAxis("Mouse Y") * speed, Space.Self);
	}
}
