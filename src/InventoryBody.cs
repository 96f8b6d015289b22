using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The body panels and interior items. The item table comes from data/bodyitems.txt, one item a
/// line: id;key;name;price;shopGroup;panel;prefab;picture
/// key is "&lt;car file&gt;-&lt;panel object name&gt;" for a panel (e.g. car_RinoPiccolo-hood) and the
/// prefab name alone for a seat or steering wheel. shopGroup 1 marks a tuned variant. Items of the
/// same car with the same panel fit the same place. prefab is the Resources path of the object
/// whose mesh, collider and materials a variant brings (CarLoader.TunePart). Lines starting with #
/// are comments.
/// The slots, lists and saves work as in Inventory.
/// </summary>
public class InventoryBody : MonoBehaviour {
	static InventoryBody instance;
	
	public UITablePositioned inventoryList;
	public UITablePositioned inventoryMount;
	public UITablePositioned inventoryRepair;
	
	Dictionary<string, int> idByKey = new Dictionary<string, int>();
	Dictionary<int, string> itemKey = new Dictionary<int, string>();
	Dictionary<int, string> itemName = new Dictionary<int, string>();
	Dictionary<int, int> itemPrice = new Dictionary<int, int>();
	Dictionary<int, int> itemShopGroup = new Dictionary<int, int>();
	Dictionary<int, string> itemPanel = new Dictionary<int, string>();
	Dictionary<int, string> itemPrefab = new Dictionary<int, string>();
	Dictionary<int, string> itemPicture = new Dictionary<int, string>();
	
	List<int> slotID = new List<int>();
	List<float> slotCondition = new List<float>();
	
	int lastMouseOverID = -1;
	int bodyToMountSlot = -1;
	
	public static InventoryBody Get()
	{
		return instance;
	}
	
	public virtual void Awake()
	{
		instance = this;
		ReadItems();
	}
	
	void ReadItems()
	{
		string path = Application.dataPath + "/bodyitems.txt";
		foreach(string line in File.ReadAllLines(path))
		{
			if(line.Trim() == string.Empty || line.StartsWith("#")) continue;
			string[] f = line.Split(';');
			int id = int.Parse(f[0]);
			idByKey[f[1]] = id;
			itemKey[id] = f[1];
			itemName[id] = f[2];
			itemPrice[id] = int.Parse(f[3]);
			itemShopGroup[id] = int.Parse(f[4]);
			itemPanel[id] = f[5];
			itemPrefab[id] = f[6];
			itemPicture[id] = f[7];
		}
	}
	
	// ITEM TABLE
	/// <summary>
	/// The id of the item with that key, or -1. An interior item fits every car: "car-seat_standard"
	/// finds seat_standard.
	/// </summary>
	public virtual int WhatIsMyID(string key)
	{
		int id;
		if(idByKey.TryGetValue(key, out id) || idByKey.TryGetValue(key.Substring(key.IndexOf('-') + 1), out id)) return id;
		Debug.LogWarning("InventoryBody: no item " + key);
		return -1;
	}
	
	public virtual string GetItemText(int id)
	{
		string s;
		return itemName.TryGetValue(id, out s) ? s : string.Empty;
	}
	
	public virtual int GetItemPrice(int id)
	{
		int v;
		return itemPrice.TryGetValue(id, out v) ? v : 0;
	}
	
	public virtual int GetItemShopGroup(int id)
	{
		int v;
		return itemShopGroup.TryGetValue(id, out v) ? v : 0;
	}
	
	/// <summary>
	/// The key without its car, e.g. hood_sport for car_RinoPiccolo-hood_sport: the name a fitted
	/// panel takes, from which CarLoader.GetBodyPartID finds the id again.
	/// </summary>
	public virtual string GetPrefabNameOnly(int id)
	{
		string key;
		if(!itemKey.TryGetValue(id, out key)) return string.Empty;
		int dash = key.IndexOf('-');
		return dash < 0 ? key : key.Substring(dash + 1);
	}
	
	public virtual MeshFilter GetMeshFilter(int id)
	{
		string s;
		if(!itemPrefab.TryGetValue(id, out s)) return null;
		GameObject prefab = Resources.Load(s) as GameObject;
		if(!prefab) return null;
		return prefab.GetComponent(typeof(MeshFilter)) as MeshFilter;
	}
	
	public virtual Texture GetTex(int id)
	{
		string s;
		if(!itemPicture.TryGetValue(id, out s) || s == string.Empty) return null;
		return Resources.Load(s, typeof(Texture2D)) as Texture2D;
	}
	
	// Same car and same panel: the two fit the same place.
	bool Fits(int a, int b)
	{
		string ka, kb;
		if(!itemKey.TryGetValue(a, out ka) || !itemKey.TryGetValue(b, out kb)) return false;
		int da = ka.IndexOf('-');
		int db = kb.IndexOf('-');
		string ca = da < 0 ? string.Empty : ka.Substring(0, da);
		string cb = db < 0 ? string.Empty : kb.Substring(0, db);
		return ca == cb && itemPanel[a] == itemPanel[b];
	}
	
	// SLOTS
	public virtual void AddToSlot(int id, float condition, bool updateList)
	{
		slotID.Add(id);
		slotCondition.Add(condition);
		if(updateList) MakeInventoryList();
	}
	
	public virtual void DeleteFromSlot(int slot, bool updateList)
	{
		slotID.RemoveAt(slot);
		slotCondition.RemoveAt(slot);
		if(bodyToMountSlot == slot) bodyToMountSlot = -1;
		else if(bodyToMountSlot > slot) bodyToMountSlot--;
		if(updateList) MakeInventoryList();
	}
	
