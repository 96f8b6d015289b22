// Stand-in for the NGUI interface kit (UIGrid, UITablePositioned): lay the children out in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// Children in order (by name when sorted; inactive ones skipped when hideInactive), placed
	// left to right (Horizontal) or top to bottom (Vertical), maxPerLine to a line (0 = one line).
	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in GridLayout.Children(transform, sorted, hideInactive))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITablePositioned : MonoBehaviour
{
	public int columns = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// Children in rows of `columns` cells (0 = a single column), top down.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in GridLayout.Children(transform, sorted, hideInactive))
		{
			int col = columns > 0 ? i % columns : 0;
			int row = columns > 0 ? i / columns : i;
			t.localPosition = new Vector3(cellWidth * col, -cellHeight * row, t.localPosition.z);
			i++;
		}
	}
}

static class GridLayout
{
	public static List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}
