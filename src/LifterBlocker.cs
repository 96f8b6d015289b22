using UnityEngine;

/// <summary>
/// A trigger over a garage place: objectsInside counts the colliders inside it, so that a car is
/// not brought in while something stands there.
/// </summary>
[System.Serializable]
public class LifterBlocker : MonoBehaviour
{
	public int objectsInside;

	public virtual void OnTriggerEnter(Collider other)
	{
		objectsInside++;
	}

	public virtual void OnTriggerExit(Collider other)
	{
		objectsInside--;
	}
}
