using UnityEngine;
using System.Collections;

/// <summary>
/// A mechanical part of a car. id is its item in data/items.txt (Inventory). The part keeps its
/// condition, whether it has been examined, whether it is off the car and which tuned item took
/// its place (-1 = the stock one).
/// Taking it off: hold on it (Raycast, PartSelect) and then on each of its bolts (MountObject)
/// until every one is out; it then goes into the inventory. Putting it on: hold on its shown place
/// (PartSelectMount), choose a fitting part from the inventory, then turn every bolt in. A part
/// without bolts comes off or goes on at once.
/// A part holds back the parts in unblockOnUnmount and those found by the names in
/// unblockOnUnmountName: while it is on, they cannot come off, and it can only go on when they
/// are on.
/// An unmounted part stays active, on its layer, with its renderer and collider off, so that the
/// car's saves still find it (CarLoader keeps parts on layers 16, 26 and 28).
/// </summary>
public class PartScript : MonoBehaviour {
	public int id;
	public float zoom = 1; // camera distance while its bolts are turned
	public bool markImportantPart;
	public PartScript[] unblockOnUnmount = new PartScript[0];
	public string[] unblockOnUnmountName = new string[0];
	// An oil service part (drain plug, filler cap, dipstick): GameScript's oil actions turn it out
	// and back with ActionAutomatic; it never comes off.
	public bool automatic;
	public Vector3 automaticShift = new Vector3(0, 0, 0.03f);
	
	float condition = 1;
	bool examined;
	bool unmounted;
	int tunedID = -1;
	bool unmounting; // bolts being turned out
	bool selecting; // the mount list is open for it
	bool mounting; // a part from the inventory is on it, its bolts being turned in
	bool automaticBusy;
	bool solidColor;
	Color backupColor;
	
	// IDS
	public virtual int GetID()
	{
		return id;
	}
	
	public virtual int GetIDWithTuned()
	{
		return tunedID != -1 ? tunedID : id;
	}
	
	public virtual int GetTunedID()
	{
		return tunedID;
	}
	
	public virtual void TunePart(int newID)
	{
		tunedID = newID == id ? -1 : newID;
	}
	
	// CONDITION
	public virtual float GetCondition()
	{
		return condition;
	}
	
	public virtual void SetCondition(float c)
	{
		condition = Mathf.Clamp01(c);
		UpdateSolidColor();
	}
	
	/// <summary>
	/// The condition the player may see: known once examined, -1 otherwise or when off the car.
	/// </summary>
	public virtual float GetShowCondition()
	{
		if(!examined || unmounted) return -1;
		return condition;
	}
	
	public virtual bool IsRepaired(float minCondition)
	{
		return !unmounted && condition >= minCondition;
	}
	
	/// <summary>
	/// silent is false when the player examines it by hand (a sound); saves, tools and orders
	/// pass true.
	/// </summary>
	public virtual void Examine(bool silent)
	{
		if(!silent)
		{
			if(unmounted) return;
			GameScript.Get().PlayExamineSFX();
		}
		examined = true;
		UpdateSolidColor();
	}
	
	public virtual bool IsExamined()
	{
		return examined;
	}
	
	public virtual bool IsUnmounted()
	{
		return unmounted;
	}
	
	/// <summary>
	/// The condition colour over the part's own material (grey while not examined), or its own
	/// colour back.
	/// </summary>
	public virtual void SwitchSolidColor(bool b)
	{
		if(b)
		{
			if(!solidColor) backupColor = renderer.material.color;
			solidColor = true;
			UpdateSolidColor();
		}
		else if(solidColor)
		{
			solidColor = false;
			renderer.material.color = backupColor;
		}
	}
	
	void UpdateSolidColor()
	{
		if(!solidColor) return;
		renderer.material.color = examined ? Inventory.Get().GetPartColor(condition) : Color.gray;
	}
	
	// SHOW AND HIDE
	void SetVisible(bool b)
	{
		renderer.enabled = b;
		collider.enabled = b;
		foreach(MountObject bolt in GetBolts())
			if(!b) bolt.collider.enabled = false;
	}
	
