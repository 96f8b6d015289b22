using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trigger over a garage place: objectsInside counts the colliders inside it, so that a car is
/// not brought in while something stands there. A destroyed object gets no exit, so only live
/// ones count.
/// </summary>
[System.Serializable]
public class LifterBlocker : MonoBehaviour
{
	List<Collider> inside = new List<Collider>();

	public int objectsInside { get { inside.RemoveAll(c => c == null); return inside.Count; } }

	public virtual void OnTriggerEnter(Collider other)
	{
		inside.Add(other);
	}

	public virtual void OnTriggerExit(Collider other)
	{
		inside.Remove(other);
	}
}
