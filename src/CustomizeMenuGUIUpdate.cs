/*
 * Shows the garage customize screen: the skill points left, a value for each option label, and,
 * for eight customize slots, whether each slot's unlock is owned. Unlock checks the cached points
 * and whether the id is already owned, stores the id in selectedUnlock and opens a confirm window.
 * UnlockYes is that window's callback and applies the unlock. Next and Prev step one garage
 * material value up or down, refresh the screen, then apply the material to the garage. Reload
 * runs on OnEnable and after every change, so the widgets follow GameScript state.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomizeMenuGUIUpdate : MonoBehaviour
{
    public UIButton[] customizeButton;
    public UIButton[] nextButton;
    public UIButton[] prevButton;
    public UILabel[] optionLabel;
    public UILabel pointLabel;
    /// <summary>
    /// Cached by Reload. Unlock reads this cached copy, so it reflects the state at the last
    /// Reload.
    /// </summary>
    private int skillPoints;
    /// <summary>
    /// Carries the unlock id from Unlock to the UnlockYes callback. A second Unlock call before
    /// confirming overwrites it.
    /// </summary>
    private int selectedUnlock;

    /// <summary>
    /// no is an id as passed to GetSkillUnLocks. The call is refused with an error sound and
    /// message when points are exactly zero or the id is already owned. Otherwise nothing changes
    /// until the player confirms.
    /// </summary>
    public virtual void Unlock(int no)
    {
        if (skillPoints == 0)
            {
                GameScript.Get().PlayErrorSFX();
                GameScript.Get().InformationWindow("GUI_ToolboxNoPoints", false);
            }
            else
            {
                if (GameScript.Get().GetSkillUnLocks(no))
                {
                    GameScript.Get().PlayErrorSFX();
                    GameScript.Get().InformationWindow("GUI_ToolboxAlreadyEnabled", false);
                }
                else
                {
                    selectedUnlock = no;
                    // Nothing is unlocked here; SetSkillUnLocks runs only if UnlockYes fires.
                    GameScript.Get().AskWindow("GUI_ToolboxQuestion", new UIEventListener.VoidDelegate(UnlockYes), true, false);
                }
            }
    }

    public virtual void UnlockYes(GameObject go)
    {
        // The window is closed first. Reload then redraws the points label and the slot states.
        GameScript.Get().CancelWindow(go);
        GameScript.Get().SetSkillUnLocks(selectedUnlock);
        Reload();
    }

    /// <summary>
    /// no selects both the material value passed to GameScript and the one GarageLook applies. The
    /// value is not range-checked here. Reload runs before ApplyGarageMaterial, so the label
    /// already shows the new value.
    /// </summary>
    public virtual void Next(int no)
    {
        GameScript.Get().AddGarageCustomMaterials(no, 1);
        Reload();
        GarageLook.Get().ApplyGarageMaterial(no);
    }

    public virtual void Prev(int no)
    {
        // Same as Next with a step of -1.
        GameScript.Get().AddGarageCustomMaterials(no, - 1);
        Reload();
        GarageLook.Get().ApplyGarageMaterial(no);
    }

    public virtual void Reload()
    {
        // Refreshed first because Unlock decides on this cached value.
        skillPoints = GameScript.Get().GetSkillPoints();
        pointLabel.text = System.Convert.ToString(skillPoints);
        // i pairs label k with GetGarageCustomMaterials(k). optionLabel must therefore be ordered
        // by material slot, starting at 0.
        int i = 0;
        foreach (UILabel it in optionLabel)
        {
            // The localized Customize_Option text is a format string. For example, a value of 3
            // replaces {0} with "3".
            it.text = System.String.Format(Localization.instance.Get("Customize_Option"), System.Convert.ToString(GameScript.Get().GetGarageCustomMaterials(i)));
            i++;
        }
        // Slots 0 to 7 check unlock ids 4, 5, 6, 7, 8, 9, 25 and 26. An owned slot shows the "ok"
        // sprite and enables both arrows; otherwise it shows "no" and disables them.
        // customizeButton, nextButton and prevButton each need at least eight entries, and each
        // customize button needs a child named Sprite with a UISprite.
        if (GameScript.Get().GetSkillUnLocks(4))
        {
            ((UISprite)customizeButton[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[0].isEnabled = true;
            prevButton[0].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[0].isEnabled = false;
            prevButton[0].isEnabled = false;
        }
        if (GameScript.Get().GetSkillUnLocks(5))
        {
            ((UISprite)customizeButton[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[1].isEnabled = true;
            prevButton[1].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[1].isEnabled = false;
            prevButton[1].isEnabled = false;
        }
        if (GameScript.Get().GetSkillUnLocks(6))
        {
            ((UISprite)customizeButton[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[2].isEnabled = true;
            prevButton[2].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[2].isEnabled = false;
            prevButton[2].isEnabled = false;
        }
        if (GameScript.Get().GetSkillUnLocks(7))
        {
            ((UISprite)customizeButton[3].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[3].isEnabled = true;
            prevButton[3].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[3].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[3].isEnabled = false;
            prevButton[3].isEnabled = false;
        }
        if (GameScript.Get().GetSkillUnLocks(8))
        {
            ((UISprite)customizeButton[4].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[4].isEnabled = true;
            prevButton[4].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[4].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[4].isEnabled = false;
            prevButton[4].isEnabled = false;
        }
        if (GameScript.Get().GetSkillUnLocks(9))
        {
            ((UISprite)customizeButton[5].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[5].isEnabled = true;
            prevButton[5].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[5].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[5].isEnabled = false;
            prevButton[5].isEnabled = false;
        }
        // The ids are not contiguous: slots 6 and 7 use 25 and 26.
        if (GameScript.Get().GetSkillUnLocks(25))
        {
            ((UISprite)customizeButton[6].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[6].isEnabled = true;
            prevButton[6].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[6].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[6].isEnabled = false;
            prevButton[6].isEnabled = false;
        }
        if (GameScript.Get().GetSkillUnLocks(26))
        {
            ((UISprite)customizeButton[7].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
            nextButton[7].isEnabled = true;
            prevButton[7].isEnabled = true;
        }
        else
        {
            ((UISprite)customizeButton[7].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
            nextButton[7].isEnabled = false;
            prevButton[7].isEnabled = false;
        }
    }
    
    /// <summary>
    /// Re-reads all state each time the menu becomes active.
    /// </summary>
    public virtual void OnEnable()
    {
        Reload();
    }
    
    public virtual void Main()
    {
    }
}