	/// <summary>
	/// Shows the empty place of an unmounted part, so that it can be pointed at to put a part on.
	/// </summary>
	public virtual void Show()
	{
		if(unmounted && !mounting) SetVisible(true);
	}
	
	/// <summary>
	/// Off the car, as a save or a random missing part says (an oil service part stays).
	/// </summary>
	public virtual void HideBySavegame()
	{
		if(automatic) return;
		unmounted = true;
		tunedID = -1;
		SetVisible(false);
	}
	
	/// <summary>
	/// Work on the car's zone starts (true) or ends (false); at the end the shown places of
	/// unmounted parts are hidden again.
	/// </summary>
	public virtual void SwitchActive(bool b)
	{
		if(!b && unmounted && !mounting) SetVisible(false);
	}
	
	// The highlight of the pointed-at part is the renderer's; it draws nothing here.
	public virtual void MouseOver()
	{
	}
	
	// HOLDING BACK
	/// <summary>
	/// The part of that name: beside this one (same parent) first, else anywhere on the car.
	/// </summary>
	public virtual PartScript LookForPart(string partName)
	{
		if(transform.parent)
			foreach(Transform t in transform.parent)
			{
				PartScript p = t.GetComponent(typeof(PartScript)) as PartScript;
				if(p && p != this && PlainName(p.name) == partName) return p;
			}
		foreach(PartScript p in transform.root.GetComponentsInChildren(typeof(PartScript)))
			if(p != this && PlainName(p.name) == partName) return p;
		return null;
	}
	
	static string PlainName(string n)
	{
		return n.Replace("(Clone)", string.Empty);
	}
	
	public virtual bool HoldsBack(PartScript other)
	{
		foreach(PartScript p in unblockOnUnmount) if(p == other) return true;
		foreach(string n in unblockOnUnmountName) if(LookForPart(n) == other) return true;
		return false;
	}
	
	/// <summary>
	/// A part that is on the car and holds this one back.
	/// </summary>
	public virtual PartScript GetBlockingPart()
	{
		foreach(PartScript p in transform.root.GetComponentsInChildren(typeof(PartScript)))
			if(p != this && !p.IsUnmounted() && p.HoldsBack(this)) return p;
		return null;
	}
	
	// BOLTS
	public virtual MountObject[] GetBolts()
	{
		System.Collections.Generic.List<MountObject> list = new System.Collections.Generic.List<MountObject>();
		foreach(MountObject bolt in transform.root.GetComponentsInChildren(typeof(MountObject), true))
			if(bolt.GetPart() == this) list.Add(bolt);
		return list.ToArray();
	}
	
	/// <summary>
	/// A bolt came out or went in: when all are, the part comes off or is on.
	/// </summary>
	public virtual void BoltDone()
	{
		foreach(MountObject bolt in GetBolts())
		{
			if(unmounting && !bolt.IsOut()) return;
			if(mounting && bolt.IsOut()) return;
		}
		if(unmounting) FinishUnMount();
		else if(mounting) FinishMount();
	}
	
	// UNMOUNT
	public virtual void ActionUnMount()
	{
		if(unmounted || unmounting || selecting || mounting) return;
		// a hold on an oil service part starts its oil action: drain plug, filler cap, dipstick
		GameScript g = GameScript.Get();
		if(automatic && id == 71) {g.StartCoroutine(g.OilDrain(gameObject)); return;}
		if(automatic && id == 72) {g.OilRefill(gameObject); return;}
		if(automatic && id == 73) {g.SwitchOilInspect(gameObject); return;}
		if(automatic || GetBlockingPart() != null)
		{
			GameScript.Get().PlayErrorSFX();
			return;
		}
		MountObject[] bolts = GetBolts();
		if(bolts.Length == 0)
		{
			FinishUnMount();
			return;
		}
		unmounting = true;
		foreach(MountObject bolt in bolts) bolt.SetWorking(true, false);
		GameScript.Get().SelectToUnMount(this, zoom);
		GameScript.Get().BlockModeChange(true);
		GameScript.Get().SetPartMouseOver(this);
	}
	
