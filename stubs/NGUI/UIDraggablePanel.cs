// Stand-in for the NGUI interface kit (UIDraggablePanel): a scrolled panel; resetting scrolls back to where it started.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	bool mHasStart;
	Vector3 mStart;

	void Awake() { Remember(); }

	void Remember()
	{
		if (mHasStart) return;
		mStart = transform.localPosition;
		mHasStart = true;
	}

	// Back to the start of the list: the panel returns to its first position.
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStart;
	}

	// The game's own variant of ResetPosition, used for the repair list; same effect here.
	public void ResetDarek()
	{
		ResetPosition();
	}
}
