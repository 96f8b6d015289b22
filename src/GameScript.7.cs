/*
 * GameScript is the garage scene's controller. Awake stores the instance that Get hands out, and
 * Start finds the orbit camera and the character before StartGarage waits for the profile, loads
 * the garage data and applies the bought looks. Raycast reports the hovered InteractiveObject
 * through SetIOMouseOver and SetIOMouseOverNull, which record the object, its "#type" string and
 * the car loader holding it. ClickIO then acts on that record by type. SaveRestoreLastMode keeps
 * one snapshot of the mode and control flags, so a mode can be left and the previous one put back.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Get returns null before any GameScript has woken, and the last one to wake
	/// replaces an earlier one.
	/// </summary>
	static GameScript instance;
	
	// scene references >>>>>>>>>>>>>>>>>>>>>>>>>
	public Raycast raycast;
	public fixedCamera fixCam;
	public MouseLook mouseLook;
	public OrderGeneratorScript orderGenerator;
	/// <summary>
	/// ClickIO uses entries 0 and 1 for "#lifter0" and "#lifter1".
	/// </summary>
	public Podnosnik[] lifter;
	public CarLoader[] carOnScene;
	public Transform customizeCameraPos;
	public Transform paintShopCameraPos;
	
	// hint labels: name, click action, hold action, bonus line
	public UILabel gui_IOName;
	public UILabel gui_IOAction1;
	public UILabel gui_IOAction2;
	public UILabel gui_IOBonus;
	
	public GameObject gui_customizeGarage;
	public GameObject gui_partsPanel;
	public GameObject gui_garagePanel;
	public GameObject gui_carPanel;
	public GameObject gui_paintshop;
	public GameObject gui_diagscreen;
	public GameObject gui_statsPanel;
	public GameObject gui_photoModeOverlay;
	public GameObject gui_parkingMenu;
	public GameObject gui_examineTools;
	public GameObject gui_phoneOrders;
	public GameObject gui_inventory;
	public GameObject gui_inventoryMount;
	public GameObject gui_inventoryRepair;
	public GameObject gui_examinereport;
	public GameObject gui_toolboxMenu;
	public GameObject gui_orderinfo;
	public GameObject gui_ourcarinfo;
	public GameObject gui_map;
	public GameObject gui_pickcar;
	public GameObject gui_moveCarPanel;
	public GameObject gui_inspectOil;
	public GameObject gui_tutorial;
	public GameObject gui_askPanel;
	public GameObject gui_askPanelPC;
	public GameObject gui_pause;
	public GameObject gui_partsModeBar;
	public GameObject gui_partsMode1;
	public GameObject gui_partsMode2;
	public GameObject gui_partsMode3;
	public GameObject gui_carModeBar;
	public GameObject gui_carMode1;
	public GameObject gui_carMode2;
	public UIGrid gui_examinereportgrid;
	public UIGrid gui_ourcarinfogrid;
	public UIGrid gui_pickcargrid;
	public UIWidget[] gui_tableToolWidget;
	public UIWidget[] gui_examineToolsWidget1;
	public UIWidget[] gui_examineToolsWidget2;
	public UIWidget[] gui_examineToolsWidget3;
	public UILabel gui_tutorialBig;
	public UILabel gui_tutorialSmall;
	public UILabel repairChanceLable;
	public UILabel photoModeLabel;
	
	public GameObject mapOverlay;
	public GameObject tabletMesh;
	public GameObject obdMesh;
	public GameObject cylMesh;
	public GameObject metMesh;
	public GameObject examinereportPrefab;
	public GameObject pickCarPrefab;
	public GameObject oilDrainPrefab;
	public GameObject oilRefilPrefab;
	
	public AudioSource audioCameraTurnOn;
	public AudioSource audioCameraPhoto;
	public AudioSource audioCameraFocus;
	public AudioSource audioBoltPlace;
	public AudioSource audioRatchet;
	public AudioSource audioSwitch;
	public AudioSource audioError;
	public AudioSource audioRepairFail;
	public AudioSource audioExamine;
	public AudioSource audioSitDown;
	public AudioSource audioAirRatchet0;
	public AudioSource audioAirRatchet1;
	public AudioSource audioAirRatchet2;
	public AudioSource[] audioSFX = new AudioSource[4]; // 0 door open, 1 hood open, 2 door close, 3 hood close
	public GameObject audioMetalPart; // RandomSound objects, played with SendMessage("PlayRandom")
	public GameObject audioMetalSq;
	public GameObject audioMaterial;
	public GameObject audioBoltPart;
	
	// state >>>>>>>>>>>>>>>>>>>>>>>>>
	public static bool[] garageUnLocks = new bool[30];
	public static bool[] parkingOccupied = new bool[24];
	bool[] skillUnLocks = new bool[27];
	bool[] tutorial = new bool[10];
	/// <summary>
	/// Each slot holds a count that AddGarageCustomMaterials keeps at zero or more. GarageLook
	/// turns it into a colour option modulo its option count.
	/// </summary>
	int[] garageCustomMaterials = new int[8];
	
	public bool pause;
	bool popupWindow;
	bool canDoPause = true;
	bool showCustomizeGarage;
	bool showOrders;
	bool showInventory;
	bool showInventoryPartSelect;
	bool showInventoryRepair;
	bool showExamineReport;
	bool showExamineTool;
	bool showToolboxMenu;
	bool showOrderInfo;
	bool showMap;
	bool showPickCar;
	bool showParkingMenu;
	bool showMoveCar;
	bool showTablet;
	bool showTutorialWindow;
	bool photoMode;
	bool canTakePhoto;
	bool wasDof;
	bool allowIcons = true;
	bool loadingScene;
	bool quitting;
	bool haveOilBin;
	bool canPlaceOilBin;
	bool focusedOnMount;
	bool garageLoaded;
	bool wasFullResto;
	bool oilDrain;
	bool oilRefill;
	bool switchOilInspect;
	bool playAirRatched;
	bool airrachet_run;
	bool airrachet_end;
	bool airrachet_internal_end;
	float airrachet_timer;
	float oilRefill_stan;
	int lastUpgradeRequest = -1;
	int lastUpgradePrice;
	int selectedPartToMount = -1;
	int sellPrice;
	int VisitParkingNo;
	int UnmountGroup;
	gameMode tabletPrevMode;
	CarLoader paintShopCarLoader;
	CarLoader pathTestCarLoader;
	CarLoader mountModeCarLoader;
	PartScript partMouseOver;
	GameObject korekGO;
	GameObject korekSpustGO;
	GameObject bagnetGO;
	GameObject puszkaOlejPrefab;
	
	string IOMouseOverType = string.Empty;
	GameObject IOMouseOverGO;
	InteractiveObject IOMouseOverIO;
	
	// the one slot of SaveRestoreLastMode, holding the garage on foot until the first save
	gameMode lastMode = gameMode.Garage;
	/// <summary>
	/// The defaults are the on-foot state: raycast, mouse look and its input, character control and
	/// icons are on, while the orbit and fixed cameras are off. A restore before any save therefore
	/// puts the player back to walking.
	/// </summary>
	bool lastRaycast = true, lastRaycastBlocked, lastMouseLook = true, lastMouseLookInput = true, lastMaxCam, lastMaxCamBlock, lastFixCam, lastCharacterControl = true, lastAllowIcons = true;
	
	public static GameScript Get()
	{
		return instance;
	}
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public virtual void Start()
	{
		// Camera.main must exist when Start runs, since GetComponent is called on it directly.
		maxCam = (maxCamera)Camera.main.GetComponent(typeof(maxCamera));
		characterMotor = (CharacterMotor)FindObjectOfType(typeof(CharacterMotor));
		StartCoroutine(StartGarage());
	}
	
	/// <summary>
	/// Loads the garage once GlobalData holds the profile, applies the bought looks and, back from
	/// a test drive, shows its report.
	/// </summary>
	public virtual IEnumerator StartGarage()
	{
		while (!GlobalData.Get().isLoaded()) yield return null;
		// The data is loaded only after the wait above, because it reads the profile that
		// GlobalData holds.
		LoadGarageData();
		// Only the bought upgrades among 0-8 are applied, so an unbought upgrade's object keeps
		// the state it has in the scene.
		for (int i = 0; i < 9; i++) if (garageUnLocks[i]) GarageLook.Get().ApplyGarageLook(i);
		// Every slot is applied, including those still at 0, so each target renderer gets a
		// colour. For example, a count of 5 with 3 options picks option 2.
		for (int i = 0; i < garageCustomMaterials.Length; i++) GarageLook.Get().ApplyGarageMaterial(i);
		while (!garageLoaded) yield return null;
		// This waits until garageLoaded is true before a test-drive report can be made.
		if (GlobalData.completed_TestDrive)
		{
			// The flag is cleared before the report starts, so the report is made once per return
			// from a drive.
			GlobalData.completed_TestDrive = false;
			CarLoader carLoader = FindCarLoaderByName(GlobalData.testDriveCarFile);
			// When no loader matches the car file, no report is shown.
			if (carLoader) StartCoroutine(MakeExamineReport("testdrive", carLoader));
		}
	}
	
	/// <summary>
	/// One slot: true keeps the mode and the control state, false puts them back. The cursor mode
	/// follows the restored mode, and the panels are set again by UpdateGUIControlsInfo.
	/// </summary>
	public virtual void SaveRestoreLastMode(bool save)
	{
		if (save)
		{
			// Only one snapshot exists, so a second save overwrites the first.
			lastMode = mode;
			lastRaycast = raycast.enabled;
			lastRaycastBlocked = raycast.blocked;
			lastMouseLook = mouseLook.enabled;
			lastMouseLookInput = mouseLook.readInput;
			lastMaxCam = maxCam.enabled;
			lastMaxCamBlock = maxCam.block;
			lastFixCam = fixCam.enabled;
			lastCharacterControl = characterMotor.canControl;
			lastAllowIcons = allowIcons;
		}
		else
		{
			mode = lastMode;
			raycast.enabled = lastRaycast;
			raycast.blocked = lastRaycastBlocked;
			mouseLook.enabled = lastMouseLook;
			mouseLook.readInput = lastMouseLookInput;
			maxCam.enabled = lastMaxCam;
			maxCam.block = lastMaxCamBlock;
			fixCam.enabled = lastFixCam;
			CharacterControl(lastCharacterControl);
			allowIcons = lastAllowIcons;
			// The cursor follows the restored mode. The part-work modes get the free 3D cursor,
			// Computer and PaintShop get the free window cursor (the one Cursor3D shows), and any
			// other mode locks the cursor to the centre.
			if (mode == gameMode.PartSelect || mode == gameMode.PartSelectMount || mode == gameMode.ExamineCondition || mode == gameMode.PartMount || mode == gameMode.PartUnMount)
				Cursor3D.Get().SwitchMouseMode(mouseMode.free3d);
			else if (mode == gameMode.Computer || mode == gameMode.PaintShop)
				Cursor3D.Get().SwitchMouseMode(mouseMode.freewin);
			else Cursor3D.Get().SwitchMouseMode(mouseMode.center);
			// The panels are refreshed last, after the mode and every flag have been put back.
			UpdateGUIControlsInfo();
		}
	}
	
	public virtual void SetIODescription(string name, string action1, string action2)
	{
		gui_IOName.text = name;
		gui_IOAction1.text = action1;
		gui_IOAction2.text = action2;
	}
	
	public virtual void SetBonusDescription(string text)
	{
		gui_IOBonus.text = text;
	}
	
	public virtual void SaveZoom()
	{
	}
	
	public virtual CarLoader GetSceneLoader(int i)
	{
		return carOnScene[i];
	}
	
	public virtual bool GetSkillUnLocks(int i)
	{
		return skillUnLocks[i];
	}
	
	public virtual void SetSkillUnLocks(int i)
	{
		skillUnLocks[i] = true;
	}
	
	/// <summary>
	/// One point for every 1000 XP, less one for each skill already bought.
	/// </summary>
	public virtual int GetSkillPoints()
	{
		int used = 0;
		foreach (bool b in skillUnLocks) if (b) used++;
		// Integer division floors the XP. For example, 3500 XP with 2 skills bought gives 3 - 2 =
		// 1 point, and 1500 XP with 2 skills gives 1 - 2, which is clamped to 0.
		return Mathf.Max(0, GlobalData.xp / 1000 - used);
	}
	
	public virtual bool GetGarageUnLocks(int i)
	{
		return garageUnLocks[i];
	}
	
	public virtual void AddGarageCustomMaterials(int no, int add)
	{
		// A negative add cannot take the count below zero. For example, a count of 1 with an add
		// of -3 gives 0.
		garageCustomMaterials[no] = Mathf.Max(0, garageCustomMaterials[no] + add);
	}
	
	public virtual int GetGarageCustomMaterials(int no)
	{
		return garageCustomMaterials[no];
	}
	
	public virtual bool GetTutorial(int i)
	{
		return tutorial[i];
	}
	
	public virtual void SetTutorial(int i)
	{
		tutorial[i] = true;
	}
	
	public virtual bool GetShowOrders() { return showOrders; }
	public virtual bool GetShowOrderInfo() { return showOrderInfo; }
	public virtual bool GetShowMoveCar() { return showMoveCar; }
	public virtual bool GetShowToolboxMenu() { return showToolboxMenu; }
	public virtual bool GetShowRepair() { return showInventoryRepair; }
	public virtual bool GetHaveOilBin() { return haveOilBin; }
	public virtual bool IsOrderMenuOn() { return showOrders || showOrderInfo; }
	public virtual int GetSelectedPartToMount() { return selectedPartToMount; }
	
	public virtual void PlaySFXSound(int no)
	{
		// The volume is read from the settings at each play, so a changed setting applies from the
		// next sound.
		audioSFX[no].volume = GameSettings.audioSfx;
		audioSFX[no].Play();
	}
	
	/// <summary>
	/// The "flyHigh" console word: lifts the player 10 m.
	/// </summary>
	public virtual void FlyHigh()
	{
		characterMotor.transform.position += Vector3.up * 10f;
	}
	
	/// <summary>
	/// Called by Raycast while an InteractiveObject is under the centre of the screen. The car is
	/// the loader whose root holds the object; the panels follow when it changes.
	/// </summary>
	public virtual void SetIOMouseOver(GameObject go, string type, InteractiveObject io)
	{
		IOMouseOverGO = go;
		IOMouseOverType = type;
		IOMouseOverIO = io;
		CarLoader carLoader = FindIOCarLoader(go);
		// The control panels are refreshed only when the hovered car changes, not on every call
		// while the same car stays under the cursor.
		if (carLoader != IOMouseOverCarLoader)
		{
			IOMouseOverCarLoader = carLoader;
			UpdateGUIControlsInfo();
		}
		carPart part = GetIOMouseOverCarLoader();
		// In car assembly, only an unmounted panel shows a hint, and it names the put-on hold.
		// Elsewhere, a mounted or unmounted non-dummy panel offers take-off, and open/close as its
		// click only when its part number is 5 or less. Any other object shows just its name.
		if (mode == gameMode.GarageAssemble)
		{
			if (part != null && part.unmounted) SetIODescription(Localization.instance.Get(type), string.Empty, Localization.instance.Get("GUI_PutOn"));
			else SetIODescription(string.Empty, string.Empty, string.Empty);
		}
		else if (part != null && !io.dummy) SetIODescription(Localization.instance.Get(type), IOMouseOverCarLoader.GetPartNumberFromName(type.Substring(1)) <= 5 ? Localization.instance.Get("GUI_OpenClose") : string.Empty, Localization.instance.Get("GUI_TakeOff"));
		else SetIODescription(Localization.instance.Get(type), string.Empty, string.Empty);
	}
	
	public virtual void SetIOMouseOverNull()
	{
		IOMouseOverGO = null;
		IOMouseOverType = string.Empty;
		IOMouseOverIO = null;
		// The panels are refreshed only when a car was hovered; the labels below are cleared in
		// every case.
		if (IOMouseOverCarLoader)
		{
			IOMouseOverCarLoader = null;
			UpdateGUIControlsInfo();
		}
		SetIODescription(string.Empty, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// The body panel of the hovered car named by the type ("#hood" gives "hood"), or null.
	/// </summary>
	public virtual carPart GetIOMouseOverCarLoader()
	{
		// A type shorter than two characters, such as the empty one set when nothing is hovered,
		// leaves no name after the leading '#', so no part is looked up.
		if (!IOMouseOverCarLoader || IOMouseOverType.Length < 2) return null;
		return IOMouseOverCarLoader.GetPartInfo(IOMouseOverType.Substring(1));
	}
	
	/// <summary>
	/// A click opens or closes the panel when the button comes up; a hold has taken it off instead.
	/// </summary>
	IEnumerator SwitchCarPartOnRelease(CarLoader car, carPart part, string name)
	{
		while (Input.GetMouseButton(0)) yield return null;
		// The part is the one captured at click time, and its unmounted flag is checked only after
		// the button has come up.
		if (!part.unmounted) car.SwitchCarPart(name);
	}
	
	/// <summary>
	/// What a click (0) or a hold (1) on the hovered InteractiveObject does, by its type. In car
	/// assembly a hold puts the hovered panel back on; in the garage a hold takes a panel off.
	/// Upgrade places offer their upgrade until bought.
	/// </summary>
	public virtual void ClickIO(int action)
	{
		// In car assembly a click does nothing, and both actions return before the type switch. A
		// hold needs a hovered car.
		if (mode == gameMode.GarageAssemble)
		{
			if (action == 1 && IOMouseOverCarLoader) StartCoroutine(PutOnBodyPart());
			return;
		}
		if (action == 1)
		{
			carPart part = GetIOMouseOverCarLoader();
			// Only a mounted, non-dummy panel is taken off, by its type name without the '#'.
			if (part != null && !part.unmounted && !IOMouseOverIO.dummy) IOMouseOverCarLoader.TakeOffCarPart(IOMouseOverType.Substring(1));
			// A hold on the radio stops it, whether or not a panel was taken off.
			if (IOMouseOverType == "#radio") StopRadio();
			return;
		}
		// From here on, only the click action remains.
		switch (IOMouseOverType)
		{
			case "#engine":
			case "#airintake":
			case "#battery":
			case "#suspension":
			case "#fueltank":
			case "#driveshaft":
			case "#exhaust":
			case "#cooling":
			case "#abs":
			case "#brakepump":
				// Mechanical parts need a hovered car, or the click is ignored.
				if (!IOMouseOverCarLoader) break;
				// The order goes: the part scripts are switched on, the orbit camera takes the
				// part as its target, the work starts, the cursor is freed for 3D picking, and
				// then part selection begins.
				SetPartScripts(IOMouseOverGO, true);
				maxCam.ChangeTarget(IOMouseOverGO.transform);
				WorkOnIO();
				Cursor3D.Get().SwitchMouseMode(mouseMode.free3d);
				PartSelectMode();
				break;
			case "#hood":
			case "#door_front_left":
			case "#door_front_right":
			case "#door_rear_left":
			case "#door_rear_right":
			case "#trunk":
				// The coroutine waits for the button to come up, so a hold that started with this
				// press can take the panel off first.
				if (IOMouseOverCarLoader) StartCoroutine(SwitchCarPartOnRelease(IOMouseOverCarLoader, GetIOMouseOverCarLoader(), IOMouseOverType.Substring(1)));
				break;
			case "#paintdoor":
				// Each upgrade place tests its own unlock: 0 paint shop, 1 dyno, 2 path test, 3
				// tyre changer, 4 wheel balancer, 5 spring puller, 6 battery charger, 7 vending
				// machine, 8 parking. Before the upgrade is bought, the click offers it. After
				// that, only the paint shop, path test and parking places act; the others do
				// nothing on a click.
				if (garageUnLocks[0]) StartCoroutine(GoToPaintShop()); else UpgradeObject(IOMouseOverType);
				break;
			case "#dynodoor":
				if (!garageUnLocks[1]) UpgradeObject(IOMouseOverType);
				break;
			case "#pathdoor":
				if (garageUnLocks[2]) StartCoroutine(GoToPathTest()); else UpgradeObject(IOMouseOverType);
				break;
			case "#tyrechanger":
				if (!garageUnLocks[3]) UpgradeObject(IOMouseOverType);
				break;
			case "#wheelbalancer":
				if (!garageUnLocks[4]) UpgradeObject(IOMouseOverType);
				break;
			case "#springPuller":
				if (!garageUnLocks[5]) UpgradeObject(IOMouseOverType);
				break;
			case "#batterycharger":
				if (!garageUnLocks[6]) UpgradeObject(IOMouseOverType);
				break;
			case "#vendingmachine":
				if (!garageUnLocks[7]) UpgradeObject(IOMouseOverType);
				break;
			case "#parkingdoor":
				if (garageUnLocks[8]) ShowParkingMenu(); else UpgradeObject(IOMouseOverType);
				break;
			case "#lifter0":
				// A lifter at saved position 0 goes up; at any other position it goes down.
				if (lifter[0].GetPosForSave() == 0) lifter[0].Up(); else lifter[0].Down();
				break;
			case "#lifter1":
				if (lifter[1].GetPosForSave() == 0) lifter[1].Up(); else lifter[1].Down();
				break;
			case "#phone":
				OpenPhoneOrders();
				break;
			case "#toolbox":
				ShowToolboxMenu();
				break;
			case "#repair":
				ShowRepair(0);
				break;
			case "#tablet":
				// The tablet opens only once skill 3 is unlocked; otherwise the click does
				// nothing.
				if (GetSkillUnLocks(3)) StartCoroutine(ShowTablet(true));
				break;
			case "#computer":
				SitComputer();
				break;
			case "#customize":
				ShowCustomizeGarage();
				break;
			case "#auction":
				StartCoroutine(GoToAuction());
				break;
			case "#testdrive":
				GoToTestDrive();
				break;
			case "#map":
				ShowMap();
				break;
			case "#photomode":
				StartCoroutine(SwitchPhotoMode());
				break;
			case "#bankloan":
				BankLoan();
				break;
			case "#radio":
				ChangeMusic();
				break;
			case "#oilbin":
				StartCoroutine(TakeOilBin());
				break;
		}
	}
}
