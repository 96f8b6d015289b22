// Stand-in for the NGUI interface kit (UIButton): a disabled button takes no clicks.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool mEnabled = true;

	// The button's collider carries the state, as the interface camera only hits enabled
	// colliders; an object without a collider keeps the state here.
	public bool isEnabled
	{
		get { Collider c = collider; return c != null ? c.enabled : mEnabled; }
		set { Collider c = collider; if (c != null) c.enabled = value; mEnabled = value; }
	}
}
