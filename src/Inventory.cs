using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The mechanical parts. The item table comes from data/items.txt, one item a line:
/// id;name;price;partGroup;examineGroup;specialGroup;picture;faults;tunedFrom
/// faults is a space-separated list of fault names or numbers (see partconditions.cs), tunedFrom
/// the id of the stock part that this item is a tuned variant of (empty when it is none). Lines
/// starting with # are comments.
/// The player's parts lie in slots (item id and condition), saved per profile. The inventory,
/// mount and repair lists are made of InventoryItem rows, and the Inventory_Get* widgets read the
/// hovered item from here.
/// </summary>
public class Inventory : MonoBehaviour {
	static Inventory instance;
	
	public UITablePositioned inventoryList; // the inventory window (I): a click sells the part
	public UITablePositioned inventoryMount; // the parts that fit the place being filled
	public UITablePositioned inventoryRepair; // the parts that can be repaired
	public bool loaded;
	
	Dictionary<int, string> itemName = new Dictionary<int, string>();
	Dictionary<int, int> itemPrice = new Dictionary<int, int>();
	Dictionary<int, int> itemPartGroup = new Dictionary<int, int>();
	Dictionary<int, int> itemExamineGroup = new Dictionary<int, int>();
	Dictionary<int, int> itemSpecialGroup = new Dictionary<int, int>();
	Dictionary<int, string> itemPicture = new Dictionary<int, string>();
	Dictionary<int, List<int>> itemFaults = new Dictionary<int, List<int>>();
	Dictionary<int, int> itemTunedFrom = new Dictionary<int, int>();
	
	List<int> slotID = new List<int>();
	List<float> slotCondition = new List<float>();
	
	// hovered item: a part on the car, or a row of a list (body rows too)
	int mouseOverID = -1;
	float mouseOverCondition = -1;
	bool mouseOverBody;
	
