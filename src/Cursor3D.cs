using UnityEngine;

/// <summary>
/// The game's cursor: where it points (screen centre, or the mouse in the free modes), whether it
/// is shown, and the "hold" of the left mouse button on one object. The hold counts while the
/// button stays down and the object under the cursor (its id, given each frame by Raycast) stays
/// the same; IsHold1 is true once, when the hold has lasted holdTime.
/// </summary>
[System.Serializable]
public class Cursor3D : MonoBehaviour
{
	private static Cursor3D m_Instance;

	private mouseMode mode = mouseMode.center;
	private bool hidden;
	private int hold1ID = -1;
	private float holdTimer;
	private bool holdDone;
	private float holdTime = 0.5f;

	public static Cursor3D Get()
	{
		if (m_Instance == null) m_Instance = (Cursor3D)FindObjectOfType(typeof(Cursor3D));
		return m_Instance;
	}

	public virtual void Start()
	{
		SwitchMouseMode(mode);
	}

	public virtual void SwitchMouseMode(mouseMode newMode)
	{
		mode = newMode;
		Screen.lockCursor = (mode == mouseMode.center);
		Screen.showCursor = (mode == mouseMode.freewin) && !hidden;
	}

	/// <summary>Screen point the cursor is at (for Camera.ScreenPointToRay).</summary>
	public virtual Vector3 GetPosition()
	{
		if (mode == mouseMode.center) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
		return Input.mousePosition;
	}

	public virtual void HideCursor()
	{
		hidden = true;
		Screen.showCursor = false;
	}

	public virtual void ShowCursor()
	{
		hidden = false;
		Screen.showCursor = (mode == mouseMode.freewin);
	}

	/// <summary>The object under the cursor (-1 = none); another id starts the hold again.</summary>
	public virtual void SetHold1ID(int id)
	{
		if (id == hold1ID) return;
		hold1ID = id;
		ResetHold();
	}

	/// <summary>True once, in the frame the hold is complete.</summary>
	public virtual bool IsHold1()
	{
		if (!holdDone && holdTimer >= holdTime)
		{
			holdDone = true;
			return true;
		}
		return false;
	}

	/// <summary>The button is being held on the current object.</summary>
	public virtual bool IsHolding1()
	{
		return holdTimer > 0;
	}

	public virtual void ResetHold()
	{
		holdTimer = 0;
		holdDone = false;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0))
			holdTimer += Time.deltaTime;
		else
			ResetHold();
	}
}
