// Stand-in for the NGUI interface kit (UIPopupList): a list of items and the chosen one.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public float textScale = 0f;

	[SerializeField] string mSelection = "";

	// Any text is taken.
	public string selection
	{
		get { return mSelection; }
		set { mSelection = value; }
	}

	// Index of the selection among the items, -1 when it is none of them.
	public int GetItemIndex
	{
		get { return items.IndexOf(mSelection); }
	}

	// An index outside the items leaves the selection as it is.
	public void SetItemByIndex(int index)
	{
		if (index >= 0 && index < items.Count) selection = items[index];
	}
}
