/*
 * Opens and closes the garage's overlay screens: the tool-examine animation and the report it
 * produces, the tablet, the toolbox, repair, map, parking, car-move and car-pick panels, and the
 * order or own-car info screen. Most screens toggle on a show flag. Opening calls
 * SaveRestoreLastMode(true) and turns off raycast, character control, mouse look and camera;
 * closing calls SaveRestoreLastMode(false) and hides the panel. ShowExamineTool animates a tool,
 * then starts MakeExamineReport, which fills a grid and calls ShowExamineReport. UpdateCarInfoGUI
 * computes sellPrice and wasFullResto, and AskSellCar and SellCarYes read both.
 */
using UnityEngine;
using System;
using System.Collections;
public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the report grid from the mounted parts of carLoader whose examine group matches
	/// typ, marks each one examined, then calls ShowExamineReport. That call toggles, so if the
	/// report is already open it closes instead. An unmatched typ yields an empty grid.
	/// </summary>
	public virtual IEnumerator MakeExamineReport (string typ , CarLoader carLoader )
	{
		foreach (Transform childTransform in gui_examinereportgrid.gameObject.transform) {
			UnityEngine.Object.Destroy (childTransform.gameObject);
		}
		// Destroy only takes effect at the end of the frame, so waiting here clears the old rows
		// before the new ones are added and laid out.
		yield return new WaitForEndOfFrame ();
		Component[] parts = carLoader.GetRoot ().GetComponentsInChildren (typeof(PartScript));
		foreach (PartScript part in parts) {
			if (part.IsUnmounted ()) {
				continue;
			}
			bool examine = false;
			// Mapping of tool type to examine groups: obdtool takes 1; testdrive takes 2, 20 and
			// 24; pathtest takes 4, 40 and 24; cylindertool takes 5; electronictool takes 6. Group
			// 24 therefore matches both testdrive and pathtest.
			if (typ == (string)("obdtool") && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 1) {
				examine = true;
			}
			if (typ == "testdrive" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 2) {
				examine = true;
			}
			if (typ == "testdrive" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 20) {
				examine = true;
			}
			if (typ == "testdrive" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 24) {
				examine = true;
			}
			if (typ == "pathtest" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 4) {
				examine = true;
			}
			if (typ == "pathtest" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 40) {
				examine = true;
			}
			if (typ == "pathtest" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 24) {
				examine = true;
			}
			if (typ == "cylindertool" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 5) {
				examine = true;
			}
			if (typ == "electronictool" && (int)(Inventory.Get ().GetItemExamineGroup (part.GetID ())) == 6) {
				examine = true;
			}
			if (examine) {
				part.Examine (true);
				float cond = part.GetCondition ();
				// The row name carries the condition as three digits, e.g. cond 0.734 gives
				// FloorToInt(73.4) = 73 and the name "PartItem073"; cond 1 gives "PartItem100".
				GameObject go = NGUITools.AddChild (gui_examinereportgrid.gameObject, examinereportPrefab);
				((UnityEngine.Object)go).name = (string)(("PartItem") + (object)(Mathf.FloorToInt (cond * 100).ToString ("000")));
				((UILabel)((Component)go.transform.FindChild ("PartName")).GetComponent (typeof(UILabel))).text = (string)(Inventory.Get ().GetItemText (part.GetIDWithTuned ()));
				((UILabel)((Component)go.transform.FindChild ("kondycjatext")).GetComponent (typeof(UILabel))).text = (string)(Inventory.Get ().ConvertConditionToText (cond));
				// The bar takes the raw 0 to 1 condition, and its foreground colour is picked from
				// that same value.
				UISlider slider = (UISlider)((Component)go.transform.Find ("Progress Bar")).GetComponent (typeof(UISlider));
				slider.sliderValue = cond;
				((UIWidget)(UISprite)((Component)((Component)slider).transform.Find ("Foreground")).GetComponent (typeof(UISprite))).color = Inventory.Get ().GetPartColor (slider.sliderValue);
			}
		}
		ShowExamineReport ();
	}
	/// <summary>
	/// The same name string picks the mesh here and is passed on as typ to MakeExamineReport, so it
	/// also decides which part groups are reported.
	/// </summary>
	public virtual IEnumerator ShowExamineTool ( string  name  = "obdtool") 
	{
		GameObject prefab = null ;
		if (name == (string)("obdtool")) {
			prefab = obdMesh;
		}
		if (name == (string)("cylindertool")) {
			prefab = cylMesh;
		}
		if (name == (string)("electronictool")) {
			prefab = metMesh;
		}
		SetIODescription (string.Empty, string.Empty, string.Empty);
		// The OBD block is checked before any flag or input state changes, so bailing out here
		// leaves the player's controls untouched.
		if ((bool)(name == (string)("obdtool") && IOMouseOverCarLoader.GetBlockOBD ())) {
			InformationWindow ("OBDBlock", false);
			yield break;
		}
		showExamineTool = true;
		//czysci mouseover i mouseoveritem
		Inventory.Get ().SetMouseOver (-1, -1);
		Get ().SetPartMouseOver (null);
		PlayMaterialSFX ();
		// The camera and raycast stay blocked for the whole display, about ten seconds in total.
		raycast.autoFocusMaxBlur = true;
		maxCam.block = true;
		raycast.blocked = true;
		prefab.SetActive (true);
		// Brings the tool up to local rotation x 352 and height 0.05 over 1 s, the same pose the
		// tablet uses when opening.
		iTween.RotateTo (prefab, iTween.Hash (new object[]{ "x", 352, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 1f }));
		iTween.MoveTo (prefab, iTween.Hash (new object[]{ "y", 0.05f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 1f }));
		// Mouse rotation is switched on only after the 1 s tween has finished, so it does not
		// fight the animation.
		yield return new WaitForSeconds (1f);
		((RotateObjectByMouse)prefab.GetComponent (typeof(RotateObjectByMouse))).enabled = true;
		// The player gets a fixed 8 seconds to turn the tool; no input ends this early.
		yield return new WaitForSeconds (8);
		((RotateObjectByMouse)prefab.GetComponent (typeof(RotateObjectByMouse))).enabled = false;
		PlayMaterialSFX ();
		raycast.autoFocusMaxBlur = false;
		// Reverses to x 270 and y -0.35 over 0.9 s. The following 1 s wait lets the tween finish
		// before the mesh is deactivated.
		iTween.RotateTo (prefab, iTween.Hash (new object[]{ "x", 270, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.9f }));
		iTween.MoveTo (prefab, iTween.Hash (new object[]{ "y", -0.35f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.9f }));
		yield return new WaitForSeconds (1f);
		prefab.SetActive (false);
		// Flags and blocks are restored before the report coroutine starts, so ShowExamineReport
		// begins from normal state.
		showExamineTool = false;
		maxCam.block = false;
		raycast.blocked = false;
		//zrob raport
		StartCoroutine (MakeExamineReport (name, IOMouseOverCarLoader));
	}
	/// <summary>
	/// Passing true opens the tablet and false closes it. Opening is ignored while showTablet is
	/// already set. The mode saved in tabletPrevMode is put back on close.
	/// </summary>
	public virtual IEnumerator ShowTablet ( bool  b  = true) 
	{
		if (b == (bool)(true)) {
			if ((bool)(showTablet)) {
				yield break;
			}
			showTablet = true;
			tabletPrevMode = mode;
			SetIODescription (string.Empty, string.Empty, string.Empty);
			// Pausing stays blocked until the close branch finishes its wait, and is released only
			// if no new open happened in between.
			BlockPausing (true);
			// SaveRestoreLastMode is skipped while order info is shown; the close branch applies
			// the same condition so the save and restore pair up.
			if (!showOrderInfo) {
				SaveRestoreLastMode (true);
			}
			//czysci mouseover i mouseoveritem
			Inventory.Get ().SetMouseOver (-1, -1);
			Get ().SetPartMouseOver (null);
			PlayMaterialSFX ();
			raycast.autoFocusMaxBlur = true;
			this.mouseLook.readInput = false;
			maxCam.block = true;
			raycast.blocked = true;
			tabletMesh.SetActive (true);
			iTween.RotateTo (tabletMesh, iTween.Hash (new object[]{ "x", 352, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.75f }));
			iTween.MoveTo (tabletMesh, iTween.Hash (new object[]{ "y", 0.05f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.75f }));
			// Zoom starts halfway through the 0.75 s tween, and SitComputer runs once the
			// remaining 0.25 s has passed, when the tablet is in place.
			yield return new WaitForSeconds (0.5f);
			this.mouseLook.Zoom (true);
			maxCam.Zoom (true);
			yield return new WaitForSeconds (0.25f);
			SitComputer ();
		} else {
			// The mode is restored at once, before the hide animation runs.
			mode = tabletPrevMode;
			if (!showOrderInfo) {
				SaveRestoreLastMode (false);
			}
			PlayMaterialSFX ();
			raycast.autoFocusMaxBlur = false;
			iTween.RotateTo (tabletMesh, iTween.Hash (new object[]{ "x", 270, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.65f }));
			iTween.MoveTo (tabletMesh, iTween.Hash (new object[]{ "y", -0.35f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.65f }));
			this.mouseLook.Zoom (false);
			maxCam.Zoom (false);
			// The flag clears before the 0.75 s wait, so a new open can start while the mesh is
			// still animating out. The mesh is only deactivated after the wait, unless that new
			// open has shown it again.
			showTablet = false;
			yield return new WaitForSeconds (0.75f);
			if (!showTablet) {
				tabletMesh.SetActive (false);
				BlockPausing (false);
			}
		}
	}
	/// <summary>
	/// Toggles the examine report. The close branch only clears the flag, calls
	/// SaveRestoreLastMode(false) and hides the panel; it does not itself re-enable the raycast,
	/// camera or input that opening switched off. The other toggling screens below follow the same
	/// pattern.
	/// </summary>
	public virtual  void   ShowExamineReport () 
	{
		if (!showExamineReport) {
			SetIODescription (string.Empty, string.Empty, string.Empty);
			showExamineReport = true;
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			this.mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			NGUITools.SetActive (gui_examinereport, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
			// Lays out the rows MakeExamineReport added and scrolls the draggable parent back to
			// its start.
			gui_examinereportgrid.Reposition ();
			((UIDraggablePanel)((Component)gui_examinereportgrid.transform.parent).GetComponent (typeof(UIDraggablePanel))).ResetPosition ();
		} else {
			showExamineReport = false;
			SaveRestoreLastMode (false);
			NGUITools.SetActive (gui_examinereport, false);
		}
	}
	/// <summary>
	/// Toggles the toolbox menu, using the same open and close steps as the examine report.
	/// </summary>
	public virtual  void   ShowToolboxMenu () 
	{
		if (!showToolboxMenu) {
			SetIODescription (string.Empty, string.Empty, string.Empty);
			showToolboxMenu = true;
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			this.mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			NGUITools.SetActive (gui_toolboxMenu, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
		} else {
			showToolboxMenu = false;
			SaveRestoreLastMode (false);
			NGUITools.SetActive (gui_toolboxMenu, false);
		}
	}
	/// <summary>
	/// Toggles the repair screen. onlyForLevelNo defaults to 0 and is passed unchanged to both
	/// repair builders.
	/// </summary>
	public virtual  void   ShowRepair (int  onlyForLevelNo  = 0) 
	{
		if (!showInventoryRepair) {
			SetIODescription (string.Empty, Localization.instance.Get ("GUI_Repair"), string.Empty);
			showInventoryRepair = true;
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			this.mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			// Later checks overwrite earlier ones, so the highest unlocked skill from 10 to 14
			// wins. With none unlocked the chance is 40; with 10 and 12 unlocked it is 70; with
			// only 11 it is 60.
			int skillItemLimit = 40;
			if (Get ().GetSkillUnLocks (10)) {
				skillItemLimit = 50;
			}
			if (Get ().GetSkillUnLocks (11)) {
				skillItemLimit = 60;
			}
			if (Get ().GetSkillUnLocks (12)) {
				skillItemLimit = 70;
			}
			if (Get ().GetSkillUnLocks (13)) {
				skillItemLimit = 80;
			}
			if (Get ().GetSkillUnLocks (14)) {
				skillItemLimit = 90;
			}
			repairChanceLable.text = skillItemLimit + " %";
			NGUITools.SetActive (gui_inventoryRepair, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
			// Tier follows the same ladder as the chance: 1 with no skill, up to 6 with skill 14.
			// A chance of 70 always pairs with tier 4.
			int tier = 1;
			if (Get ().GetSkillUnLocks (10)) {
				tier = 2;
			}
			if (Get ().GetSkillUnLocks (11)) {
				tier = 3;
			}
			if (Get ().GetSkillUnLocks (12)) {
				tier = 4;
			}
			if (Get ().GetSkillUnLocks (13)) {
				tier = 5;
			}
			if (Get ().GetSkillUnLocks (14)) {
				tier = 6;
			}
			// The Inventory list is built as a coroutine, while InventoryBody is built in the same
			// call.
			StartCoroutine (Inventory.Get ().MakeInventoryRepair (tier, onlyForLevelNo));
			InventoryBody.Get ().MakeInventoryRepair (tier, onlyForLevelNo);
			((UIDraggablePanel)((Component)Inventory.Get ().inventoryRepair.transform.parent).GetComponent (typeof(UIDraggablePanel))).ResetDarek ();
		} else {
			showInventoryRepair = false;
			SaveRestoreLastMode (false);
			NGUITools.SetActive (gui_inventoryRepair, false);
		}
	}
	/// <summary>
	/// The oil check applies only when wasFullResto is set. Both it and sellPrice come from the
	/// last UpdateCarInfoGUI run, which must have been for this car.
	/// </summary>
	public virtual  void   AskSellCar () 
	{
		if (wasFullResto && !CheckCarHaveOil (IOMouseOverCarLoader)) {
			return;
		}
		// The localized text is formatted with sellPrice, and SellCarYes is the confirm callback.
		string info = string.Format (Localization.instance.Get ("GUI_SellCarBuyer"), sellPrice);
		Get ().AskWindow (info, new UIEventListener.VoidDelegate (SellCarYes), false, false);
	}
	/// <summary>
	/// Pays out sellPrice and updates the income and sold-car statistics. It grants 200 xp for a
	/// full restoration and 10 otherwise, then deletes the car.
	/// </summary>
	public virtual  void   SellCarYes ( GameObject  go ) 
	{
		Get ().CancelWindow (go);
		GlobalData.AddMoney (sellPrice);
		GlobalData.Stats_MoneyIncome += sellPrice;
		GlobalData.Stats_MoneyIncomeCars += sellPrice;
		GlobalData.Stats_CarsSold = (int)(GlobalData.Stats_CarsSold + 1);
		StartCoroutine (PopUpSystem.Get ().MoneyReceived (sellPrice));
		if (wasFullResto) {
			GlobalData.xp = (int)(GlobalData.xp + 200);
		} else {
			GlobalData.xp = (int)(GlobalData.xp + 10);
		}
		IOMouseOverCarLoader.DeleteCar ();
		// ShowOrderInfo toggles, so with the own-car panel open this call closes it. The save runs
		// last so it captures the car removal and the payment.
		Get ().ShowOrderInfo ();
		Get ().GarageOnFoot ();
		GlobalData.Get ().SaveGame ();
	}
	/// <summary>
	/// Fills the own-car info panel and sets sellPrice and wasFullResto, then rebuilds its part
	/// grid.
	/// </summary>
	public virtual IEnumerator UpdateCarInfoGUI () 
	{
		((UITexture)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/carTexture")).GetComponent (typeof(UITexture))).mainTexture = IOMouseOverCarLoader.GetThumb ();
		((UILabel)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/carName")).GetComponent (typeof(UILabel))).text = IOMouseOverCarLoader.GetName ();
		((UIWidget)(UISprite)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/colorIcon")).GetComponent (typeof(UISprite))).color = IOMouseOverCarLoader.GetColorWithoutAlpha ();
		// Value is the car plus panels, scaled by the unique modifier and truncated. For example,
		// 10000 + 2000 = 12000, and a modifier of 1.5 gives 18000.
		int carValue = IOMouseOverCarLoader.CalcCarValue () + IOMouseOverCarLoader.CalcPanelsValue ();
		carValue = (int)(carValue * IOMouseOverCarLoader.GetUniqueCarValueMod ());
		float partsCon = IOMouseOverCarLoader.GetPartsGlobalCondition ();
		float bodyCon = IOMouseOverCarLoader.GetBodyGlobalCondition ();
		((UILabel)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/partsCon")).GetComponent (typeof(UILabel))).text = (string)(Mathf.FloorToInt (partsCon * 100).ToString ("0")) + " %";
		((UILabel)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/bodyCon")).GetComponent (typeof(UILabel))).text = (string)(Mathf.FloorToInt (bodyCon * 100).ToString ("0")) + " %";
		// The average of parts and body condition, clamped to 0 to 1.
		float globalCondition = (partsCon + bodyCon) * 0.5f;
		globalCondition = Mathf.Clamp01 (globalCondition);
		// The flag is reset on every call, so a value left over from another car never carries
		// into the sale.
		wasFullResto = false;
		int restoBonus = 0;
		// Bonus tiers: an average of exactly 1 gives 45% and marks a full restoration; 0.9 or more
		// gives 20%; 0.8 or more gives 10%; anything lower gives nothing. With parts 1 and body
		// 0.9 the average is 0.95, giving 20% of 18000 = 3600 and a sellPrice of 21600.
		if (globalCondition == 1) {
			restoBonus = (int)(carValue * 0.45f);
			wasFullResto = true;
		} else {
			if (globalCondition >= 0.9f) {
				restoBonus = (int)(carValue * 0.2f);
			} else {
				if (globalCondition >= 0.8f) {
					restoBonus = (int)(carValue * 0.1f);
				} else {
					restoBonus = 0;
				}
			}
		}
		sellPrice = carValue + restoBonus;
		((UILabel)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/restprice")).GetComponent (typeof(UILabel))).text = (string)(restoBonus + " ") + Localization.instance.Get ("GUI_Waluta");
		((UILabel)((Component)gui_ourcarinfo.transform.FindChild ("CenterPanel/OrderItem/incomeprice")).GetComponent (typeof(UILabel))).text = (string)(sellPrice + " ") + Localization.instance.Get ("GUI_Waluta");
		// As in the examine report, the old rows are destroyed and a frame passes before new ones
		// are added.
		foreach (Transform childTransform in gui_ourcarinfogrid.gameObject.transform) {
			UnityEngine.Object.Destroy (childTransform.gameObject);
		}
		yield return new WaitForEndOfFrame ();
		Component[] parts = IOMouseOverCarLoader.GetRoot ().GetComponentsInChildren (typeof(PartScript));
		foreach (PartScript part in parts) {
			// Only parts in special group 0 are listed. Unlike the examine report, unmounted parts
			// are kept here.
			if ((int)(Inventory.Get ().GetItemSpecialGroup (part.GetID ())) != 0) {
				continue;
			}
			float cond = part.GetCondition ();
			//Dodaj badanie
			GameObject go = NGUITools.AddChild (gui_ourcarinfogrid.gameObject, examinereportPrefab);
			((UnityEngine.Object)go).name = (string)(("PartItem") + (object)(Mathf.FloorToInt (cond * 100).ToString ("000")));
			((UILabel)((Component)go.transform.FindChild ("PartName")).GetComponent (typeof(UILabel))).text = (string)(Inventory.Get ().GetItemText (part.GetIDWithTuned ()));
			UISlider slider = (UISlider)((Component)go.transform.Find ("Progress Bar")).GetComponent (typeof(UISlider));
			// A mounted part shows its condition text and bar. An unmounted one shows the no-part
			// text and an empty bar coloured for condition 0.
			if (!part.IsUnmounted ()) {
				((UILabel)((Component)go.transform.FindChild ("kondycjatext")).GetComponent (typeof(UILabel))).text = (string)(Inventory.Get ().ConvertConditionToText (cond));
				slider.sliderValue = cond;
				((UIWidget)(UISprite)((Component)((Component)slider).transform.Find ("Foreground")).GetComponent (typeof(UISprite))).color = Inventory.Get ().GetPartColor (slider.sliderValue);
			} else {
				((UILabel)((Component)go.transform.FindChild ("kondycjatext")).GetComponent (typeof(UILabel))).text = (string)(Localization.instance.Get ("CarInfo_NoPart"));
				slider.sliderValue = 0;
				((UIWidget)(UISprite)((Component)((Component)slider).transform.Find ("Foreground")).GetComponent (typeof(UISprite))).color = Inventory.Get ().GetPartColor (slider.sliderValue);
			}
		}
		// Lays out the rows after the loop and scrolls the list back to its start.
		gui_ourcarinfogrid.Reposition ();
		((UIDraggablePanel)((Component)gui_ourcarinfogrid.transform.parent).GetComponent (typeof(UIDraggablePanel))).ResetPosition ();
	}
	/// <summary>
	/// For a customer car, the order panel opens only if orderGenerator.CheckJob accepts the car.
	/// For the player's own car, the info panel opens and UpdateCarInfoGUI fills it.
	/// </summary>
	public virtual  void   ShowOrderInfo () 
	{
		if (!showOrderInfo) {
			showOrderInfo = true;
			SetIODescription (string.Empty, string.Empty, string.Empty);
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			this.mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			if (IOMouseOverCarLoader.GetCustomerCar ()) {
				if (orderGenerator.CheckJob (IOMouseOverCarLoader)) {
					NGUITools.SetActive (gui_orderinfo, true);
					orderGenerator.UpdateOrderGUI ();
				}
			} else {
				NGUITools.SetActive (gui_ourcarinfo, true);
				StartCoroutine (UpdateCarInfoGUI ());
			}
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
		} else {
			showOrderInfo = false;
			SaveRestoreLastMode (false);
			// Which panel is hidden depends on GetCustomerCar at close time.
			if (IOMouseOverCarLoader.GetCustomerCar ()) {
				NGUITools.SetActive (gui_orderinfo, false);
			} else {
				NGUITools.SetActive (gui_ourcarinfo, false);
			}
		}
	}
	/// <summary>
	/// Toggles the map; mapOverlay is shown and hidden together with the map panel.
	/// </summary>
	public virtual  void   ShowMap () 
	{
		if (!showMap) {
			showMap = true;
			SetIODescription (string.Empty, string.Empty, string.Empty);
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			this.mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			mapOverlay.SetActive (true);
			NGUITools.SetActive (gui_map, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
		} else {
			showMap = false;
			SaveRestoreLastMode (false);
			NGUITools.SetActive (gui_map, false);
			mapOverlay.SetActive (false);
		}
	}
	/// <summary>
	/// Rebuilds the picker with one button per scene car that has a carToLoad value. Each button is
	/// given functionName and its CarLoader through the click component's fields.
	/// </summary>
	public virtual  void   ShowPickCar (string  functionName) 
	{
		showPickCar = true;
		foreach (Transform childTransform in gui_pickcargrid.gameObject.transform) {
			UnityEngine.Object.Destroy (childTransform.gameObject);
		}
		// i counts every entry, including skipped ones, so names keep the scene index: with an
		// empty second slot, the buttons are CarButton0 and CarButton2.
		int i = 0;
		foreach (CarLoader cl in carOnScene) {
			if (cl.carToLoad != string.Empty) {
				GameObject go = NGUITools.AddChild (gui_pickcargrid.gameObject, pickCarPrefab);
				go.transform.localPosition = Vector3.zero;
				((UnityEngine.Object)go).name = (string)(("CarButton") + (object)(i));
				((UITexture)((Component)go.transform.FindChild ("carTexture")).GetComponent (typeof(UITexture))).mainTexture = cl.GetThumb ();
				((UILabel)((Component)go.transform.FindChild ("carName")).GetComponent (typeof(UILabel))).text = cl.GetName ();
				((UIWidget)(UISprite)((Component)go.transform.FindChild ("colorIcon")).GetComponent (typeof(UISprite))).color = cl.GetColorWithoutAlpha ();
				((NGUISendMessageOnClick_CarLoader)go.GetComponent (typeof(NGUISendMessageOnClick_CarLoader))).SendMessageFunct = functionName;
				((NGUISendMessageOnClick_CarLoader)go.GetComponent (typeof(NGUISendMessageOnClick_CarLoader))).SendMessageParam = cl;
			}
			i++;
		}
		// Flags the grid to reposition rather than laying it out immediately.
		gui_pickcargrid.repositionNow = true;
		NGUITools.SetActive (gui_pickcar, true);
	}
	/// <summary>
	/// Hides the picker and clears its flag, without touching any other state.
	/// </summary>
	public virtual  void   PickCarCancel () 
	{
		NGUITools.SetActive (gui_pickcar, false);
		showPickCar = false;
	}
	/// <summary>
	/// The car is checked first, so a failing car shows its message even while a scene load is
	/// already under way. The loadingScene guard stops a second click from starting another load.
	/// </summary>
	public virtual IEnumerator PickCarTestDrive ( CarLoader  carLoader ) 
	{
		if (!CheckCarBeforeDrive (carLoader)) {
			yield break;
		}
		if ((bool)(loadingScene)) {
			yield break;
		}
		NGUITools.SetActive (gui_pickcar, false);
		showPickCar = false;
		// With an empty file name, the picker closes and nothing is loaded.
		if (carLoader.GetCarFileName () != string.Empty) {
			loadingScene = true;
			carLoader.CloseCarParts ();
			
			// The test-drive scene is given the car file and a cleared completion flag, and both
			// are saved before leaving.
			GlobalData.completed_TestDrive = false;
			GlobalData.testDriveCarFile = carLoader.GetCarFileName ();
			GlobalData.Get ().SaveGame ();
			// Waits 0.5 s, then polls every frame until the save reports done, so the scene never
			// loads ahead of the save.
			yield return new WaitForSeconds (0.5f);
			while (!GlobalData.Get ().isSaved()) {
				yield return null;
			}
			// The screen fades to black over 1 s before the scene loads, so the switch is hidden.
			ScreenFader.Get ().FadeToBlack (1f);
			yield return new WaitForSeconds (1f);
			Loading.LoadScene ("TestDrive");
		}
	}
	/// <summary>
	/// Returns false and shows the no-oil message when the oil level is 0 or below.
	/// </summary>
	public virtual  bool   CheckCarHaveOil ( CarLoader  carLoader ) 
	{
		bool done = carLoader.GetOilLevel () > 0;
		if (!(bool)(done)) {
			if (!(bool)(done)) {
				InformationWindow ("GUI_SamochodOlejBrak", false);
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// All three checks are evaluated, but only the first failure is reported, in this order:
	/// bolts, drivability, oil.
	/// </summary>
	public virtual  bool   CheckCarBeforeDrive ( CarLoader  carLoader ) 
	{
		bool done = carLoader.CheckCarPartsBolts ();
		bool done0 = carLoader.CheckIfCarAbleToDrive ();
		bool done1 = carLoader.GetOilLevel () > 0;
		if (!(bool)(done) || !(bool)(done0) || !done1) {
			if (!(bool)(done)) {
				string msg = Localization.instance.Get ("GUI_SamochodNiezlozony");
				// NGUI colour tags highlight the missing part's name and then reset the colour.
				// The NoLocal window is used because msg is already localized.
				msg += "\n[FFB533]";
				msg += Localization.instance.Get ("MissingPart") + " " + Inventory.Get ().GetItemText (carLoader.GetMissingPartID ());
				msg += "[FFFFFF]";
				Get ().InformationWindowNoLocal (msg, false);
			} else {
				if (!(bool)(done0)) {
					InformationWindow ("GUI_SamochodNiezdatnyDoJazdy", false);
				} else {
					if (!done1) {
						InformationWindow ("GUI_SamochodOlejBrak", false);
					}
				}
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// The flag is set before the check, so if the panel is already active the flag is true and the
	/// rest of the setup is skipped.
	/// </summary>
	public virtual  void   ShowParkingMenu () 
	{
		if (!showParkingMenu) {
			showParkingMenu = true;
			if ((bool)(NGUITools.GetActive (gui_parkingMenu))) {
				return;
			}
			//zmien opis
			SetIODescription (string.Empty, Localization.instance.Get ("Park_Move"), string.Empty);
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			this.mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			NGUITools.SetActive (gui_parkingMenu, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
		} else {
			showParkingMenu = false;
			SaveRestoreLastMode (false);
			NGUITools.SetActive (gui_parkingMenu, false);
		}
	}
	/// <summary>
	/// Moves the car in parking slot no into a free garage place, which needs a free place and, for
	/// places 0 and 1, a lifter that can accept a car. With no free place (-1), only a message is
	/// shown.
	/// </summary>
	public virtual IEnumerator MoveToGarage_ParkingMenu ( int  no ) 
	{
		GaragePlace freePlaceInGarage = CarLoaderPlaces.Get ().FindFreePlaceInGarage_Adv ();
		if (freePlaceInGarage.placeNo == -1) {
			InformationWindow ("GUI_CarsLimitInGarage", false);
		} else {
			if ((bool)(freePlaceInGarage.placeNo == 0 && !lifter [0].CanAcceptCar ())) {
				InformationWindow ("GUI_PodnosnikNieGotowy", false);
				yield break;
			} else {
				if ((bool)(freePlaceInGarage.placeNo == 1 && !lifter [1].CanAcceptCar ())) {
					InformationWindow ("GUI_PodnosnikNieGotowy", false);
					yield break;
				}
			}
			NGUITools.SetActive (gui_parkingMenu, false);
			BlockPausing (true);
			// The screen fades to black for 1 s, so the file move and reload happen off-screen.
			ScreenFader.Get ().FadeToBlack (1);
			yield return new WaitForSeconds (1f);
			// ekran zaczernia sie , przenies ********************************
			string profilePath = "profile" + (GameSettings.selectedProfile) + "/";
			// With profile 2 and no 3, the source is persistentDataPath/profile2/parking3, and the
			// destination is the free place's file in the same folder.
			string sourcePath = Application.persistentDataPath + "/" + profilePath + ("parking") + (no);
			string destinationPath = Application.persistentDataPath + "/" + profilePath + (freePlaceInGarage.file);
			System.IO.File.Move (sourcePath, destinationPath);
			// Records the place number in the moved file under the tag "place".
			ES2.Save<int>(freePlaceInGarage.placeNo,destinationPath + "?tag=place");
			CheckParkingOccupied ();
			// Reloads the loader bound to the destination file and polls every frame until it
			// reports loaded.
			CarLoader cl = CarLoaderPlaces.Get ().GetCarLoader (freePlaceInGarage.file);
			cl.LoadCarFromFile ();
			ScreenFader.Get ().SetFaderLabel (GlobalData.loadingText + "\n" + cl.GetName ());
			while (true) {
				yield return null;
				if (cl.IsLoadedFromFile ()) {
					break;
				}	
			}
			// Saves, fades back in and unblocks pausing, then reshows the menu so another car can
			// be moved.
			GlobalData.Get ().SaveGame ();
			ScreenFader.Get ().FadeToScreen (1f);
			BlockPausing (false);
			NGUITools.SetActive (gui_parkingMenu, true);
		}
	}
	/// <summary>
	/// Only opens. Like the parking menu, it sets the flag and returns early when the panel is
	/// already active.
	/// </summary>
	public virtual  void   ShowMoveCar () 
	{
		showMoveCar = true;
		if ((bool)(NGUITools.GetActive (gui_moveCarPanel))) {
			return;
		}
		SetIODescription (string.Empty, string.Empty, string.Empty);
		SaveRestoreLastMode (true);
		raycast.enabled = false;
		allowIcons = false;
		CharacterControl (false);
		this.mouseLook.readInput = false;
		maxCam.block = true;
		Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
		NGUITools.SetActive (gui_moveCarPanel, true);
		NGUITools.SetActive (gui_partsPanel, false);
		NGUITools.SetActive (gui_garagePanel, false);
		NGUITools.SetActive (gui_carPanel, false);
	}
}
