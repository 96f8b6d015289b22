/*
 * On Awake, sets the popup list on this object to the entry that matches the current quality
 * level.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISetPopUp : MonoBehaviour
{
    private UIPopupList popup;

    public virtual void Awake()
    {
        popup = (UIPopupList)((Component)this).GetComponent(typeof(UIPopupList));
        int qualityLevel = QualitySettings.GetQualityLevel();
        // Quality levels 0 to 3 map to the four entry strings in order. For any other level, such
        // as 4, the popup keeps its existing selection.
        if (qualityLevel == 0)
        {
            popup.selection = "Niska";
        }
        else if (qualityLevel == 1)
        {
            popup.selection = "Średnia";
        }
        else if (qualityLevel == 2)
        {
            popup.selection = "Wysoka";
        }
        else if (qualityLevel == 3)
        {
            popup.selection = "Ultra";
        }
    }
}
