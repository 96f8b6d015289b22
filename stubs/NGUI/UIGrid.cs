// Stand-in for the NGUI interface kit (UIGrid, UITablePositioned): lay the children out in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// The active children in order, placed left to right, a cell of 200 each.
	public void Reposition()
	{
		int x = 0;
		foreach (Transform t in GridLayout.Children(transform))
			t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
	}
}

public class UITablePositioned : MonoBehaviour
{
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// The active children in a single column, top down, a cell of 200 each.
	public void Reposition()
	{
		int y = 0;
		foreach (Transform t in GridLayout.Children(transform))
			t.localPosition = new Vector3(0f, -200f * y++, t.localPosition.z);
	}
}

static class GridLayout
{
	public static List<Transform> Children(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}
}
