/*
 * Drives a skill unlock panel. Whenever the object is enabled, Reload reads the skill point count
 * and the unlock state of ids 0-3, 10-14 and 20-22 from GameScript. It enables some repair buttons
 * and marks each button with an ok or no sprite. Unlock(no) refuses with an error sound and
 * message when no points remain or the id is already unlocked. Otherwise it remembers the id and
 * opens a question window whose yes callback, UnlockYes, closes the window, unlocks that id and
 * reloads.
 */
using System;
using UnityEngine;

[Serializable]
public class ToolboxMenuGUIUpdate : MonoBehaviour
{
	/// <summary>
	/// Reload indexes general[0..3], repair[0..4] and examine[0..2], so these arrays need at least
	/// 4, 5 and 3 entries.
	/// </summary>
	public UIButton[] general;
	
	public UIButton[] repair;
	
	public UIButton[] examine;
	
	public UILabel pointLabel;
	
	/// <summary>
	/// Filled by Reload, so Unlock's check sees the count from the last enable or unlock.
	/// </summary>
	private int skillPoints;
	
	/// <summary>
	/// Carries the id from Unlock to the UnlockYes callback; a second Unlock before the answer
	/// replaces it.
	/// </summary>
	private int selectedUnlock;
	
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
				// The answer comes later through UnlockYes, which is why the id is stored before
				// the window opens.
				GameScript.Get().AskWindow("GUI_ToolboxQuestion", new UIEventListener.VoidDelegate(this.UnlockYes), true, false);
			}
		}
	}
	
	public virtual void UnlockYes(GameObject go)
	{
		GameScript.Get().CancelWindow(go);
		GameScript.Get().SetSkillUnLocks(selectedUnlock);
		// Re-reading points and unlock states makes the panel show whatever SetSkillUnLocks
		// changed.
		Reload();
	}
	
	public virtual void Reload()
	{
		skillPoints = GameScript.Get().GetSkillPoints();
		pointLabel.text = skillPoints.ToString();
		// repair[n+1] is enabled by id 10+n, so id 10 enables repair[1] and id 13 enables
		// repair[4]; repair[0] is not toggled here.
		if (GameScript.Get().GetSkillUnLocks(10))
		{
			repair[1].isEnabled = true;
		}
		else
		{
			repair[1].isEnabled = false;
		}
		if (GameScript.Get().GetSkillUnLocks(11))
		{
			repair[2].isEnabled = true;
		}
		else
		{
			repair[2].isEnabled = false;
		}
		if (GameScript.Get().GetSkillUnLocks(12))
		{
			repair[3].isEnabled = true;
		}
		else
		{
			repair[3].isEnabled = false;
		}
		if (GameScript.Get().GetSkillUnLocks(13))
		{
			repair[4].isEnabled = true;
		}
		else
		{
			repair[4].isEnabled = false;
		}
		// general[i] shows id i, repair[i] shows id 10+i and examine[i] shows id 20+i. For
		// example, unlocked id 12 sets repair[2] to ok and, through the block above, enables
		// repair[3].
		if (GameScript.Get().GetSkillUnLocks(0))
		{
			((UISprite)general[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)general[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(1))
		{
			((UISprite)general[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)general[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(2))
		{
			((UISprite)general[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)general[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(3))
		{
			((UISprite)general[3].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)general[3].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(10))
		{
			((UISprite)repair[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)repair[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(11))
		{
			((UISprite)repair[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)repair[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(12))
		{
			((UISprite)repair[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)repair[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(13))
		{
			((UISprite)repair[3].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)repair[3].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(14))
		{
			((UISprite)repair[4].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)repair[4].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(20))
		{
			((UISprite)examine[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)examine[0].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(21))
		{
			((UISprite)examine[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)examine[1].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
		if (GameScript.Get().GetSkillUnLocks(22))
		{
			((UISprite)examine[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "ok";
		}
		else
		{
			((UISprite)examine[2].transform.Find("Sprite").GetComponent(typeof(UISprite))).spriteName = "no";
		}
	}
	
	/// <summary>
	/// Refreshing on each enable keeps the panel current when it is reopened after points or
	/// unlocks changed.
	/// </summary>
	public virtual void OnEnable()
	{
		Reload();
	}
}
