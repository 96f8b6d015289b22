/*
 * Runs the garage's mode switches for a Unity MonoBehaviour: entering and leaving the customize
 * view, paint shop, path test, auction and photo mode, buying garage upgrades, labelling hovered
 * parts, finding car loaders and parking slots, and choosing which part group can be unmounted.
 * Most transitions are coroutines that freeze the player, fade to black, wait, reconfigure the
 * fixed camera and NGUI panels, then fade back in. Shared fields link the calls: GoToPaintShop and
 * GoToPathTest store a loader that PaintShopDone and PathTestDone consume and clear, UpgradeObject
 * sets the request that UpgradeYes applies, and WorkOnIO sets UnmountGroup, which IsPartAccessible
 * reads.
 */
using System;
public partial class GameScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Toggles the customize view. Entering saves the current mode, blocks the raycast and
    /// character, pins fixCam at customizeCameraPos with zero shifts and a 50 FOV, and shows only
    /// the customize GUI. Leaving restores the saved mode, and this branch itself resets only the
    /// flag and that panel.
    /// </summary>
    public virtual void ShowCustomizeGarage() { if (!showCustomizeGarage) { showCustomizeGarage = true; SaveRestoreLastMode(true); SetIODescription(string.Empty, string.Empty, string.Empty); raycast.blocked = true; allowIcons = false; CharacterControl(false); ((UnityEngine.Behaviour)mouseLook).enabled = false; mouseLook.readInput = false; maxCam.block = true; fixCam.pos = customizeCameraPos; fixCam.readInput = false; fixCam.camShift = new UnityEngine.Vector3(0, 0, 0); fixCam.rotShift = new UnityEngine.Vector3(0, 0, 0); fixCam.noSmooth = true; fixCam.SetFOV(50); ((UnityEngine.Behaviour)fixCam).enabled = true; Cursor3D.Get().SwitchMouseMode(mouseMode.freewin); NGUITools.SetActive(gui_customizeGarage, true); NGUITools.SetActive(gui_partsPanel, false); NGUITools.SetActive(gui_garagePanel, false); NGUITools.SetActive(gui_carPanel, false); } else { SaveRestoreLastMode(false); showCustomizeGarage = false; NGUITools.SetActive(gui_customizeGarage, false); } }
    /// <summary>
    /// Must run through StartCoroutine. Garage place 3 is the slot this code reads as the paint
    /// shop.
    /// </summary>
    public virtual System.Collections.IEnumerator GoToPaintShop()
    {
        // Already in the paint shop, so nothing is re-initialised.
        if (mode == gameMode.PaintShop) yield break;
        // The occupancy check runs before FreezePlayer, so an empty slot just shows a message and
        // leaves the player free. The one-second wait matches the fade, so the camera and GUI
        // switch happen behind a black screen. paintShopCarLoader is kept for PaintShopDone.
        if (!CarLoaderPlaces.Get().GetOccupied(3)) { InformationWindow("GUI_NoCarInPaintShop", false); yield break; } FreezePlayer(true); mode = gameMode.PaintShop; SetIODescription(string.Empty, string.Empty, string.Empty); NGUITools.SetActive(gui_partsPanel, false); NGUITools.SetActive(gui_garagePanel, false); NGUITools.SetActive(gui_carPanel, false); ScreenFader.Get().FadeToBlack(1f); yield return new UnityEngine.WaitForSeconds(1f); var carLoader = FindCarLoaderByPlace(3); paintShopCarLoader = carLoader; NGUITools.SetActive(gui_paintshop, true); fixCam.pos = paintShopCameraPos; fixCam.readInput = false; fixCam.camShift = new UnityEngine.Vector3(0, 0, 0); fixCam.rotShift = new UnityEngine.Vector3(0, 0, 0); fixCam.noSmooth = true; fixCam.SetFOV(40); ((UnityEngine.Behaviour)fixCam).enabled = true; Cursor3D.Get().SwitchMouseMode(mouseMode.freewin); var logic = (PaintshopLogic)UnityEngine.Object.FindObjectOfType(typeof(PaintshopLogic));
        // The loader is assigned before Init so that Init works on the car in place 3.
        logic.carLoader = carLoader;
        logic.Init();
        // The coroutine ends right after starting the fade-in and does not wait for it.
        ScreenFader.Get().FadeToScreen(1f);
    }
    public virtual System.Collections.IEnumerator PaintShopDone()
    {
        // Pause is lifted first so the fades and waits run. After the screen is black, the free
        // garage place is looked up. If it is place 0 or 1, the loops below poll once per frame
        // until that lifter can accept a car.
        if (pause) SwitchPause(); ScreenFader.Get().FadeToBlack(1f); yield return new UnityEngine.WaitForSeconds(1f); NGUITools.SetActive(gui_paintshop, false); var freePlace = CarLoaderPlaces.Get().FindFreePlaceInGarage();
        while (freePlace == 0 && !lifter[0].CanAcceptCar()) yield return null;
        while (freePlace == 1 && !lifter[1].CanAcceptCar()) yield return null;
        // The player returns on foot before the car moves to the free place. The stored loader is
        // then cleared and the player unfrozen. The final wait keeps the coroutine alive until the
        // fade-in finishes.
        GarageOnFoot(); paintShopCarLoader.ChangePosition(freePlace); paintShopCarLoader = null; FreezePlayer(false); ScreenFader.Get().FadeToScreen(1f); yield return new UnityEngine.WaitForSeconds(1f);
    }
    public virtual System.Collections.IEnumerator GoToPathTest()
    {
        if (mode == gameMode.PathTest) yield break;
        // Same flow as the paint shop, but for place 4. The player is seated inside the car in
        // PathTest mode and the diagnostic screen is shown instead of the paint shop GUI.
        if (!CarLoaderPlaces.Get().GetOccupied(4)) { InformationWindow("GUI_NoCarInPathTest", false); yield break; } FreezePlayer(true); mode = gameMode.PathTest; SetIODescription(string.Empty, string.Empty, string.Empty); ScreenFader.Get().FadeToBlack(1f); yield return new UnityEngine.WaitForSeconds(1f); var carLoader = FindCarLoaderByPlace(4); pathTestCarLoader = carLoader; SitInside(carLoader, true, gameMode.PathTest); NGUITools.SetActive(gui_diagscreen, true); var logic = (PathTestLogic)UnityEngine.Object.FindObjectOfType(typeof(PathTestLogic));
        logic.carLoader = carLoader;
        logic.Init();
        ScreenFader.Get().FadeToScreen(1f);
    }
    public virtual System.Collections.IEnumerator PathTestDone()
    {
        // Unlike PaintShopDone, there is no fade to black and no wait for a free lifter. Each
        // finished test adds 2 XP. The report coroutine gets pathTestCarLoader as an argument, so
        // nulling the field afterwards does not affect the report.
        if (pause) SwitchPause(); NGUITools.SetActive(gui_diagscreen, false); GarageOnFoot(); pathTestCarLoader.ChangePosition(CarLoaderPlaces.Get().FindFreePlaceInGarage()); FreezePlayer(false); GlobalData.xp += 2; ScreenFader.Get().FadeToScreen(1f); yield return new UnityEngine.WaitForSeconds(1f); StartCoroutine_Auto(MakeExamineReport("pathtest", pathTestCarLoader)); pathTestCarLoader = null;
    }
    public virtual System.Collections.IEnumerator GoToAuction()
    {
        // Parking occupancy is refreshed before searching. The auction needs garageUnLocks[8], the
        // index UpgradeObject assigns to "#parkingdoor", plus either a free parking slot or a free
        // garage place read from the save file. loadingScene stops a second concurrent start, and
        // the game is saved before the scene changes.
        CheckParkingOccupied(); if (!garageUnLocks[8]) { InformationWindow("GUI_WymaganyParking", false); yield break; } var place = FindFreeParkingPlace(); GaragePlace freePlaceInGarage = CarLoaderPlaces.FindFreePlaceInGarage_fromFile(); if (place == -1 && freePlaceInGarage.placeNo == -1) { InformationWindow("GUI_CarsLimitAuctionNew", false); yield break; } if (loadingScene) yield break; loadingScene = true; GlobalData.Get().SaveGame();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        while (!GlobalData.Get().isSaved()) yield return null;
        ScreenFader.Get().FadeToBlack(1f);
        yield return new UnityEngine.WaitForSeconds(1f);
        // The scene is loaded only after the fade to black has had its full second.
        Loading.LoadScene("AuctionRoom");
    }
    public virtual void GoToTestDrive()
    {
        // Test drive only opens the car picker, keyed by the localisation id it passes.
        ShowPickCar("PickCarTestDrive");
    }
    /// <summary>
    /// Toggles photo mode. Entering and leaving each play the camera sound and a fade-in.
    /// </summary>
    public virtual System.Collections.IEnumerator SwitchPhotoMode()
    {
        if (!photoMode)
        {
            // The camera's depth-of-field state is saved in wasDof and then forced on. In the
            // loop, each car first hides its condition display in the body, then shows its body in
            // the increment step, before num advances. Most panels are hidden and the IO hints
            // become focus and take-photo.
            photoMode = true; wasDof = ((DepthOfField34)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(DepthOfField34))).enabled; ((UnityEngine.Behaviour)((DepthOfField34)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(DepthOfField34)))).enabled = true; Cursor3D.Get().HideCursor(); audioCameraTurnOn.Play(); ScreenFader.Get().FadeToScreen(1f); int num = 0; CarLoader[] array = carOnScene; for (int length = array.Length; num < length; array[num].ShowHideBody(true), num++) { array[num].HideCarConditions(); } PlayMaterialSFX(); mode = gameMode.PhotoMode; SetIODescription(string.Empty, Localization.instance.Get("GUI_PM_Focus"), Localization.instance.Get("GUI_PM_TakePhoto")); NGUITools.SetActive(gui_statsPanel, false); NGUITools.SetActive(gui_partsPanel, false); NGUITools.SetActive(gui_garagePanel, false); NGUITools.SetActive(gui_carPanel, false); mouseLook.SetPhotoMode(true); NGUITools.SetActive(gui_photoModeOverlay, true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            // canTakePhoto turns true only half a second after entering, once the transition has
            // played.
            canTakePhoto = true;
        }
        else
        {
            // Restores depth of field to wasDof and re-enables auto focus. The mode is set to
            // Garage rather than to whatever mode was active before photo mode.
            photoMode = false; audioCameraTurnOn.Play(); ScreenFader.Get().FadeToScreen(1f); ((UnityEngine.Behaviour)((DepthOfField34)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(DepthOfField34)))).enabled = wasDof; Cursor3D.Get().ShowCursor(); canTakePhoto = false; mouseLook.SetPhotoMode(false); mode = gameMode.Garage; raycast.autoFocus = true; NGUITools.SetActive(gui_photoModeOverlay, false); NGUITools.SetActive(gui_statsPanel, true);
            UpdateGUIControlsInfo();
        }
    }
    /// <summary>
    /// Input and canTakePhoto are cleared and the overlay and hints hidden, so they do not appear
    /// in the shot. A MirrorReflection, if the scene has one, is switched on for the photo.
    /// </summary>
    public virtual System.Collections.IEnumerator TakePhoto() { canTakePhoto = false; mouseLook.readInput = false; NGUITools.SetActive(gui_photoModeOverlay, false); SetIODescription(string.Empty, string.Empty, string.Empty); var mirror = (MirrorReflection)UnityEngine.Object.FindObjectOfType(typeof(MirrorReflection));
        // The 0.1 second wait lets the hidden overlay and enabled mirror take effect before the
        // photo is captured through SteamScript.
        if (mirror) ((UnityEngine.Behaviour)mirror).enabled = true; yield return new UnityEngine.WaitForSeconds(0.1f); audioCameraPhoto.Play(); SteamScript.MakePhoto();
        // After a second the overlay and hints return. The mirror goes back to the user's
        // mirror-reflection setting rather than to its earlier state, and input is re-enabled.
        yield return new UnityEngine.WaitForSeconds(1f); NGUITools.SetActive(gui_photoModeOverlay, true); if (mirror) ((UnityEngine.Behaviour)mirror).enabled = GameSettings.mirrorRefl; SetIODescription(string.Empty, Localization.instance.Get("GUI_PM_Focus"), Localization.instance.Get("GUI_PM_TakePhoto")); canTakePhoto = true; mouseLook.readInput = true;
    }
    /// <summary>
    /// Maps an upgrade key to a money price (price), an XP requirement (price2) and a garageUnLocks
    /// index (lastUpgradeRequest). It then shows an XP message, a money message or a confirmation
    /// whose yes button calls UpgradeYes.
    /// </summary>
    public virtual void UpgradeObject(string type)
    {
        // These defaults hold when type matches none of the keys: a price of 10000, no XP
        // requirement, no description and a request of -1.
        var price = 10000; var price2 = 0; string desc = null; var notEnoughXP = false; lastUpgradeRequest = -1; lastUpgradePrice = 0;
        // Example with 6000 XP: 6000 >= 5000, so the request becomes 0. The prompt is the upgrade
        // title, then the localised name in [FFCC00] yellow, then a white "for" label and "10000"
        // plus the currency in yellow. The bracketed hex codes are NGUI colour tags.
        if (type == "#paintdoor") { price = 10000; price2 = 5000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 0; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#dynodoor") { price = 30000; price2 = 5000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 1; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#pathdoor") { price = 15000; price2 = 2500; if (GlobalData.xp >= price2) { lastUpgradeRequest = 2; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#tyrechanger") { price = 10000; price2 = 1000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 3; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#wheelbalancer") { price = 10000; price2 = 1000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 4; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#springPuller") { price = 500; price2 = 500; if (GlobalData.xp >= price2) { lastUpgradeRequest = 5; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#batterycharger") { price = 500; price2 = 500; if (GlobalData.xp >= price2) { lastUpgradeRequest = 6; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#vendingmachine") { price = 2000; price2 = 500; if (GlobalData.xp >= price2) { lastUpgradeRequest = 7; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        // Index 8 is the unlock GoToAuction checks. No key here assigns index 9.
        if (type == "#parkingdoor") { price = 50000; price2 = 9000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 8; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get(type)), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        // The C and D parking expansions reuse the "#parkingdoor" name in the prompt but unlock
        // indices 10 and 11, which FindFreeParkingPlace reads.
        if (type == "#parkingC") { price = 50000; price2 = 10000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 10; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get("#parkingdoor")), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        if (type == "#parkingD") { price = 100000; price2 = 11000; if (GlobalData.xp >= price2) { lastUpgradeRequest = 11; desc = string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(Localization.instance.Get("GUI_UpgradeGarage"), "\n[FFCC00]"), Localization.instance.Get("#parkingdoor")), "\n[FFFFFF]"), Localization.instance.Get("GUI_ZaKwote")), "[FFCC00] "), price.ToString()), " "), Localization.instance.Get("GUI_Waluta")), " ?"); } else notEnoughXP = true; }
        // XP is checked before money. Example: "#dynodoor" with 3000 XP reports the 5000 XP
        // requirement, and money is not checked at all. The price is copied to lastUpgradePrice
        // only when the confirmation is shown.
        if (notEnoughXP) InformationWindowNoLocal(string.Concat(string.Format(Localization.instance.Get("GUI_NeedXPToUpgrade"), "[FFCC00]" + price2 + "[FFFFFF]", "\n[FFCC00]" + Localization.instance.Get(type)), "[FFFFFF]"), false); else if (!notEnoughXP && !GlobalData.GotMoney(price)) InformationWindowNoLocal(string.Concat(string.Format(Localization.instance.Get("GUI_NeedMoneyToUpgrade"), "[FFCC00]" + price + "[FFFFFF]", "\n[FFCC00]" + Localization.instance.Get(type)), "[FFFFFF]"), false);
        else { lastUpgradePrice = price; AskWindow(desc, new UIEventListener.VoidDelegate(UpgradeYes), false, false); }
    }
    /// <summary>
    /// Charges the price stored by UpgradeObject and sets the unlock. Only indices below 10 change
    /// the garage's look, so the parking expansions 10 and 11 skip ApplyGarageLook. An open parking
    /// menu is refreshed so it shows the new slots.
    /// </summary>
    public virtual void UpgradeYes(UnityEngine.GameObject go) { GlobalData.AddMoney(-lastUpgradePrice); ScreenFader.Get().FadeToScreen(1f); garageUnLocks[lastUpgradeRequest] = true; if (lastUpgradeRequest < 10) GarageLook.Get().ApplyGarageLook(lastUpgradeRequest); if (gui_parkingMenu.active) gui_parkingMenu.SendMessage("Refresh"); CancelWindow(go); lastUpgradeRequest = -1; }
    /// <summary>
    /// Closes the prompt and shows the not-enough-money message.
    /// </summary>
    public virtual void UpgradeNo(UnityEngine.GameObject go) { CancelWindow(go); InformationWindow("GUI_BrakKasy", false); }
    public virtual void SetPartMouseOver(PartScript part)
    {
        // The part's name key is its object name prefixed with "!", and the action hints depend on
        // the mode. A null part clears the hints, except in Garage mode, where they are left as
        // they are.
        partMouseOver = part; if (part != null) { if (mode == gameMode.PartSelect) SetIODescription(Localization.instance.Get("!" + part.name), Localization.instance.Get("GUI_LookAt"), Localization.instance.Get("GUI_TakeOff")); if (mode == gameMode.PartSelectMount) SetIODescription(Localization.instance.Get("!" + part.name), Localization.instance.Get("GUI_LookAt"), Localization.instance.Get("GUI_PutOn")); if (mode == gameMode.ExamineCondition) SetIODescription(Localization.instance.Get("!" + part.name), Localization.instance.Get("GUI_LookAt"), Localization.instance.Get("GUI_ExamineCon")); if (mode == gameMode.PartMount) SetIODescription(Localization.instance.Get("!" + part.name), Localization.instance.Get("GUI_BoltMount"), string.Empty); if (mode == gameMode.PartUnMount) SetIODescription(Localization.instance.Get("!" + part.name), Localization.instance.Get("GUI_BoltUnMount"), string.Empty); }
        else if (mode != gameMode.Garage) SetIODescription(string.Empty, string.Empty, string.Empty);

        // Sets the extra hint line that tells where an inaccessible part can be reached from.
        if (part != null) { int pgrp;
            // Example: a part in group 2 that IsPartAccessible rejects gets the text for
            // "GUI_AccessFrom2".
            if (mode == gameMode.PartSelect || mode == gameMode.PartSelectMount) { pgrp = Inventory.Get().GetItemPartGroup(part.GetID()); if (!IsPartAccessible(part.GetID())) SetBonusDescription(Localization.instance.Get("GUI_AccessFrom" + pgrp)); else SetBonusDescription(string.Empty); }
            else if (mode == gameMode.ExamineCondition) { var egrp = Inventory.Get().GetItemExamineGroup(part.GetID());
                // Examine groups 0, 20 and 40 use the same access check as part selection. Any
                // other group always shows where the part can be examined from, for example
                // "GUI_ExamineFrom7" for group 7, whatever its access.
                switch (egrp) { case 0: case 20: case 40: pgrp = Inventory.Get().GetItemPartGroup(part.GetID()); if (!IsPartAccessible(part.GetID())) SetBonusDescription(Localization.instance.Get("GUI_AccessFrom" + pgrp)); else SetBonusDescription(string.Empty); break; default: SetBonusDescription(Localization.instance.Get("GUI_ExamineFrom" + egrp)); break; } }
            else SetBonusDescription(string.Empty);
        }
        else SetBonusDescription(string.Empty);
    }
    public static int FindFreeParkingPlace()
    {
        // There are 12 slots by default, 18 with unlock 10 and 24 with unlock 11. Unlock 11 alone
        // gives 24 even without unlock 10. Returns the first free index below that limit, or -1 if
        // all are taken.
        var max = 12; if (garageUnLocks[10]) max = 18; if (garageUnLocks[11]) max = 24; UnityEngine.Debug.Log("parking places : " + max);
        for (var i = 0; i < max; i++) if (!parkingOccupied[i]) return i;
        return -1;
    }
    public virtual int FindFreeCarLoader()
    {
        var index = 0;
        // The result is the position in carOnScene of the first loader with no car to load, or -1
        // if every loader has one.
        foreach (var currentUp in carOnScene) { if (currentUp.carToLoad == string.Empty) return index; index++; }
        return -1;
    }
    public virtual CarLoader FindCarLoaderByPlace(int i)
    {
        // Returns the first loader on that place, or null if none. GoToPaintShop and GoToPathTest
        // use the result without a null check.
        foreach (var currentUp in carOnScene) if (currentUp.GetPlaceNo() == i) return currentUp;
        return null;
    }
    public virtual CarLoader FindCarLoaderByName(string name)
    {
        foreach (var currentUp in carOnScene) if (currentUp.name == name) return currentUp;
        return null;
    }
    public virtual CarLoader FindIOCarLoader(UnityEngine.GameObject go)
    {
        // Matches on the hierarchy root of go, so any child object of a car resolves to its
        // loader. Unlike the other lookups, the loop does not stop early, so the last matching
        // loader wins.
        CarLoader theUp = null; foreach (var up in carOnScene) if (up.GetRoot() == go.transform.root.gameObject) theUp = up;
        return theUp;
    }
    /// <summary>
    /// The rule depends on UnmountGroup. With 1, part groups 1 and 3 are accessible. With 2, groups
    /// 1, 2 and 3 are. Otherwise only an exact match counts. Example: UnmountGroup 2 and group 0
    /// returns false, while UnmountGroup -1 accepts only group -1.
    /// </summary>
    public virtual bool IsPartAccessible(int id) { int pgrp = Inventory.Get().GetItemPartGroup(id); int pgrpAct; if (UnmountGroup == 1) { if (pgrp == 0) pgrpAct = 0; else if (pgrp == 1) pgrpAct = 1; else if (pgrp == 2) pgrpAct = 0; else pgrpAct = pgrp == 3 ? 1 : 0; } else if (UnmountGroup == 2) { if (pgrp == 0) pgrpAct = 0; else if (pgrp == 1) pgrpAct = 1; else if (pgrp == 2) pgrpAct = 1; else pgrpAct = pgrp == 3 ? 1 : 0; } else pgrpAct = pgrp == UnmountGroup ? 1 : 0; return pgrpAct == 1; }
    public virtual void WorkOnIO()
    {
        // Control moves from the character and mouse look to the orbit camera, which is unblocked.
        CharacterControl(false); ((UnityEngine.Behaviour)mouseLook).enabled = false; ((UnityEngine.Behaviour)maxCam).enabled = true; maxCam.block = false;
        // The raised-lifter check comes first because it overrides every part type.
        var onLifterUp = IOMouseOverCarLoader.IsCarOnLifterUp();
        var onLifterDown = IOMouseOverCarLoader.IsCarOnLifter();
        // With the car raised, group 2 makes part groups 1, 2 and 3 accessible through
        // IsPartAccessible.
        if (onLifterUp) UnmountGroup = 2;
        else if (!onLifterUp)
        {
            // With the car on a lowered lifter, suspension maps to group 1 and the fuel tank,
            // driveshaft and exhaust to -1. Engine-bay systems map to group 0.
            if (onLifterDown)
            {
                switch (IOMouseOverType)
                {
                    case "#engine":
                    case "#airintake":
                    case "#battery":
                        UnmountGroup = 0;
                        break;
                    case "#suspension":
                        UnmountGroup = 1;
                        break;
                    case "#fueltank":
                    case "#driveshaft":
                    case "#exhaust":
                        UnmountGroup = -1;
                        break;
                    case "#cooling":
                    case "#abs":
                    case "#brakepump":
                        UnmountGroup = 0;
                        break;
                }
            }
            // Off the lifter, suspension also maps to -1. A type not listed in either switch
            // leaves UnmountGroup at its previous value.
            if (!onLifterDown)
            {
                switch (IOMouseOverType)
                {
                    case "#engine":
                    case "#airintake":
                    case "#battery":
                        UnmountGroup = 0;
                        break;
                    case "#suspension":
                        UnmountGroup = -1;
                        break;
                    case "#fueltank":
                    case "#driveshaft":
                    case "#exhaust":
                        UnmountGroup = -1;
                        break;
                    case "#cooling":
                    case "#abs":
                    case "#brakepump":
                        UnmountGroup = 0;
                        break;
                }
            }
        }
        NGUITools.SetActive(gui_partsPanel, true); UpdateGUIControlsInfo();
        // The camera is set to its maximum distance before the zoom is saved.
        maxCam.SetMaxDistance(); SaveZoom();
    }
    /// <summary>
    /// Passing true disables pausing, since the flag stores the opposite.
    /// </summary>
    public virtual void BlockPausing(bool b) => canDoPause = !b;
    /// <summary>
    /// Freezing saves the current mode before blocking raycast, character and mouse look.
    /// Unfreezing only calls SaveRestoreLastMode(false) to bring the saved state back.
    /// </summary>
    public virtual void FreezePlayer(bool b)
    {
        if (b)
        {
            SaveRestoreLastMode(true);
            raycast.blocked = true;
            CharacterControl(false);
            mouseLook.readInput = false;
            ((UnityEngine.Behaviour)mouseLook).enabled = false;
            maxCam.block = true;
        }
        else SaveRestoreLastMode(false);
    }
}
