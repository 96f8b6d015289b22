// Stand-in for the NGUI interface kit (NGUITools): activation of interface trees and adding children.
using UnityEngine;

public static class NGUITools
{
	// Activating turns the object on; when all of its children are off, they are turned on too
	// (and so on down), so a panel kept off as a whole comes back complete. Deactivating turns
	// only the object itself off.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		int n = t.childCount;
		for (int i = 0; i < n; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < n; i++) Activate(t.GetChild(i));
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// A copy of the prefab under parent, at its origin, unrotated, unscaled, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
