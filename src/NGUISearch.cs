/*
 * Filters the InventoryItem children of a table by a case-insensitive substring of their names. An
 * empty search shows every item. After the filter it waits for the end of the frame, then
 * repositions the table and resets the draggable panel on the table's parent. The lowered search
 * is kept in lastSearch, and OnEnable runs it again when useLastSearch is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NGUISearch : MonoBehaviour
{
    public UITablePositioned uitable;

    public UILabel inputLabel;

    public bool useLastSearch;

    private string lastSearch;

    public NGUISearch()
    {
        lastSearch = string.Empty;
    }

    public virtual IEnumerator SearchFor(string search)
    {
        if ((bool)uitable)
        {
            search = search.ToLower();
            // The search is stored already lowercased, so a replay from OnEnable matches the same
            // way.
            lastSearch = search;
            // Passing true includes inactive children, so items hidden by an earlier search can be
            // shown again.
            Component[] items = ((Component)uitable).GetComponentsInChildren(typeof(InventoryItem), true);
            int i = 0;
            int count = items.Length;
            while (i < count)
            {
                // Every item is hidden first and turned back on only if it matches. For example, a
                // search for "bolt" shows an item named "Bolt_M8".
                NGUITools.SetActive(((Component)(InventoryItem)items[i]).gameObject, false);
                string itemName = ((InventoryItem)items[i]).name.ToLower();
                if (search == string.Empty)
                {
                    NGUITools.SetActive(((Component)(InventoryItem)items[i]).gameObject, true);
                }
                else if (itemName.Contains(search))
                {
                    NGUITools.SetActive(((Component)(InventoryItem)items[i]).gameObject, true);
                }
                i++;
            }
            // Repositioning waits until the end of the frame, after this frame's activation
            // changes are made.
            yield return new WaitForEndOfFrame();
            uitable.Reposition();
            ((UIDraggablePanel)((Component)((Component)uitable).transform.parent).GetComponent(typeof(UIDraggablePanel))).ResetPosition();
            // A search containing "_cat", such as "engine_cat", or an empty search clears the
            // input label text.
            if (search.Contains("_cat") || search == string.Empty)
            {
                inputLabel.text = string.Empty;
            }
        }
    }

    public virtual void OnEnable()
    {
        if (useLastSearch && lastSearch != string.Empty)
        {
            StartCoroutine_Auto(SearchFor(lastSearch));
        }
    }
}