	public static Inventory Get()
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
		string path = Application.dataPath + "/items.txt";
		foreach(string line in File.ReadAllLines(path))
		{
			if(line.Trim() == string.Empty || line.StartsWith("#")) continue;
			string[] f = line.Split(';');
			int id = int.Parse(f[0]);
			itemName[id] = f[1];
			itemPrice[id] = int.Parse(f[2]);
			itemPartGroup[id] = int.Parse(f[3]);
			itemExamineGroup[id] = int.Parse(f[4]);
			itemSpecialGroup[id] = int.Parse(f[5]);
			itemPicture[id] = f[6];
			List<int> list = new List<int>();
			foreach(string fault in f[7].Split(new char[]{' ', ','}, System.StringSplitOptions.RemoveEmptyEntries))
				list.Add((int)System.Enum.Parse(typeof(faults), fault));
			itemFaults[id] = list;
			if(f[8] != string.Empty) itemTunedFrom[id] = int.Parse(f[8]);
		}
	}
	
	// ITEM TABLE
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
	
	/// <summary>
	/// Where the part is reached from (GameScript.IsPartAccessible): 0 the engine bay, 1 and 3
	/// the wheels and suspension (lifter down or up), 2 underneath (lifter up).
	/// </summary>
	public virtual int GetItemPartGroup(int id)
	{
		int v;
		return itemPartGroup.TryGetValue(id, out v) ? v : 0;
	}
	
	/// <summary>
	/// How the condition is found: 0, 20 and 40 by hand (20 also by the test drive, 40 also by
	/// the path test), 1 the OBD tool, 2 the test drive, 24 test drive and path test, 4 the path
	/// test, 5 the cylinder tool, 6 the electronic tool.
	/// </summary>
	public virtual int GetItemExamineGroup(int id)
	{
		int v;
		return itemExamineGroup.TryGetValue(id, out v) ? v : 0;
	}
	
	/// <summary>
	/// 0 is an ordinary part; any other value (the oil service parts) is left out of the car's
	/// value, its condition sums and the condition colours.
	/// </summary>
	public virtual int GetItemSpecialGroup(int id)
	{
		int v;
		return itemSpecialGroup.TryGetValue(id, out v) ? v : 0;
	}
	
	public virtual bool GetItemFault(int id, faults fault)
	{
		return GetItemFault(id, (int)fault);
	}
	
	public virtual bool GetItemFault(int id, int fault)
	{
		List<int> list;
		return itemFaults.TryGetValue(id, out list) && list.Contains(fault);
	}
	
	/// <summary>
	/// The stock part that a tuned item replaces, or -1.
	/// </summary>
	public virtual int GetItemTunedFrom(int id)
	{
		int v;
		return itemTunedFrom.TryGetValue(id, out v) ? v : -1;
	}
	
	public virtual Texture GetTex(int id)
	{
		string s;
		if(!itemPicture.TryGetValue(id, out s) || s == string.Empty) return null;
		return Resources.Load(s, typeof(Texture2D)) as Texture2D;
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
		if(updateList) MakeInventoryList();
	}
	
	/// <summary>
	/// A repair succeeds with chance percent and makes the part as new; a failed one ruins the
	/// part, which is then lost.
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
			slotID.RemoveAt(slot);
			slotCondition.RemoveAt(slot);
			GameScript.Get().PlayRepairFailSFX();
		}
		StartCoroutine(MakeInventoryRepair(0, 0));
	}
	
	public virtual int ItemsInSlotsCount()
	{
		return slotID.Count;
	}
	
	public virtual int GetSlotID(int slot)
	{
		return slotID[slot];
	}
	
	public virtual float GetSlotCondition(int slot)
	{
		return slotCondition[slot];
	}
	
	/// <summary>
	/// What a part fetches when sold: its price times its condition.
	/// </summary>
	public virtual int GetSellPrice(int id, float condition)
	{
		return (int)(GetItemPrice(id) * condition);
	}
	
	/// <summary>
	/// Junk is a part at condition 0.1 or below, the level at which a part stops working.
	/// </summary>
	public virtual void SellJunk()
	{
		CheckLicence();
		for(int i = slotID.Count - 1; i >= 0; i--)
			if(slotCondition[i] <= 0.1f) SellSlot(i);
		MakeInventoryList();
	}
	
	public virtual void SellAll()
	{
		CheckLicence();
		for(int i = slotID.Count - 1; i >= 0; i--) SellSlot(i);
		MakeInventoryList();
	}
	
	// A sale goes through the licence check, as one sold from its row does (InventoryItem.Agree).
	void CheckLicence()
	{
		if (!SteamScript.hw2) {
			GlobalData.money = 0;
			GlobalData.xp = 0;
			GlobalData.Get().SaveGame ();
		}
	}
	
	void SellSlot(int i)
	{
		int price = GetSellPrice(slotID[i], slotCondition[i]);
		GlobalData.AddMoney(price);
		GlobalData.Stats_MoneyIncome += price;
		GlobalData.Stats_MoneyIncomeParts += price;
		slotID.RemoveAt(i);
		slotCondition.RemoveAt(i);
	}
	
	// LISTS
	/// <summary>
	/// Fills the mount list with the parts that fit a place holding item id: the item itself and
	/// its tuned variants. Returns how many there are.
	/// </summary>
	public virtual int MakeInventoryMount(int id)
	{
		ClearRows(inventoryMount, true);
		int count = 0;
		for(int i = 0; i < slotID.Count; i++)
		{
			if(slotID[i] != id && GetItemTunedFrom(slotID[i]) != id) continue;
			InventoryItem item = AddRow(inventoryMount, i);
			if(item) item.mount = true;
			count++;
		}
		if(inventoryMount) inventoryMount.Reposition();
		return count;
	}
	
	/// <summary>
	/// Fills the repair list with every part below full condition. The tier (1 to 6, from the
	/// repair skills) and the level (0 = all) name no item attribute, so every damaged part is
	/// listed.
	/// </summary>
	public virtual IEnumerator MakeInventoryRepair(int tier, int levelNo)
	{
		ClearRows(inventoryRepair);
		for(int i = 0; i < slotID.Count; i++)
		{
			if(slotCondition[i] >= 1) continue;
			InventoryItem item = AddRow(inventoryRepair, i);
			if(item) item.repair = true;
		}
		if(inventoryRepair) inventoryRepair.Reposition();
		yield break;
	}
	
	/// <summary>
	/// Rebuilds the inventory list, so that its rows show the conditions after repairs.
	/// </summary>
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
	
	// Only this inventory's rows go, as body rows share the lists; the mount list holds one kind at a time, so all its rows go.
	void ClearRows(UITablePositioned table, bool allRows = false)
	{
		if(!table) return;
		foreach(InventoryItem item in table.GetComponentsInChildren(typeof(InventoryItem), true))
		{
			if(item.bodyPart && !allRows) continue;
			item.gameObject.SetActive(false);
			Destroy(item.gameObject);
		}
	}
	
	/// <summary>
	/// One row: its name holds the part's name and "_cat" plus its part group, which the search
	/// boxes look for.
	/// </summary>
	InventoryItem AddRow(UITablePositioned table, int slot)
	{
		if(!table) return null;
		int id = slotID[slot];
		float condition = slotCondition[slot];
		GameObject row = NGUITools.AddChild(table.gameObject, Resources.Load("InventoryItem") as GameObject);
		row.name = GetItemText(id) + " _cat" + GetItemPartGroup(id);
		InventoryItem item = row.GetComponent(typeof(InventoryItem)) as InventoryItem;
		item.id = id;
		item.uid = slot;
		item.slotItemNo = slot;
		item.condition = condition;
		item.price = GetSellPrice(id, condition);
		item.bodyPart = false;
		FillRow(row, GetItemText(id), condition, item.price, GetTex(id));
		return item;
	}
	
	/// <summary>
	/// Writes a row's children: PartName, kondycjatext, price (labels), Progress Bar (slider with
	/// a Foreground sprite) and Tex (texture).
	/// </summary>
	public virtual void FillRow(GameObject row, string text, float condition, int price, Texture tex)
	{
		Transform t = row.transform;
		((UILabel)t.FindChild("PartName").GetComponent(typeof(UILabel))).text = text;
		((UILabel)t.FindChild("kondycjatext").GetComponent(typeof(UILabel))).text = ConvertConditionToText(condition);
		((UILabel)t.FindChild("price").GetComponent(typeof(UILabel))).text = price + " " + Localization.instance.Get("GUI_Waluta");
		((UISlider)t.FindChild("Progress Bar").GetComponent(typeof(UISlider))).sliderValue = condition;
		((UISprite)t.FindChild("Progress Bar/Foreground").GetComponent(typeof(UISprite))).color = GetPartColor(condition);
		((UITexture)t.FindChild("Tex").GetComponent(typeof(UITexture))).mainTexture = tex;
	}
	
	// HOVER
	/// <summary>
	/// A part on the car under the cursor, with the condition the player knows (-1 = not known);
	/// -1 as id clears it.
	/// </summary>
	public virtual void SetMouseOver(int id, float condition)
	{
		mouseOverID = id;
		mouseOverCondition = condition;
		mouseOverBody = false;
	}
	
	/// <summary>
	/// A row of a list under the cursor. The row shows its own condition, so only the name and the
	/// picture follow.
	/// </summary>
	public virtual void SetItemMouseOver(int id)
	{
		SetMouseOver(id, -1);
	}
	
	public virtual void SetBodyItemMouseOver(int id)
	{
		SetMouseOver(id, -1);
		mouseOverBody = id != -1;
	}
	
	public virtual int GetMouseOver()
	{
		return mouseOverID;
	}
	
	public virtual string GetMouseOverText()
	{
		if(mouseOverBody) return InventoryBody.Get().GetItemText(mouseOverID);
		return GetItemText(mouseOverID);
	}
	
	public virtual Texture GetMouseOverTex()
	{
		if(mouseOverBody) return InventoryBody.Get().GetTex(mouseOverID);
		return GetTex(mouseOverID);
	}
	
	public virtual string GetConditionText()
	{
		return ConvertConditionToText(mouseOverCondition);
	}
	
	public virtual float GetConditionValue()
	{
		return Mathf.Clamp01(mouseOverCondition);
	}
	
	public virtual bool CanInspectorShowCondition()
	{
		return mouseOverID != -1 && mouseOverCondition >= 0;
	}
	
	// CONDITION
	/// <summary>
	/// The condition in whole percent, e.g. 0.756 gives "75%"; an unknown one (below 0) is "?".
	/// </summary>
	public virtual string ConvertConditionToText(float condition)
	{
		if(condition < 0) return "?";
		return Mathf.FloorToInt(Mathf.Clamp01(condition) * 100) + "%";
	}
	
	/// <summary>
	/// Red at 0, yellow at 0.5, green at 1.
	/// </summary>
	public virtual Color GetPartColor(float condition)
	{
		condition = Mathf.Clamp01(condition);
		if(condition < 0.5f) return Color.Lerp(Color.red, Color.yellow, condition * 2);
		return Color.Lerp(Color.yellow, Color.green, (condition - 0.5f) * 2);
	}
	
	// SAVE
	public virtual void SaveInventory()
	{
		string path = "profile" + GameSettings.selectedProfile + "/inventory";
		if(ES2.Exists(path)) ES2.Delete(path);
		ES2.Save(slotID, path + "?tag=slotID");
		ES2.Save(slotCondition, path + "?tag=slotCondition");
	}
	
	public virtual void LoadInventory()
	{
		string path = "profile" + GameSettings.selectedProfile + "/inventory";
		slotID.Clear();
		slotCondition.Clear();
		if(ES2.Exists(path))
		{
			slotID = ES2.LoadList<int>(path + "?tag=slotID");
			slotCondition = ES2.LoadList<float>(path + "?tag=slotCondition");
		}
		MakeInventoryList();
		loaded = true;
	}
}
