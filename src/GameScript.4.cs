/*
 * Handles the garage's modal actions: moving a car to a place, draining, refilling and inspecting
 * oil, tutorial, question and information windows, pause, sound cues, and the per-frame keyboard
 * dispatch. Most views open the same way: they save the current mode with
 * SaveRestoreLastMode(true), switch off raycasting, character control, mouse look and the camera,
 * and hide the parts, garage and car panels; closing restores the mode with
 * SaveRestoreLastMode(false). Flags such as oilRefill, switchOilInspect, showTutorialWindow and
 * pause hold toggle state, so one method opens a view on one call and closes it on the next.
 * Update reads these flags each frame: Escape closes one open view in a fixed order, and hotkeys
 * change modes only while no view is open. Most actions work on IOMouseOverCarLoader, the car they
 * share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameScript : MonoBehaviour {
	/// <summary>
	/// Checks a requested place number for IOMouseOverCarLoader and moves the car there. Each
	/// failed check shows a window and sets no to -1, which skips the later checks and the move, so
	/// the panel stays open. 999 closes the panel without moving, which is how Escape in Update
	/// cancels. Example: no = 0 while lifter[0] cannot accept a car shows the lifter message, no
	/// becomes -1, and nothing moves.
	/// </summary>
	public virtual void ShowMoveCarSelect (int no) {
		Debug.Log (("Move car to :" + no));
		if (!IOMouseOverCarLoader) {
			return;
		}
		// Asking for the place the car already holds does nothing, and the panel stays open.
		if (IOMouseOverCarLoader.GetPlaceNo () == no) {
			return;
		}
		// The wheel check covers every real target. 999 skips it, so a car without wheels can
		// still be cancelled out of the panel.
		if (no != 999 && !IOMouseOverCarLoader.CheckIfHaveWheels ()) {
			InformationWindow ("GUI_NoWheels", false);
			no = -1;
		}
		if (no == 3) {
			IOMouseOverCarLoader.CloseCarParts ();
			IOMouseOverCarLoader.ShowHideBody (true);
		}
		if (no == 4) {
			// Place 4 needs CheckCarBeforeDrive to pass. The parts are closed and the body is
			// shown even when that check fails.
			if (!CheckCarBeforeDrive (IOMouseOverCarLoader)) {
				no = -1;
			}
			IOMouseOverCarLoader.CloseCarParts ();
			IOMouseOverCarLoader.ShowHideBody (true);
		}
		if (no == 10) {
			if (IOMouseOverCarLoader.GetCustomerCar ()) {
				InformationWindow ("GUI_CustomerCarInParking", false);
				// This branch does not return after a rejection. The free-place search still runs,
				// but its message is shown only when no other has been, so one window opens.
				no = -1;
			}
			int i = FindFreeParkingPlace ();
			if (no == 10 && i == -1) {
				InformationWindow ("GUI_CarsLimitInParkingNew", false);
				no = -1;
			}
			if (no == 10) {
				IOMouseOverCarLoader.CloseCarParts ();
			}
		}
		// Only numbered places are checked for occupancy. Place 10 finds its own free parking slot
		// above, and -1 and 999 have no place to check.
		if ((no != 10 && no != -1 && no != 999)) {
			if (CarLoaderPlaces.Get ().GetOccupied (no)) {
				InformationWindow ("GUI_MiejsceZajete", false);
				no = -1;
			}
		}
		// For places 0 and 1, the lifter index equals the place number.
		if (no == 0 && !lifter [0].CanAcceptCar ()) {
			InformationWindow ("GUI_PodnosnikNieGotowy", false);
			no = -1;
		}
		if (no == 1 && !lifter [1].CanAcceptCar ()) {
			InformationWindow ("GUI_PodnosnikNieGotowy", false);
			no = -1;
		}
		// On success the doors close before a move onto lifter 0 or 1, then the car moves, the
		// panel hides and the saved mode comes back. Only a move to parking saves the game.
		if (no != -1 && no != 999) {
			if (no == 0 || no == 1) {
				IOMouseOverCarLoader.CloseCarDoors ();
			}
			IOMouseOverCarLoader.ChangePosition (no);
			NGUITools.SetActive (gui_moveCarPanel, false);
			SaveRestoreLastMode (false);
			showMoveCar = false;
			if (no == 10) {
				GlobalData.Get ().SaveGame ();
			}
		}
		if (no == 999) {
			NGUITools.SetActive (gui_moveCarPanel, false);
			SaveRestoreLastMode (false);
			showMoveCar = false;
		}
	}
	/// <summary>
	/// If the car still had oil, this counts as a spill: a popup, a 100 deduction and the error
	/// sound. The level is then set to 0 and the condition to 1.0 either way, so an empty car is
	/// reset at no charge.
	/// </summary>
	public virtual void ZeroOil () {
		if (IOMouseOverCarLoader.GetOilLevel () > 0) {
			StartCoroutine (PopUpSystem.Get ().OilClean ());
			GlobalData.AddMoney (-100);
			PlayErrorSFX ();
		}
		IOMouseOverCarLoader.SetOilLevelAndCondition (0, 1.0f);
	}
	/// <summary>
	/// Drains oil from the plug object go. The oilDrain flag blocks a second run and makes Update
	/// ignore Escape until this ends. Camera and raycasting stay off for the whole drain, and the
	/// effect spawns at the plug after one second.
	/// </summary>
	public virtual IEnumerator OilDrain (GameObject go) {
		if (!oilDrain) {
			oilDrain = true;
			korekSpustGO = go;
			Inventory.Get ().SetMouseOver (-1, -1);
			Get ().SetPartMouseOver (null);
			SetIODescription ((string.Empty), (string.Empty), string.Empty);
			maxCam.enabled = false;
			raycast.enabled = false;
			yield return new WaitForSeconds (1.0f);
			GameObject olej = (GameObject)Instantiate (oilDrainPrefab, korekSpustGO.transform.position, oilDrainPrefab.transform.rotation);
			ParticleSystem emit = (ParticleSystem)olej.GetComponent (typeof(ParticleSystem));
			// With no oil the emission and sound stop, but the effect is still created and the
			// timed wait still runs.
			if (IOMouseOverCarLoader.GetOilLevel () == 0) {
				emit.enableEmission = false;
				olej.audio.Stop ();
			}
			// The particle colour runs from black at condition 0 to white at condition 1, so
			// condition 0.5 gives mid-grey.
			emit.startColor = Color.Lerp (Color.black, Color.white, IOMouseOverCarLoader.GetOilCondition ());
			var ray = new Ray ();
			var hit = new RaycastHit ();
			ray = (new Ray (olej.transform.position, Vector3.down));
			Debug.DrawRay (olej.transform.position, Vector3.down, Color.red, 2.0f);
			// Casts 100 units straight down against the given layer mask. A hit tagged OilBin only
			// shortens particle life. Any other hit while oil remains costs 100, as in ZeroOil. A
			// miss costs nothing.
			if ((Physics.Raycast (ray, out hit, 100.0f, 2097664))) {
				Debug.Log (hit.collider.tag + " " + hit.collider.name);
				if ((hit.collider.tag == "OilBin")) {
					emit.startLifetime = 0.73f;
				} else if (IOMouseOverCarLoader.GetOilLevel () > 0) {
					StartCoroutine (PopUpSystem.Get ().OilClean ());
					GlobalData.AddMoney (-100);
					PlayErrorSFX ();
				}
			}
			// The wait scales with the oil level: level 1.0 waits 7 s, and level 0 is clamped to
			// 0.1, giving 0.7 s.
			yield return new WaitForSeconds ((Mathf.Max (IOMouseOverCarLoader.GetOilLevel (), 0.1f) * 7.0f));
			IOMouseOverCarLoader.SetOilLevelAndCondition (0, 1.0f);
			oilDrain = false;
			maxCam.enabled = true;
			raycast.enabled = true;
			// Instantiate names the copy after the prefab with "(Clone)" appended, so this name
			// lookup finds a drain effect rather than using the olej reference.
			Destroy (GameObject.Find ("OilDrain(Clone)"));
			// The plug part's ActionAutomatic runs only after the oil state and controls are
			// restored.
			StartCoroutine (((PartScript)korekSpustGO.GetComponent (typeof(PartScript))).ActionAutomatic ());
		}
	}
	/// <summary>
	/// Toggles the refill view. If an oil pan part "miska"/"olejowa" is found and unmounted, it
	/// shows a message and runs the plug's action without entering the view. Otherwise the first
	/// call opens the view and the second call bills the oil added and closes it.
	/// </summary>
	public virtual void OilRefill (GameObject go) {
		PartScript ps = IOMouseOverCarLoader.FindPart ("miska", "olejowa");
		// The pan check runs before the oilRefill flag is read, so it also applies when the call
		// is meant to close the view.
		if ((bool)ps && ps.IsUnmounted ()) {
			InformationWindow ("Oil_NoOilPan", false);
			korekGO = go;
			StartCoroutine (((PartScript)korekGO.GetComponent (typeof(PartScript))).ActionAutomatic ());
		} else {
			if (!oilRefill) {
				korekGO = go;
				oilRefill = true;
				SaveRestoreLastMode (true);
				raycast.enabled = false;
				allowIcons = false;
				CharacterControl (false);
				mouseLook.readInput = false;
				maxCam.block = true;
				maxCam.enabled = false;
				// The starting level is stored so that closing bills only the difference.
				oilRefill_stan = IOMouseOverCarLoader.GetOilLevel ();
				// The can is spawned at the plug and given this car's loader, so pouring changes
				// this car's oil level.
				puszkaOlejPrefab = (GameObject)Instantiate (oilRefilPrefab, korekGO.transform.position, oilRefilPrefab.transform.rotation);
				puszkaOlejPrefab.name = ("PuszkaWlewOleju_Created");
				((PuszkaWlewOleju)puszkaOlejPrefab.GetComponent (typeof(PuszkaWlewOleju))).carLoader = (IOMouseOverCarLoader);
				Inventory.Get ().SetMouseOver (-1, -1);
				Get ().SetPartMouseOver (null);
				SetIODescription (Localization.instance.Get ("GUI_Dolej"), (string.Empty), string.Empty);
				// The fixed camera looks through the can's "PuszkaWlewCamera" child, with zero
				// offsets, FOV 50 and input off.
				fixCam.pos = puszkaOlejPrefab.transform.Find ("PuszkaWlewCamera");
				fixCam.camShift = (new Vector3 (0, 0, 0));
				fixCam.rotShift = (new Vector3 (0, 0, 0));
				fixCam.noSmooth = (false);
				fixCam.SetFOV (50);
				fixCam.enabled = true;
				fixCam.readInput = (false);
				NGUITools.SetActive (gui_partsPanel, false);
				NGUITools.SetActive (gui_garagePanel, false);
				NGUITools.SetActive (gui_carPanel, false);
			} else {
				// Cost is the level gained times 20, truncated by the int cast. Example: 0.2 to
				// 0.94 gives 0.74 * 20 = 14.8, which becomes 14.
				float roznica = (IOMouseOverCarLoader.GetOilLevel () - oilRefill_stan);
				int koszt = ((int)(roznica * 20));
				StartCoroutine (PopUpSystem.Get ().OilRefillCost (koszt));
				GlobalData.AddMoney (-koszt);
				// Money is clamped at zero after the deduction.
				if (GlobalData.money < 0) {
					GlobalData.money = (0);
				}
				// The can is destroyed after a one-second delay, while the saved mode comes back
				// at once.
				Destroy (puszkaOlejPrefab, 1.0f);
				StartCoroutine (((PartScript)korekGO.GetComponent (typeof(PartScript))).ActionAutomatic ());
				oilRefill = false;
				SaveRestoreLastMode (false);
			}
		}
	}
	/// <summary>
	/// Toggles the dipstick view. Opening stores go in bagnetGO, and closing runs that part's
	/// action. Update passes null to close, which works because the closing branch uses only the
	/// stored object.
	/// </summary>
	public virtual void SwitchOilInspect (GameObject go) {
		if (!switchOilInspect) {
			bagnetGO = go;
			switchOilInspect = true;
			SetIODescription ((string.Empty), (string.Empty), string.Empty);
			SaveRestoreLastMode (true);
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			mouseLook.readInput = false;
			maxCam.block = true;
			UITexture ut = (UITexture)((UITexture)gui_inspectOil.transform.FindChild ("root/TexFull").GetComponent (typeof(UITexture)));
			NGUI_ClipTexture ct = (NGUI_ClipTexture)((NGUI_ClipTexture)gui_inspectOil.transform.FindChild ("root/TexFull").GetComponent (typeof(NGUI_ClipTexture)));
			Debug.Log ("oil : " + IOMouseOverCarLoader.GetOilCondition () + " " + IOMouseOverCarLoader.GetOilLevel ());
			// The tint follows oil condition, as the drain particles do.
			ut.color = Color.Lerp (Color.black, Color.white, IOMouseOverCarLoader.GetOilCondition ());
			// amount = 1 - level * 0.7, so level 1 gives 0.3 and level 0 gives 1.0. For levels
			// from 0 to 1, the value stays within 0.3 to 1.
			ct.amount = 1 - (IOMouseOverCarLoader.GetOilLevel () * 0.7f);
			NGUITools.SetActive (gui_inspectOil, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
		} else {
			StartCoroutine (((PartScript)bagnetGO.GetComponent (typeof(PartScript))).ActionAutomatic ());
			switchOilInspect = false;
			SaveRestoreLastMode (false);
			NGUITools.SetActive (gui_inspectOil, false);
		}
	}
	public virtual bool GetShowTutorialWindow () {
		return showTutorialWindow;
	}
	/// <summary>
	/// The mode is saved only when none of the listed menus has saved it already. Text comes from
	/// keys built from no, so no = 2 reads "Tutorial2Title" and "Tutorial2Text".
	/// </summary>
	public virtual void ShowTutorialWindow (int no) {
		showTutorialWindow = true;
		SetIODescription ((string.Empty), (string.Empty), string.Empty);
		if (!showParkingMenu && 
			!showInventory && 
			!showInventoryRepair && 
			!showInventoryPartSelect && 
			!showOrders && 
			!showMoveCar && 
			!showOrderInfo &&
			!showToolboxMenu && 
			!showCustomizeGarage)
			SaveRestoreLastMode (true);
		raycast.enabled = false;
		allowIcons = false;
		CharacterControl (false);
		mouseLook.readInput = false;
		maxCam.block = true;
		Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
		gui_tutorialBig.text = Localization.instance.Get (("Tutorial" + no + "Title"));
		gui_tutorialSmall.text = Localization.instance.Get (("Tutorial" + no + "Text"));
		NGUITools.SetActive (gui_tutorial, true);
		NGUITools.SetActive (gui_partsPanel, false);
		NGUITools.SetActive (gui_garagePanel, false);
		NGUITools.SetActive (gui_carPanel, false);
	}
	/// <summary>
	/// The mode is restored under the same menu list ShowTutorialWindow used to save it, so a
	/// menu's own saved mode is left in place.
	/// </summary>
	public virtual void CloseTutorialWindow () {
		NGUITools.SetActive (gui_tutorial, false);
		if (!showParkingMenu && 
			!showInventory && 
			!showInventoryRepair && 
			!showInventoryPartSelect && 
			!showOrders && 
			!showMoveCar && 
			!showOrderInfo && 
			!showToolboxMenu && 
			!showCustomizeGarage)
			SaveRestoreLastMode (false);
		showTutorialWindow = false;
	}
	/// <summary>
	/// Closes the current window, then passes each index from 0 to 9 to SetTutorial.
	/// </summary>
	public virtual void CancelTutorials () {
		CloseTutorialWindow ();
		for (int i = 0; i < 10; i++) {
			Get ().SetTutorial ((i));
		}
	}
	public virtual void AskWindow (string text, UIEventListener.VoidDelegate okButtonSendTo, bool localize, bool forPC) {
		// The mode is saved only when no menu has saved it already, and CancelWindow restores it
		// under the same list of menus.
		if (!showParkingMenu && 
			!showInventory && 
			!showInventoryRepair && 
			!showInventoryPartSelect && 
			!showOrders && 
			!showOrderInfo && 
			!showMoveCar && 
			!showMap && 
			!showToolboxMenu && 
			!showCustomizeGarage && 
			mode != gameMode.PaintShop && 
			!showTablet && 
			!pause)
			SaveRestoreLastMode (true);
		// The description line is cleared only when the inventory, parking and repair menus are
		// closed, so those menus keep their text.
		if (!showInventory && !showParkingMenu && !showInventoryRepair)
			SetIODescription ((string.Empty), (string.Empty), string.Empty);
		raycast.enabled = false;
		popupWindow = true;
		Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
		CharacterControl (false);
		mouseLook.readInput = false;
		maxCam.block = true;
		// forPC picks both the prefab and the parent panel, so the PC window always sits under
		// gui_askPanelPC.
		var go = (!forPC ? Resources.Load ("AskWindow") : Resources.Load ("AskWindowPC"));
		GameObject newItem = (!forPC ? NGUITools.AddChild (gui_askPanel, (GameObject)go) : NGUITools.AddChild (gui_askPanelPC, (GameObject)go));
		newItem.transform.localPosition = (new Vector3 (0, 0, -8));
		if (localize) {
			((UILabel)((UILabel)newItem.transform.FindChild ("question").GetComponent (typeof(UILabel)))).text = Localization.instance.Get (text);
		} else {
			((UILabel)((UILabel)newItem.transform.FindChild ("question").GetComponent (typeof(UILabel)))).text = text;
		}
		// NGUI passes the clicked button to the handler. CancelWindow destroys that button's
		// parent, so the buttons must be direct children of the window root.
		UIEventListener.Get (newItem.transform.FindChild ("YesButton").gameObject).onClick = okButtonSendTo;
		UIEventListener.Get (newItem.transform.FindChild ("NoButton").gameObject).onClick = CancelWindow;
	}
	public virtual void InformationWindow (string text, bool forPC) {
		// InformationWindowNoLocal repeats this list, and the window goes to the PC panel when
		// forPC is set.
		if (!showParkingMenu && 
			!showInventory && 
			!showInventoryRepair && 
			!showInventoryPartSelect && 
			!showOrders && 
			!showOrderInfo && 
			!showMoveCar && 
			!showToolboxMenu && 
			!showMap && 
			!showCustomizeGarage && 
			mode != gameMode.PaintShop && 
			!showTablet)
			SaveRestoreLastMode (true);
		if (!showInventory && !showParkingMenu && !showInventoryRepair)
			SetIODescription ((string.Empty), (string.Empty), string.Empty);
		raycast.enabled = false;
		popupWindow = true;
		Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
		CharacterControl (false);
		mouseLook.readInput = false;
		maxCam.block = true;
		var go = (!forPC ? Resources.Load ("InformationWindow") : Resources.Load ("InformationWindowPC"));
		GameObject newItem = (!forPC ? NGUITools.AddChild (gui_askPanel, (GameObject)go) : NGUITools.AddChild (gui_askPanelPC, (GameObject)go));
		newItem.transform.localPosition = (new Vector3 (0, 0, -8));
		((UILabel)((UILabel)newItem.transform.FindChild ("question").GetComponent (typeof(UILabel)))).text = Localization.instance.Get (text);
		// The single button closes the window through CancelWindow.
		UIEventListener.Get (newItem.transform.FindChild ("YesButton").gameObject).onClick = CancelWindow;
	}
	/// <summary>
	/// Works like InformationWindow, but shows text as given instead of looking it up in
	/// Localization.
	/// </summary>
	public virtual void InformationWindowNoLocal (string text, bool forPC) {
		if (!showParkingMenu && 
			!showInventory && 
			!showInventoryRepair && 
			!showInventoryPartSelect && 
			!showOrders && 
			!showOrderInfo && 
			!showMoveCar && 
			!showToolboxMenu && 
			!showMap && 
			!showCustomizeGarage && 
			mode != gameMode.PaintShop && 
			!showTablet)
			SaveRestoreLastMode (true);
		if (!showInventory && !showParkingMenu && !showInventoryRepair)
			SetIODescription ((string.Empty), (string.Empty), string.Empty);
		raycast.enabled = false;
		popupWindow = true;
		Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
		CharacterControl (false);
		mouseLook.readInput = false;
		maxCam.block = true;
		var go = (!forPC ? Resources.Load ("InformationWindow") : Resources.Load ("InformationWindowPC"));
		GameObject newItem = (!forPC ? NGUITools.AddChild (gui_askPanel, (GameObject)go) : NGUITools.AddChild (gui_askPanelPC, (GameObject)go));
		newItem.transform.localPosition = (new Vector3 (0, 0, -8));
		((UILabel)((UILabel)newItem.transform.FindChild ("question").GetComponent (typeof(UILabel)))).text = text;
		UIEventListener.Get (newItem.transform.FindChild ("YesButton").gameObject).onClick = CancelWindow;
	}
	/// <summary>
	/// Destroys the clicked button's parent, which is the whole window. It restores the mode unless
	/// a menu, the paint shop, the tablet or pause still holds it, then clears popupWindow so
	/// Update takes input again. A null go does nothing, and popupWindow stays set.
	/// </summary>
	public virtual void CancelWindow (GameObject go) {
		if (go != null) {
			Destroy (go.transform.parent.gameObject);
			if (!showParkingMenu && 
				!showInventory && 
				!showInventoryRepair && 
				!showInventoryPartSelect && 
				!showOrders && 
				!showOrderInfo && 
				!showMoveCar && 
				!showOrderInfo && 
				!showToolboxMenu && 
				!showMap && 
				!showCustomizeGarage && 
				mode != gameMode.PaintShop && 
				!showTablet && 
				!pause)
				SaveRestoreLastMode (false);
			popupWindow = false;
		}
	}
	public virtual void ChangeMusic () {
		RadioPlaylist.Get ().ChangeStation (true);
	}
	public virtual void StopRadio () {
		RadioPlaylist.Get ().StopRadio ();
	}
	public virtual void UnmountCompeleSFX () {
	}
	public virtual void PlaceBolt () {
		audioBoltPlace.Play ();
	}
	/// <summary>
	/// SendMessage calls PlayRandom on the components of the audio object's GameObject.
	/// </summary>
	public virtual void PartTakeOffSFX () {
		((audioMetalPart)).SendMessage ("PlayRandom");
	}
	/// <summary>
	/// Plays the ratchet for half a second and then pauses it, so the next call picks up where it
	/// stopped. A call made while it is playing does nothing.
	/// </summary>
	public virtual IEnumerator UnMountSFX () {
		if (!audioRatchet.isPlaying) {
			audioRatchet.Play ();
			yield return new WaitForSeconds (0.5f);
			audioRatchet.Pause ();
		}
	}
	/// <summary>
	/// Same as UnMountSFX, but first moves the source to pos so the sound comes from that point.
	/// </summary>
	public virtual IEnumerator UnMountSFX3D (Vector3 pos) {
		if (!audioRatchet.isPlaying) {
			audioRatchet.transform.position = (pos);
			audioRatchet.Play ();
			yield return new WaitForSeconds (0.5f);
			audioRatchet.Pause ();
		}
	}
	public virtual void PlayMetalSqSFX () {
		((audioMetalSq)).SendMessage ("PlayRandom");
	}
	/// <summary>
	/// The bool test skips a missing audio source instead of calling it.
	/// </summary>
	public virtual void PlayMaterialSFX () {
		if ((bool)audioMaterial) {
			((audioMaterial)).SendMessage ("PlayRandom");
		}
	}
	public virtual void PlaySwitchSFX () {
		if ((bool)audioSwitch) {
			audioSwitch.Play ();
		}
	}
	public virtual void PlayErrorSFX () {
		if ((bool)audioError) {
			audioError.Play ();
		}
	}
	public virtual void PlayRepairFailSFX () {
		if ((bool)audioRepairFail) {
			audioRepairFail.Play ();
		}
	}
	public virtual void PlayExamineSFX () {
		if ((bool)audioExamine) {
			audioExamine.Play ();
		}
	}
	public virtual void PlaySitDownSFX () {
		audioSitDown.Play ();
	}
	public virtual void UnMountSFXAll () {
		((audioBoltPart)).SendMessage ("PlayRandom");
	}
	/// <summary>
	/// Does nothing unless canDoPause is set. In PaintShop and PathTest the mode is neither saved
	/// nor restored, so that mode's own state stays as it is.
	/// </summary>
	public virtual void SwitchPause () {
		if (!canDoPause) {
			return;
		}
		GameObject go = null;
		go = gui_pause;
		if (!pause) {
			SetIODescription ((string.Empty), (string.Empty), string.Empty);
			if (mode != gameMode.PaintShop && mode != gameMode.PathTest) {
				SaveRestoreLastMode (true);
			}
			raycast.enabled = false;
			allowIcons = false;
			CharacterControl (false);
			mouseLook.readInput = false;
			maxCam.block = true;
			Cursor3D.Get ().SwitchMouseMode (mouseMode.freewin);
			NGUITools.SetActive (go, true);
			NGUITools.SetActive (gui_partsPanel, false);
			NGUITools.SetActive (gui_garagePanel, false);
			NGUITools.SetActive (gui_carPanel, false);
			pause = true;
		} else {
			if (mode != gameMode.PaintShop && mode != gameMode.PathTest) {
				SaveRestoreLastMode (false);
			}
			NGUITools.SetActive (go, false);
			pause = false;
		}
	}
	/// <summary>
	/// Plays the air ratchet in three stages. The loop clip starts muted together with the start
	/// clip so the two stay in step, and it is unmuted when the start clip ends. The loop stops
	/// once airrachet_timer reaches 0.2 s, then the end clip plays. airrachet_run keeps Update's
	/// per-frame StartCoroutine calls from stacking copies.
	/// </summary>
	public virtual IEnumerator PlayAirRatched () {
		if (!airrachet_run) {
			airrachet_run = true;
			audioAirRatchet0.Play ();
			audioAirRatchet1.volume = (0);
			audioAirRatchet1.Play ();
			yield return new WaitForSeconds (audioAirRatchet0.clip.length);
			audioAirRatchet1.volume = (1.0f);
			while (airrachet_timer < 0.2f) {
				yield return null;
			}
			audioAirRatchet1.Stop ();
			audioAirRatchet2.Play ();
			yield return new WaitForSeconds (audioAirRatchet2.clip.length);
			airrachet_run = false;
			playAirRatched = false;
		}
	}
	/// <summary>
	/// Nothing runs until GlobalData reports that the game has loaded.
	/// </summary>
	public virtual void Update () {
		if (!GlobalData.Get ().isLoaded ()) {
			return;
		}
		// The timer grows by deltaTime only while airrachet_end is true and airrachet_internal_end
		// is false, and any other frame resets it to 0. airrachet_end is set true after each
		// start, so a quiet stretch of about 12 frames at 60 fps ends the loop.
		if (playAirRatched) {
			if (airrachet_end && !airrachet_internal_end) {
				airrachet_timer += Time.deltaTime;
			} else {
				airrachet_timer = (0);
			}
			StartCoroutine (PlayAirRatched ());
			airrachet_end = (true);
		}
		// While a popup window is open, the frame ignores all input below.
		if (!popupWindow) {
			if (photoMode) {
				// In photo mode, holding takes a photo, a click plays the focus sound and turns on
				// autofocus, and F5 with vertical mouse movement changes the focal size.
				if (canTakePhoto && (Cursor3D.Get ().IsHold1 ())) {
					StartCoroutine (TakePhoto ());
				}
				if (canTakePhoto && Input.GetMouseButtonDown (0)) {
					audioCameraFocus.Play ();
					raycast.autoFocus = (true);
				}
				if (canTakePhoto && Input.GetKey (KeyCode.F5)) {
					raycast.SetFocalSize ((raycast.GetFocalSize () - Input.GetAxisRaw ("Mouse Y")));
				}
				photoModeLabel.text = Camera.main.transform.position.ToString ("00.0") + "\n" + "fov " + Camera.main.fieldOfView.ToString ("000") + "\n" + "roll " + mouseLook.GetCameraRoll ().ToString ("000.0") + "°\n" + "ap " + raycast.GetFocalSize ().ToString ("00.000");
			}
			if (haveOilBin && canPlaceOilBin && Input.GetMouseButtonDown (0)) {
				StartCoroutine (TakeOilBin ());
			}
			// Holding the button while the inventory is open sells the whole inventory.
			if (showInventory && Cursor3D.Get ().IsHold1 ()) {
				SellAllInventory ();
			}
			// Escape is ignored while the examine tool is up or oil is draining. The else-if order
			// sets priority: each press closes only the first open view found. Pause is reached
			// only when nothing else matches and the mode is neither PathTest nor PaintShop.
			if (Input.GetKeyDown (KeyCode.Escape) && !showExamineTool && !oilDrain) {
				if (photoMode) {
					if (canTakePhoto) {
						StartCoroutine (SwitchPhotoMode ());
					}
				} else {
					if (haveOilBin && canPlaceOilBin) {
						StartCoroutine (TakeOilBin ());
					} else if (showExamineReport) {
						ShowExamineReport ();
					} else if (showCustomizeGarage) {
						ShowCustomizeGarage ();
					} else if (showToolboxMenu) {
						ShowToolboxMenu ();
					} else if (showPickCar) {
						PickCarCancel ();
					} else if (showTutorialWindow) {
						CloseTutorialWindow ();
					} else if (switchOilInspect) {
						// null is enough here: SwitchOilInspect's closing branch and OilRefill's
						// billing branch use the objects stored when they opened.
						SwitchOilInspect (null);
					} else if (showInventoryRepair) {
						ShowRepair (-1);
						StartCoroutine (Inventory.Get ().RefreshInventoryMenuConditions ());
						StartCoroutine (InventoryBody.Get ().RefreshInventoryMenuConditions ());
					} else if (showInventory) {
						ShowInventory ();
					} else if (oilRefill) {
						OilRefill (null);
					} else if (showInventoryPartSelect) {
						// 999 is the cancel value for both selection panels.
						SelectPartToMount (999);
					} else if (showMoveCar) {
						ShowMoveCarSelect (999);
					} else if (showParkingMenu) {
						ShowParkingMenu ();
					} else if (showOrders) {
						OpenPhoneOrders ();
					} else if (mode == gameMode.Computer) {
						CloseComputer ();
					} else if (showOrderInfo) {
						ShowOrderInfo ();
					} else if (showMap) {
						ShowMap ();
					} else if (mode == gameMode.PartSelect) {
						// Leaving part selection resets the highlight materials and part scripts
						// before returning on foot.
						IOMouseOverIO.ReinitMaterials ();
						SetPartScripts (IOMouseOverGO, false);
						GarageOnFoot ();
					} else if (mode == gameMode.PartSelectMount) {
						CleanUnfinishedMount ();
						IOMouseOverIO.ReinitMaterials ();
						SetPartScripts (IOMouseOverGO, false);
						GarageOnFoot ();
					} else if (mode == gameMode.Interior) {
						GarageOnFoot ();
					} else if (mode == gameMode.PartUnMount) {
						// Leaving unmount or mount mode first lifts the mode-change block, then
						// cleans up the unfinished step and returns to the matching selection
						// mode.
						BlockModeChange (false);
						CleanUnfinishedUnMount ();
						PartSelectMode ();
					} else if (mode == gameMode.PartMount) {
						BlockModeChange (false);
						CleanUnfinishedMount ();
						PartSelectMountMode ();
					} else if (mode == gameMode.ExamineCondition) {
						IOMouseOverIO.ReinitMaterials ();
						SetPartScripts (IOMouseOverGO, false);
						IOMouseOverCarLoader.HideCarConditions ();
						GarageOnFoot ();
					} else if (mode != gameMode.PathTest && mode != gameMode.PaintShop) {
						SwitchPause ();
					}
				}
			}
			// This gate does not check showOrderInfo, unlike the hotkey gate below, so T still
			// opens the tablet while order info is shown.
			if (!showParkingMenu && 
				!showInventory && 
				!showInventoryPartSelect && 
				!showMoveCar && 
				!showOrders && 
				!switchOilInspect && 
				!oilRefill && 
				!oilDrain && 
				!showTutorialWindow && 
				!showExamineReport && 
				!showExamineTool && 
				!showInventoryRepair && 
				!showToolboxMenu && 
				!pause && 
				!showTablet && 
				!haveOilBin && 
				!showMap && 
				!showCustomizeGarage) {
				if (Input.GetKeyDown (KeyCode.T)) {
					if (mode == gameMode.PartSelect
						|| mode == gameMode.PartSelectMount
						|| mode == gameMode.ExamineCondition
						|| mode == gameMode.Garage
						|| mode == gameMode.GarageAssemble) {
						if (Get ().GetSkillUnLocks (3)) {
							StartCoroutine (ShowTablet (true));
						}
					}
				}
			}
			if (!showParkingMenu && 
				!showInventory && 
				!showInventoryPartSelect && 
				!showMoveCar && 
				!showOrders && 
				!showOrderInfo && 
				!switchOilInspect && 
				!oilRefill && 
				!oilDrain && 
				!showTutorialWindow && 
				!showExamineReport && 
				!showExamineTool && 
				!showInventoryRepair && 
				!showToolboxMenu && 
				!pause && 
				!showTablet && 
				!haveOilBin && 
				!showMap && 
				!showCustomizeGarage) {
				// Each mode switch returns at once, so only one hotkey takes effect per frame.
				if ((Input.GetKeyDown (KeyCode.Alpha1) || Input.GetKeyDown (KeyCode.Ampersand))) {
					if (mode == gameMode.PartSelectMount || mode == gameMode.ExamineCondition) {
						if (!blockModeChange) {
							FocusOnPart (null);
							CleanUnfinishedUnMount ();
							CleanUnfinishedMount ();
							PartSelectMode ();
							return;
						}
					}
				}
				// In Garage this key is handled further down and calls CarMountMode instead.
				if ((Input.GetKeyDown (KeyCode.Alpha2) || Input.GetKeyDown (KeyCode.World0))) {
					if (mode == gameMode.PartSelect || mode == gameMode.ExamineCondition) {
						if (!blockModeChange) {
							FocusOnPart (null);
							CleanUnfinishedUnMount ();
							CleanUnfinishedMount ();
							PartSelectMountMode ();
							return;
						}
					}
				}
				if ((Input.GetKeyDown (KeyCode.Alpha3) || Input.GetKeyDown (KeyCode.DoubleQuote))) {
					if (mode == gameMode.PartSelect || mode == gameMode.PartSelectMount) {
						if (!blockModeChange) {
							ExamineMode ();
							return;
						}
					}
				}
				// F1 to F3 open examine tools only in ExamineCondition and only with skills 20 to
				// 22 unlocked. When one of them is pressed there, the remaining keys are not
				// checked this frame.
				if (Input.GetKeyDown (KeyCode.F1) && mode == gameMode.ExamineCondition) {
					if (Get ().GetSkillUnLocks (20)) {
						StartCoroutine (ShowExamineTool ("obdtool"));
					}
				} else if (Input.GetKeyDown (KeyCode.F2) && mode == gameMode.ExamineCondition) {
					if (Get ().GetSkillUnLocks (21)) {
						StartCoroutine (ShowExamineTool ("cylindertool"));
					}
				} else if (Input.GetKeyDown (KeyCode.F3) && mode == gameMode.ExamineCondition) {
					if (Get ().GetSkillUnLocks (22)) {
						StartCoroutine (ShowExamineTool ("electronictool"));
					}
				} else {
					if (Input.GetKeyDown (KeyCode.I)) {
						if (mode == gameMode.PartSelect
							|| mode == gameMode.PartSelectMount
							|| mode == gameMode.ExamineCondition
							|| mode == gameMode.Garage
							|| mode == gameMode.GarageAssemble) {
							ShowInventory ();
							return;
						}
					}
					// In Garage, H toggles the body and skips the C, M, O and number keys for this
					// frame.
					if (Input.GetKeyDown (KeyCode.H) && mode == gameMode.Garage) {
						if (IOMouseOverCarLoader) {
							IOMouseOverCarLoader.SwitchBody ();
						}
					} else {
						// C, M and O return in the listed modes even with no car targeted, so the
						// key press does nothing further.
						if (Input.GetKeyDown (KeyCode.C)) {
							if (mode == gameMode.Garage || mode == gameMode.GarageAssemble) {
								if (IOMouseOverCarLoader) {
									IOMouseOverCarLoader.SwitchConditions ();
								}
								return;
							}
						}
						if (Input.GetKeyDown (KeyCode.M)) {
							if (mode == gameMode.Garage || mode == gameMode.GarageAssemble) {
								if (IOMouseOverCarLoader) {
									ShowMoveCar ();
								}
								return;
							}
						}
						if (Input.GetKeyDown (KeyCode.O)) {
							if (mode == gameMode.Garage
								|| mode == gameMode.GarageAssemble
								|| mode == gameMode.PartSelect
								|| mode == gameMode.PartSelectMount
								|| mode == gameMode.ExamineCondition) {
								if (IOMouseOverCarLoader) {
									ShowOrderInfo ();
								}
								return;
							}
						}
						if ((Input.GetKeyDown (KeyCode.Alpha2) || Input.GetKeyDown (KeyCode.World0)) && mode == gameMode.Garage) {
							if (IOMouseOverCarLoader) {
								CarMountMode ();
								return;
							}
						}
						// In GarageAssemble, key 1 goes back to normal car mode. Key 1 in the part
						// modes was already handled above.
						if (Input.GetKeyDown (KeyCode.Alpha1) || Input.GetKeyDown (KeyCode.Ampersand)) {
							if (mode == gameMode.GarageAssemble) {
								CarNormalMode ();
							}
						}
					}
				}
			}
		}
	}
}
