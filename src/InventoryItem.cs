/*
 * Handles one clickable item in an inventory, shop or body-part list, and its flags choose what a
 * click does. Hovering reports the item id to Inventory, or to InventoryBody for body parts, and
 * reports -1 on exit. A buy or sell click confirms at once if Left Shift is held; otherwise it
 * opens a confirmation window that calls Agree back. A repair click works out a chance and calls
 * Agree directly. Agree changes the money, updates the slot and closes the window it was given.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour {
	public int uid;
	public int id;
	public int slotItemNo;
	public bool mount;
	public bool buy;
	public bool deleteAfterBuy;
	public bool sell;
	public bool repair;
	public int price;
	public float condition;
	public bool book;
	public bool bodyPart;
	/// <summary>
	/// Set in OnClick's repair branch and read by Agree, so a repair only gets the right chance
	/// when OnClick runs before Agree.
	/// </summary>
	int repairChance;
	GameObject bar;
	GameObject ask;
	
	public void OnHover (bool isover)
	{
		if(isover)
		{
			// Body-part items report to InventoryBody and all other items report to Inventory, so
			// each list tracks only its own hover.
			if(bodyPart)
				InventoryBody.Get().SetItemMouseOver(id);
			else
				Inventory.Get().SetItemMouseOver(id);
		}
		else
		{
			if(bodyPart)
				InventoryBody.Get().SetItemMouseOver(-1);
			else
				Inventory.Get().SetItemMouseOver(-1);
		}
	}
	
	public void OnClick ()
	{
		// The mount, buy, sell and repair blocks don't exclude each other: each flag that is set
		// runs its own block, in this order.
		if(mount)
		{
			GameScript.Get().SelectPartToMount(slotItemNo);
		}
		
		if(buy)
		{
			int thePrice = price;
			// Money is checked before the Shift shortcut too, so holding Shift can't buy an item
			// the player can't afford.
			if(GameScript.Get().CheckIfHaveMoney(thePrice))
			{
				if(Input.GetKey(KeyCode.LeftShift))
				{
					Agree(null);
				}
				else
				{
					// The text is built from localized strings and the item's name with colour
					// tags, ending with the price, for example "250" followed by the currency
					// word.
					if(!bodyPart)
						GameScript.Get().AskWindow(Localization.instance.Get("GUI_PotwierdzenieZakupu")+"\n[FFCC00]"+Inventory.Get().GetItemText(id)+"\n[FFFFFF]"+Localization.instance.Get("GUI_ZaKwote")+"[FFCC00] "+thePrice.ToString()+" "+
						Localization.instance.Get("GUI_Waluta") + " ?", Agree, false, true); 
					else
						GameScript.Get().AskWindow(Localization.instance.Get("GUI_PotwierdzenieZakupu")+"\n[FFCC00]"+InventoryBody.Get().GetItemText(id)+"\n[FFFFFF]"+Localization.instance.Get("GUI_ZaKwote")+"[FFCC00] "+thePrice.ToString()+" "+
						Localization.instance.Get("GUI_Waluta") + " ?", Agree, false, true);
				}
			}
			else
			{
				GameScript.Get().InformationWindow("GUI_BrakKasy", true);
			}
		}
		
		if(sell)
		{
			if(Input.GetKey(KeyCode.LeftShift))
			{
				Agree(null);
			}
			else
			{
				if(!bodyPart)
					GameScript.Get().AskWindow(Localization.instance.Get("GUI_PotwierdzenieSprzedazy")+"\n[FFCC00]"+Inventory.Get().GetItemText(id)+"\n[FFFFFF]"+Localization.instance.Get("GUI_ZaKwote")+"[FFCC00] "+price.ToString()+" "+
					Localization.instance.Get("GUI_Waluta") + " ?", Agree, false, false);
				else
					GameScript.Get().AskWindow(Localization.instance.Get("GUI_PotwierdzenieSprzedazy")+"\n[FFCC00]"+InventoryBody.Get().GetItemText(id)+"\n[FFFFFF]"+Localization.instance.Get("GUI_ZaKwote")+"[FFCC00] "+price.ToString()+" "+
					Localization.instance.Get("GUI_Waluta") + " ?", Agree, false, false);
			}
		}
		
		if(repair)
		{
			// The base chance is 40, and each unlocked skill from 10 to 14 replaces it. Later
			// checks overwrite earlier ones, so the highest unlocked skill wins: with skills 10
			// and 12 unlocked the chance is 70.
			repairChance = 40;
			if(GameScript.Get().GetSkillUnLocks(10)){repairChance = 50;}
			if(GameScript.Get().GetSkillUnLocks(11)){repairChance = 60;}
			if(GameScript.Get().GetSkillUnLocks(12)){repairChance = 70;}
			if(GameScript.Get().GetSkillUnLocks(13)){repairChance = 80;}
			if(GameScript.Get().GetSkillUnLocks(14)){repairChance = 90;}
			Agree(null);
		}
	}

	public void Cancel (GameObject go)
	{
		GameScript.Get().CancelWindow(go);
	}
	
	/// <summary>
	/// Acts on every flag that is set, not only the flag whose branch called it; go is the
	/// confirmation window, or null when no window was opened.
	/// </summary>
	public void Agree (GameObject go)
	{
		if (!SteamScript.hw2) {
			GlobalData.money = 0;
			GlobalData.xp = 0;
			GlobalData.Get().SaveGame ();
		}
		
		if(buy)
		{
			int thePrice = price;
			// The price is taken off by adding its negative: a price of 250 adds -250.
			GlobalData.AddMoney(-thePrice);
			if(!bodyPart)
				Inventory.Get().AddToSlot(id, condition, true);
			else
				InventoryBody.Get().AddToSlot(id, condition, true);
			// A one-off shop item shows as sold out and its collider is switched off, so it can't
			// be clicked again.
			if(deleteAfterBuy)
			{
				((UILabel)transform.FindChild("kondycjatext").GetComponent(typeof(UILabel))).text = Localization.instance.Get("GUI_Wyprzedane");
				collider.enabled=false;
			}
			// go is null on the Shift path and the repair path, where no window was opened, so
			// only a real window is closed.
			if(go!=null){Cancel(go);}
		}
		
		if(sell)
		{
			GlobalData.AddMoney(price);
			// Sales also count towards the total income and part income statistics.
			GlobalData.Stats_MoneyIncome += price;
			GlobalData.Stats_MoneyIncomeParts += price;
			if(!bodyPart)
				Inventory.Get().DeleteFromSlot(slotItemNo, true);
			else
				InventoryBody.Get().DeleteFromSlot(slotItemNo, true);
			if(go!=null){Cancel (go);}
		}
		
		if(repair)
		{
			if(!bodyPart)
				Inventory.Get().RepairFromSlot(slotItemNo, repairChance);
			else
				InventoryBody.Get().RepairFromSlot(slotItemNo, repairChance);
			if(go!=null){Cancel (go);}
		}
	}
}