	void FinishUnMount()
	{
		unmounting = false;
		foreach(MountObject bolt in GetBolts()) bolt.SetWorking(false, true);
		unmounted = true;
		SetVisible(false);
		Inventory.Get().AddToSlot(GetIDWithTuned(), condition, true);
		tunedID = -1;
		GlobalData.Stats_PartsUnmounted++;
		GameScript.Get().BlockModeChange(false);
		GameScript.Get().PartSelectMode();
		GameScript.Get().PartTakeOffSFX();
	}
	
	/// <summary>
	/// Escape while turning the bolts out: they go back in and the part stays on.
	/// </summary>
	public virtual void UndoUnMounting()
	{
		if(!unmounting) return;
		unmounting = false;
		foreach(MountObject bolt in GetBolts()) bolt.SetWorking(false, false);
	}
	
	// MOUNT
	public virtual IEnumerator ActionMount()
	{
		if(!unmounted || automatic || unmounting || selecting || mounting) yield break;
		if(GetBlockingPartMissing()) {GameScript.Get().PlayErrorSFX(); yield break;}
		selecting = true;
		GameScript.Get().ShowSelectPartMount(GetID(), false);
		while(GameScript.Get().GetSelectedPartToMount() == -1) yield return null;
		selecting = false;
		int slot = GameScript.Get().GetSelectedPartToMount();
		if(slot == 999) yield break;
		int newID = Inventory.Get().GetSlotID(slot);
		condition = Inventory.Get().GetSlotCondition(slot);
		Inventory.Get().DeleteFromSlot(slot, true);
		TunePart(newID);
		examined = true;
		mounting = true;
		SetVisible(true);
		MountObject[] bolts = GetBolts();
		if(bolts.Length == 0)
		{
			FinishMount();
			yield break;
		}
		foreach(MountObject bolt in bolts) bolt.SetWorking(true, true);
		GameScript.Get().SelectToMount(this, zoom);
		GameScript.Get().BlockModeChange(true);
		GameScript.Get().SetPartMouseOver(this);
	}
	
	// A part this one holds back is still off: this one cannot go on yet.
	bool GetBlockingPartMissing()
	{
		foreach(PartScript p in unblockOnUnmount) if(p && p.IsUnmounted()) return true;
		foreach(string n in unblockOnUnmountName)
		{
			PartScript p = LookForPart(n);
			if(p && p.IsUnmounted()) return true;
		}
		return false;
	}
	
	void FinishMount()
	{
		mounting = false;
		unmounted = false;
		foreach(MountObject bolt in GetBolts()) bolt.SetWorking(false, false);
		SetVisible(true);
		UpdateSolidColor();
		GameScript.Get().BlockModeChange(false);
		GameScript.Get().PartSelectMountMode();
		GameScript.Get().UnMountSFXAll();
	}
	
	/// <summary>
	/// Escape while turning the bolts in: the part goes back into the inventory.
	/// </summary>
	public virtual void UndoMounting()
	{
		if(!mounting) return;
		mounting = false;
		Inventory.Get().AddToSlot(GetIDWithTuned(), condition, true);
		tunedID = -1;
		foreach(MountObject bolt in GetBolts()) bolt.SetWorking(false, true);
		SetVisible(false);
	}
	
	// OIL SERVICE PARTS
	/// <summary>
	/// Turns the part out by automaticShift and back in half a second, where it was.
	/// </summary>
	public virtual IEnumerator ActionAutomatic()
	{
		if(automaticBusy) yield break;
		automaticBusy = true;
		Vector3 pos = transform.localPosition;
		Quaternion rot = transform.localRotation;
		GameScript.Get().StartCoroutine(GameScript.Get().UnMountSFX3D(transform.position));
		float t = 0;
		while(t < 1)
		{
			t = Mathf.Clamp01(t + Time.deltaTime / 0.5f);
			transform.localPosition = pos + automaticShift * Mathf.Sin(t * Mathf.PI);
			transform.Rotate(0, 0, 720 * Time.deltaTime);
			yield return null;
		}
		transform.localPosition = pos;
		transform.localRotation = rot;
		automaticBusy = false;
	}
}
