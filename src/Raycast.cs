/*
 * Each frame, Update can first set depth-of-field focus from a ray along the main camera's view.
 * It then reads the GameScript mode and turns it into mouse interaction. Garage modes cast from
 * the view center to pick InteractiveObjects. Part modes sphere-cast from the Cursor3D position to
 * pick PartScript or MountObject colliders. Hovered targets are reported to GameScript, Inventory
 * and Cursor3D, and Cursor3D's hold state, bound to the target's instance ID, decides when a press
 * becomes an action. The ray and hit fields are reused by every cast.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Raycast : MonoBehaviour
{
	/// <summary>
	/// When set, autofocus still runs but all mouse interaction is skipped.
	/// </summary>
	public bool blocked;

	public bool autoFocus;

	/// <summary>
	/// Passed to HelpClass.FloatGoTo on every eased focus step.
	/// </summary>
	public float autoFocusTime;

	public LayerMask autoFocusLayerMask;

	/// <summary>
	/// When set, the whole autofocus block is skipped.
	/// </summary>
	public bool autoFocusMaxBlur;

	private DepthOfFieldScatter dofComponent;

	private DepthOfField34 dofComponentAlt;

	private bool prevMB0;

	private Ray ray;

	private RaycastHit hit;

	public Raycast()
	{
		this.autoFocusTime = 10f;
	}

	/// <summary>
	/// Prefers the scatter component, falls back to DepthOfField34, and returns 0 when neither
	/// exists.
	/// </summary>
	public virtual float GetFocalSize()
	{
		return (!(bool)this.dofComponent) ? ((!(bool)this.dofComponentAlt) ? 0f : this.dofComponentAlt.focalSize) : this.dofComponent.focalSize;
	}

	public virtual void SetFocalSize(float i)
	{
		// The lower bound keeps 10f / i below finite.
		i = Mathf.Clamp(i, 0.001f, 20f);
		if ((bool)this.dofComponent)
		{
			this.dofComponent.focalSize = i;
		}
		if ((bool)this.dofComponentAlt)
		{
			this.dofComponentAlt.focalSize = i;
			// Spread shrinks as size grows: i = 5 gives 0.1 × 10 / 5 = 0.2, i = 20 gives 0.05, and
			// i = 1 gives 1.0, which the next line clamps to 0.8.
			this.dofComponentAlt.maxBlurSpread = 0.1f * (10f / i * 1f);
			this.dofComponentAlt.maxBlurSpread = Mathf.Clamp(this.dofComponentAlt.maxBlurSpread, 0f, 0.8f);
		}
	}

	public virtual void Awake()
	{
		// Either component may be missing, so every later use checks it first.
		this.dofComponent = (DepthOfFieldScatter)((Component)Camera.main).GetComponent(typeof(DepthOfFieldScatter));
		this.dofComponentAlt = (DepthOfField34)((Component)Camera.main).GetComponent(typeof(DepthOfField34));
	}

	public virtual void Update()
	{
		if (this.autoFocus)
		{
			if (!this.autoFocusMaxBlur)
			{
				// In these modes focus tracks whatever the center ray hits within 100 units; on a
				// miss focus stays as it was.
				if (GameScript.Get().mode == gameMode.Garage || GameScript.Get().mode == gameMode.GarageAssemble || GameScript.Get().mode == gameMode.None || GameScript.Get().mode == gameMode.Interior || GameScript.Get().mode == gameMode.PathTest || GameScript.Get().mode == gameMode.PaintShop)
				{
					this.ray = new Ray(((Component)Camera.main).transform.position, ((Component)Camera.main).transform.forward);
					if (Physics.Raycast(this.ray, out this.hit, 100f))
					{
						if ((bool)this.dofComponent)
						{
							// The current distance, hit distance and autoFocusTime go through
							// HelpClass.FloatGoTo, and the result is clamped to 0..100.
							this.dofComponent.focalLength = Mathf.Clamp(HelpClass.FloatGoTo(this.dofComponent.focalLength, this.hit.distance, this.autoFocusTime), 0f, 100f);
							this.dofComponent.focalSize = 0.2f;
						}
						if ((bool)this.dofComponentAlt)
						{
							this.dofComponentAlt.focalPoint = Mathf.Clamp(HelpClass.FloatGoTo(this.dofComponentAlt.focalPoint, this.hit.distance, this.autoFocusTime), 0f, 100f);
							this.dofComponentAlt.focalSize = 10f;
							this.dofComponentAlt.maxBlurSpread = 0.2f;
						}
					}
				}
				else if (GameScript.Get().mode == gameMode.PhotoMode)
				{
					this.ray = new Ray(((Component)Camera.main).transform.position, ((Component)Camera.main).transform.forward);
					if (Physics.Raycast(this.ray, out this.hit, 100f))
					{
						if ((bool)this.dofComponent)
						{
							// Photo mode sets the hit distance directly, without FloatGoTo.
							this.dofComponent.focalLength = Mathf.Clamp(this.hit.distance, 0f, 100f);
						}
						if ((bool)this.dofComponentAlt)
						{
							this.dofComponentAlt.focalPoint = Mathf.Clamp(this.hit.distance, 0f, 100f);
						}
					}
					// Cleared even on a miss, so photo mode focuses once and autofocus stays off
					// until something sets it again.
					this.autoFocus = false;
				}
				else
				{
					// In any other mode the focus targets are fixed near values: 0.25 for the
					// scatter component and 0.5 for DepthOfField34.
					if ((bool)this.dofComponent)
					{
						this.dofComponent.focalLength = Mathf.Clamp(HelpClass.FloatGoTo(this.dofComponent.focalLength, 0.25f, this.autoFocusTime), 0f, 100f);
						this.dofComponent.focalSize = 0.2f;
					}
					if ((bool)this.dofComponentAlt)
					{
						this.dofComponentAlt.focalPoint = Mathf.Clamp(HelpClass.FloatGoTo(this.dofComponentAlt.focalPoint, 0.5f, this.autoFocusTime), 0f, 100f);
						this.dofComponentAlt.focalSize = 5f;
						this.dofComponentAlt.maxBlurSpread = 0.2f;
					}
				}
			}
		}
		// Autofocus has already run by this point, so pause, blocked or a held oil bin stop only
		// the interaction below.
		if (GameScript.Get().pause || this.blocked || GameScript.Get().GetHaveOilBin())
		{
			return;
		}
		PartScript partScript = null;
		InteractiveObject interactiveObject = null;
		if (GameScript.Get().mode == gameMode.Garage)
		{
			this.ray = new Ray(((Component)Camera.main).transform.position, ((Component)Camera.main).transform.forward);
			// Reach is 4 units along the view center, filtered by a layer mask.
			if (Physics.Raycast(this.ray, out this.hit, 4f, -353574917))
			{
				interactiveObject = (InteractiveObject)((Component)this.hit.collider).GetComponent(typeof(InteractiveObject));
				// The object must exist, be enabled and have on set; otherwise the GameScript
				// hover is cleared.
				if ((bool)interactiveObject && ((Behaviour)interactiveObject).enabled && interactiveObject.on)
				{
					// distanceMod shortens reach, so 0.5 accepts only hits within 2 units.
					// Returning here leaves the previous hover state as it was.
					if (this.hit.distance > 4f * interactiveObject.distanceMod)
					{
						return;
					}
					interactiveObject.SetMouseOver(true);
					// Binding the hold to this instance ID lets Cursor3D track a press-and-hold on
					// it; -1 on a miss unbinds it.
					Cursor3D.Get().SetHold1ID(((UnityEngine.Object)interactiveObject).GetInstanceID());
					GameScript.Get().SetIOMouseOver(((Component)this.hit.collider).gameObject, interactiveObject.type, interactiveObject);
					if (Input.GetMouseButtonDown(0))
					{
						// A fresh click fires ClickIO(0) and drops the highlight; a completed hold
						// fires ClickIO(1).
						GameScript.Get().ClickIO(0);
						interactiveObject.SetMouseOver(false);
					}
					if (Cursor3D.Get().IsHold1())
					{
						GameScript.Get().ClickIO(1);
					}
				}
				else
				{
					GameScript.Get().SetIOMouseOverNull();
				}
			}
			else
			{
				GameScript.Get().SetIOMouseOverNull();
				Cursor3D.Get().SetHold1ID(-1);
			}
		}
		else if (GameScript.Get().mode == gameMode.GarageAssemble)
		{
			this.ray = new Ray(((Component)Camera.main).transform.position, ((Component)Camera.main).transform.forward);
			if (Physics.Raycast(this.ray, out this.hit, 4f, 1024))
			{
				interactiveObject = (InteractiveObject)((Component)this.hit.collider).GetComponent(typeof(InteractiveObject));
				if ((bool)interactiveObject)
				{
					GameScript.Get().SetIOMouseOver(((Component)this.hit.collider).gameObject, interactiveObject.type, interactiveObject);
					carPart ioMouseOverCarLoader = GameScript.Get().GetIOMouseOverCarLoader();
					// Highlight and hold only apply when the hovered object's carPart exists and
					// is unmounted; otherwise the object is only reported as hovered.
					if (ioMouseOverCarLoader != null && ioMouseOverCarLoader.unmounted)
					{
						interactiveObject.SetMouseOver(true);
						Cursor3D.Get().SetHold1ID(((UnityEngine.Object)interactiveObject).GetInstanceID());
						if (Cursor3D.Get().IsHold1())
						{
							GameScript.Get().ClickIO(1);
						}
					}
				}
				else
				{
					GameScript.Get().SetIOMouseOverNull();
				}
			}
			else
			{
				GameScript.Get().SetIOMouseOverNull();
				Cursor3D.Get().SetHold1ID(-1);
			}
		}
		else if (GameScript.Get().mode == gameMode.PartSelect)
		{
			// Part modes aim from the cursor's screen position with a 0.005-radius sphere reaching
			// 2 units.
			this.ray = Camera.main.ScreenPointToRay(Cursor3D.Get().GetPosition());
			if (Physics.SphereCast(this.ray, 0.005f, out this.hit, 2f, 65536))
			{
				partScript = (PartScript)((Component)this.hit.collider).gameObject.GetComponent(typeof(PartScript));
				// Only mounted parts react in this mode.
				if ((bool)partScript && !partScript.IsUnmounted())
				{
					partScript.MouseOver();
					Cursor3D.Get().SetHold1ID(((UnityEngine.Object)partScript).GetInstanceID());
					Inventory.Get().SetMouseOver(partScript.GetIDWithTuned(), partScript.GetShowCondition());
					GameScript.Get().SetPartMouseOver(partScript);
					// On accessible parts a click calls FocusOnPart and a completed hold unmounts
					// the part; on inaccessible parts any hold is cancelled.
					if (GameScript.Get().IsPartAccessible(partScript.GetID()))
					{
						if (Input.GetMouseButtonDown(0))
						{
							GameScript.Get().FocusOnPart(partScript);
						}
						if (Cursor3D.Get().IsHold1())
						{
							partScript.ActionUnMount();
						}
					}
					else
					{
						Cursor3D.Get().ResetHold();
					}
				}
			}
			else
			{
				// On a miss, Inventory hover is cleared with ID -1 and condition -1, along with
				// the part hover and the hold binding.
				Inventory.Get().SetMouseOver(-1, -1f);
				GameScript.Get().SetPartMouseOver((PartScript)null);
				Cursor3D.Get().SetHold1ID(-1);
			}
		}
		else if (GameScript.Get().mode == gameMode.ExamineCondition && !GameScript.Get().IsOrderMenuOn())
		{
			this.ray = Camera.main.ScreenPointToRay(Cursor3D.Get().GetPosition());
			if (Physics.SphereCast(this.ray, 0.005f, out this.hit, 2f, 65536))
			{
				partScript = (PartScript)((Component)this.hit.collider).gameObject.GetComponent(typeof(PartScript));
				if ((bool)partScript)
				{
					partScript.MouseOver();
					Cursor3D.Get().SetHold1ID(((UnityEngine.Object)partScript).GetInstanceID());
					Inventory.Get().SetMouseOver(partScript.GetIDWithTuned(), partScript.GetShowCondition());
					GameScript.Get().SetPartMouseOver(partScript);
					if (GameScript.Get().IsPartAccessible(partScript.GetID()))
					{
						if (Input.GetMouseButtonDown(0))
						{
							GameScript.Get().FocusOnPart(partScript);
						}
						// Only examine groups 0, 20 and 40 can be examined by holding; for other
						// groups an in-progress hold plays the error sound and is cancelled.
						if (Inventory.Get().GetItemExamineGroup(partScript.GetID()) == 0 || Inventory.Get().GetItemExamineGroup(partScript.GetID()) == 20 || Inventory.Get().GetItemExamineGroup(partScript.GetID()) == 40)
						{
							if (Cursor3D.Get().IsHold1())
							{
								partScript.Examine(false);
							}
						}
						else if (Cursor3D.Get().IsHolding1())
						{
							GameScript.Get().PlayErrorSFX();
							Cursor3D.Get().ResetHold();
						}
					}
					else
					{
						Cursor3D.Get().ResetHold();
					}
				}
			}
			else
			{
				Inventory.Get().SetMouseOver(-1, -1f);
				GameScript.Get().SetPartMouseOver((PartScript)null);
				Cursor3D.Get().SetHold1ID(-1);
			}
		}
		else if (GameScript.Get().mode == gameMode.PartSelectMount)
		{
			this.ray = Camera.main.ScreenPointToRay(Cursor3D.Get().GetPosition());
			if (Physics.SphereCast(this.ray, 0.005f, out this.hit, 2f, 65536))
			{
				partScript = (PartScript)((Component)this.hit.collider).gameObject.GetComponent(typeof(PartScript));
				if ((bool)partScript)
				{
					partScript.MouseOver();
					Cursor3D.Get().SetHold1ID(((UnityEngine.Object)partScript).GetInstanceID());
					Inventory.Get().SetMouseOver(partScript.GetIDWithTuned(), partScript.GetShowCondition());
					GameScript.Get().SetPartMouseOver(partScript);
					if (GameScript.Get().IsPartAccessible(partScript.GetID()))
					{
						if (Input.GetMouseButtonDown(0))
						{
							GameScript.Get().FocusOnPart(partScript);
						}
						if (Cursor3D.Get().IsHold1())
						{
							// The coroutine runs on this component, so it stops if this object is
							// deactivated or destroyed.
							base.StartCoroutine_Auto(partScript.ActionMount());
						}
					}
					else
					{
						Cursor3D.Get().ResetHold();
					}
				}
			}
			else
			{
				Inventory.Get().SetMouseOver(-1, -1f);
				GameScript.Get().SetPartMouseOver((PartScript)null);
			}
		}
		else if (GameScript.Get().mode == gameMode.PartUnMount || GameScript.Get().mode == gameMode.PartMount)
		{
			this.ray = Camera.main.ScreenPointToRay(Cursor3D.Get().GetPosition());
			// Mount points use a wider 0.01 sphere reaching 2.4 units.
			if (Physics.SphereCast(this.ray, 0.01f, out this.hit, 2.4f, 16384))
			{
				MountObject mountObject = (MountObject)((Component)this.hit.collider).gameObject.GetComponent(typeof(MountObject));
				if ((bool)mountObject)
				{
					mountObject.mouseOver = true;
				}
				if ((bool)mountObject && mountObject.GetCanBeUnmount())
				{
					// Focus is reported only for mounts that can be unmounted.
					GameScript.Get().FocusedOnMount(true);
				}
				if ((bool)mountObject && Input.GetMouseButton(0))
				{
					mountObject.Action();
				}
			}
			else
			{
				GameScript.Get().FocusedOnMount(false);
			}
		}
	}

	public virtual void Main()
	{
	}
}
