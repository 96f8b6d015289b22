using UnityEngine;

/// <summary>
/// A bolt of a part, on layer 14. It can be worked only while its part is being taken off or put
/// on (SetWorking, from PartScript): held under the cursor (Raycast calls Action every frame the button
/// is down) it turns out, or in, over turnTime seconds, and then tells its part.
/// </summary>
public class MountObject : MonoBehaviour {
	public PartScript part; // the part it holds; unset: the nearest PartScript above it
	public float turnTime = 0.5f;
	public Vector3 outShift = new Vector3(0, 0, 0.02f); // where it stands when out, from its place
	public bool mouseOver; // set by Raycast each frame it is pointed at
	
	bool working;
	bool isOut;
	float progress;
	bool placeKept;
	Vector3 inPosition;
	
	public virtual void Awake()
	{
		if(collider) collider.enabled = false;
	}
	
	public virtual PartScript GetPart()
	{
		if(!part)
			for(Transform t = transform.parent; t != null && !part; t = t.parent)
				part = t.GetComponent(typeof(PartScript)) as PartScript;
		return part;
	}
	
	/// <summary>
	/// Its part starts (on) or ends (off) the bolt work; out says where the bolt stands now.
	/// Only a working bolt can be pointed at.
	/// </summary>
	public virtual void SetWorking(bool on, bool outState)
	{
		if(!placeKept)
		{
			inPosition = transform.localPosition;
			placeKept = true;
		}
		working = on;
		isOut = outState;
		progress = 0;
		transform.localPosition = isOut ? inPosition + outShift : inPosition;
		if(collider) collider.enabled = on;
	}
	
	public virtual bool IsOut()
	{
		return isOut;
	}
	
	/// <summary>
	/// Whether holding on it now does something: turning it out while the part comes off, in
	/// while it goes on.
	/// </summary>
	public virtual bool GetCanBeUnmount()
	{
		if(!working) return false;
		if(GameScript.Get().mode == gameMode.PartUnMount) return !isOut;
		if(GameScript.Get().mode == gameMode.PartMount) return isOut;
		return false;
	}
	
	public virtual void Action()
	{
		if(!GetCanBeUnmount()) return;
		progress += Time.deltaTime / turnTime;
		float p = Mathf.Clamp01(progress);
		transform.localPosition = inPosition + outShift * (isOut ? 1 - p : p);
		transform.Rotate(0, 0, (isOut ? 720 : -720) * Time.deltaTime);
		if(progress >= 1)
		{
			isOut = !isOut;
			progress = 0;
			GlobalData.Stats_Bolts++;
			GetPart().BoltDone();
			if(!isOut) GameScript.Get().PlaceBolt();
		}
		GameScript.Get().StartCoroutine(GameScript.Get().UnMountSFX3D(transform.position));
	}
}
