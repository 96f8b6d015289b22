/*
 * Switches the game between part mount and unmount modes, points the maxCam camera at the chosen
 * part, and toggles player movement through characterMotor. The cleanup and preparation methods
 * walk every PartScript under the root of IOMouseOverCarLoader, so that loader must be set before
 * they are called. Undo methods reverse half-done mount or unmount work, while PrepareItemsToMount
 * decides which unmounted parts to show.
 */
using UnityEngine;

public partial class GameScript : MonoBehaviour
{
	public gameMode mode;
	
	CharacterMotor characterMotor;
	Transform UnmountModeCameraTarget;
	CarLoader IOMouseOverCarLoader; // na który samochód patrzy mouseover
	maxCamera maxCam;

	bool blockModeChange;
	
	public virtual void CharacterControl(bool b)
	{
		if(characterMotor)
			characterMotor.canControl = b;
	}
	
	public virtual bool GetCharacterControl()
	{
		return characterMotor.canControl;
	}
	
	public virtual void SetLayerRecursively(GameObject obj, int newLayer)
	{
		obj.layer = newLayer;
		
		// Each child passes the new layer on to its own children.
		foreach (Transform tr in obj.transform) 
		{
			SetLayerRecursively(tr.gameObject, newLayer);
		}
	}
	
	public virtual void SelectToMount(PartScript target, float zoom)
	{
		mode = gameMode.PartMount;
		maxCam.ChangeTarget(target.transform);
		if(GameSettings.zoomOnParts)
			maxCam.SetDistance(zoom);
	}
	
	public virtual void SelectToUnMount(PartScript target, float zoom)
	{
		mode = gameMode.PartUnMount;
		maxCam.ChangeTarget(target.transform);
		if(GameSettings.zoomOnParts)
			maxCam.SetDistance(zoom);
	}
	
	public virtual void FocusCameraOn(Transform tr)
	{
		// The material sound plays only when the focus moves to a different transform, so
		// refocusing on the current target stays silent.
		if(UnmountModeCameraTarget != tr)
			PlayMaterialSFX();
		
		UnmountModeCameraTarget = tr;
		maxCam.ChangeTarget(UnmountModeCameraTarget);
	}
	
	public virtual void FocusOnPart(PartScript part)
	{
		if(part)
			FocusCameraOn(part.transform);
	}
	
	public virtual void BlockModeChange(bool b)
	{
		blockModeChange = b;
	}
	
	public virtual void CleanUnfinishedUnMount()
	{
		Component[] TAB = IOMouseOverCarLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
		PartScript PA;
		foreach (PartScript PA_PF_NESTED in TAB) { PA = (PartScript)PA_PF_NESTED;
			PA.UndoUnMounting();
		}
	}

	public virtual void CleanUnfinishedMount()
	{
		Component[] TAB = IOMouseOverCarLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
		PartScript PA;
		foreach (PartScript PA_PF_NESTED in TAB) { PA = (PartScript)PA_PF_NESTED;
			PA.UndoMounting();
		}
	}

	public virtual int PrepareItemsToMount()
	{
		
		int count = 0;
		
		Component[] TAB = IOMouseOverCarLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
		PartScript PA;
		foreach (PartScript PA_PF_NESTED in TAB) { PA = (PartScript)PA_PF_NESTED;
			// Only unmounted parts on these two layers are counted or considered for showing.
			if(PA.gameObject.layer == 26 || PA.gameObject.layer == 16)
				if(PA.IsUnmounted())
				{
				
					// The count includes parts that stay hidden because a blocker is still
					// unmounted.
					count++;
					// show right away when nothing can block it
					if (PA.unblockOnUnmount.Length == 0 && PA.unblockOnUnmountName.Length == 0)
						PA.Show();
				
					// check the blocking parts
					bool canShow = true;
					PartScript p;
					foreach (PartScript p_PF_NESTED in PA.unblockOnUnmount) { p = (PartScript)p_PF_NESTED;
						if(p.IsUnmounted()) canShow = false;
					}
				
					// search by name
					foreach (string name in PA.unblockOnUnmountName)
					{
						PartScript tmp = PA.LookForPart(name);
						// A name that resolves to no part does not block showing.
						if(tmp != null && tmp.IsUnmounted())
							canShow = false;
					}
				
					if(canShow)
						PA.Show();
				}
		}
		// For example, three unmounted parts on those layers, one with an unmounted blocker,
		// return 3 while only two are shown.
		return count;
	}

	public virtual void Main() {}
}