	/// <summary>
	/// As Inventory.RepairFromSlot: as new with chance percent, else the panel is lost.
	/// </summary>
	public virtual void RepairFromSlot(int slot, int chance)
	{
		if(Random.Range(0, 100) < chance)
		{
			slotCondition[slot] = 1;
			GlobalData.Stats_PartsRepaired++;
		}
		else
		{
			DeleteFromSlot(slot, false);
			GameScript.Get().PlayRepairFailSFX();
		}
		MakeInventoryRepair(0, 0);
	}
	
	public virtual int ItemsInSlotsCount()
	{
		return slotID.Count;
	}
	
	public virtual int GetSlotID(int slot)
	{
		return slotID[slot];
	}
	
	public virtual float GetItemCondition(int slot)
	{
		return slotCondition[slot];
	}
	
	// BODY MOUNT (GameScript.BodyMount)
	/// <summary>
	/// Holds back the first slot with the body item last hovered, for mounting; returns its id, or
	/// -1 when there is none.
	/// </summary>
	public virtual int SetBodyToMount()
	{
		bodyToMountSlot = slotID.IndexOf(lastMouseOverID);
		return bodyToMountSlot == -1 ? -1 : slotID[bodyToMountSlot];
	}
	
	/// <summary>
	/// Nothing was mounted: the held item stays in the inventory.
	/// </summary>
	public virtual void FreeBodyMount()
	{
		bodyToMountSlot = -1;
	}
	
	/// <summary>
	/// The held item went onto the car: it leaves the inventory.
	/// </summary>
	public virtual void InvokeLoseTo()
	{
		if(bodyToMountSlot != -1) DeleteFromSlot(bodyToMountSlot, true);
		bodyToMountSlot = -1;
	}
	
	// LISTS
	/// <summary>
	/// Fills the mount list with the items that fit the place of item id. Returns how many.
	/// </summary>
	public virtual int MakeInventoryMount(int id)
	{
		ClearRows(inventoryMount, true);
		int count = 0;
		for(int i = 0; i < slotID.Count; i++)
		{
			if(!Fits(slotID[i], id)) continue;
			InventoryItem item = AddRow(inventoryMount, i);
			if(item) item.mount = true;
			count++;
		}
		if(inventoryMount) inventoryMount.Reposition();
		return count;
	}
	
	/// <summary>
	/// Every panel below full condition (tier and level as in Inventory.MakeInventoryRepair). A
	/// plain method: GameScript.ShowRepair calls it without StartCoroutine.
	/// </summary>
	public virtual void MakeInventoryRepair(int tier, int levelNo)
	{
		ClearRows(inventoryRepair);
		for(int i = 0; i < slotID.Count; i++)
		{
			if(slotCondition[i] >= 1) continue;
			InventoryItem item = AddRow(inventoryRepair, i);
			if(item) item.repair = true;
		}
		if(inventoryRepair) inventoryRepair.Reposition();
	}
	
	public virtual IEnumerator RefreshInventoryMenuConditions()
	{
		MakeInventoryList();
		yield break;
	}
	
	public virtual void MakeInventoryList()
	{
		ClearRows(inventoryList);
		for(int i = 0; i < slotID.Count; i++)
		{
			InventoryItem item = AddRow(inventoryList, i);
			if(item) item.sell = true;
		}
		if(inventoryList) inventoryList.Reposition();
	}
	
	void ClearRows(UITablePositioned table, bool allRows = false)
	{
		if(!table) return;
		foreach(InventoryItem item in table.GetComponentsInChildren(typeof(InventoryItem), true))
		{
			if(!item.bodyPart && !allRows) continue;
			item.gameObject.SetActive(false);
			Destroy(item.gameObject);
		}
	}
	
	InventoryItem AddRow(UITablePositioned table, int slot)
	{
		if(!table) return null;
		int id = slotID[slot];
		float condition = slotCondition[slot];
		GameObject row = NGUITools.AddChild(table.gameObject, Resources.Load("InventoryItem") as GameObject);
		row.name = GetItemText(id) + " _catbody";
		InventoryItem item = row.GetComponent(typeof(InventoryItem)) as InventoryItem;
		item.id = id;
		item.uid = slot;
		item.slotItemNo = slot;
		item.condition = condition;
		item.price = (int)(GetItemPrice(id) * condition);
		item.bodyPart = true;
		Inventory.Get().FillRow(row, GetItemText(id), condition, item.price, GetTex(id));
		return item;
	}
	
	// HOVER: shown by the Inventory_Get* widgets through Inventory.
	public virtual void SetItemMouseOver(int id)
	{
		if(id != -1) lastMouseOverID = id;
		Inventory.Get().SetBodyItemMouseOver(id);
	}
	
	// SAVE
	public virtual void SaveInventory()
	{
		string path = "profile" + GameSettings.selectedProfile + "/inventoryBody";
		if(ES2.Exists(path)) ES2.Delete(path);
		ES2.Save(slotID, path + "?tag=slotID");
		ES2.Save(slotCondition, path + "?tag=slotCondition");
	}
	
	public virtual void LoadInventory()
	{
		string path = "profile" + GameSettings.selectedProfile + "/inventoryBody";
		slotID.Clear();
		slotCondition.Clear();
		if(ES2.Exists(path))
		{
			slotID = ES2.LoadList<int>(path + "?tag=slotID");
			slotCondition = ES2.LoadList<float>(path + "?tag=slotCondition");
		}
		MakeInventoryList();
	}
}
