/*
 * Builds a car in the scene from a per-car text setup. LoadCar reads Datacars/<name>.txt through
 * LoadConfig, additively loads the model scene, then instantiates suspension, wheels, interior,
 * engine, driveshaft and extra parts from Resources and poses them under one root object. The
 * 21-slot carParts array ties the rest together: slots 0–17 are body panels found on the model and
 * 18–20 are the seats and steering wheel. The same index drives part codes, panel animations,
 * rust, paint, value sums and saved lists. The done and modelLoaded flags order the coroutines, so
 * painting, rust and placement wait for loading to finish. Placement goes through CarLoaderPlaces
 * and an optional Podnosnik lifter, and state is saved and restored per profile with ES2.
 */
using UnityEngine;
using HighlightingSystem;
using System.Collections;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class CarLoader : MonoBehaviour {
	/// <summary>
	/// Name of the setup file under Datacars and the key for name and thumbnail lookups; an empty
	/// string marks a slot with no car, which PlaceAtPosition, SaveCarToFile and IsLoadedFromFile
	/// test for.
	/// </summary>
	public string carToLoad ;
	/// <summary>
	/// Index into CarLoaderPlaces; -1 means the car holds no place, and DeleteCar only frees a
	/// place when this is not -1.
	/// </summary>
	private int placeNo ;
	/// <summary>
	/// When true, Update reapplies every Set* step and PlaceAtPosition each frame, and
	/// SetWheelSizes stops adding wheel bolts, since it then runs every frame.
	/// </summary>
	public bool liveUpdate ;
	/// <summary>
	/// Start loads carToLoad, paints it with color and places it only when this is set and the name
	/// is not empty.
	/// </summary>
	public bool loadOnStart ;
	public bool randomColor  ;
	/// <summary>
	/// Makes LoadCar build only chassis, wheels and interior, skipping engine, driveshaft, extra
	/// parts and wheel colliders.
	/// </summary>
	public bool loadOnlyWheels  ;
	/// <summary>
	/// If set, assigned as _Cube on every material that has that property, after loading and again
	/// in each SetCarColor.
	/// </summary>
	public Cubemap applyCubemap  ;
	/// <summary>
	/// Set together with orderConnection by SetCustomerCar, and both are saved and restored with
	/// the car.
	/// </summary>
	private bool customerCar  = false;
	private int orderConnection ;
	/// <summary>
	/// Both oil values are kept in 0..1 by the setters below; LoadCarFromFile assigns the saved
	/// values directly.
	/// </summary>
	private float carOilLevel = 0.0f ; //Poziom Olejka 
	private float carOilCondition = 0.0f ; //Jakosc Olejka
	//BODY PART
	public bool updateColorLive ;
	/// <summary>
	/// Paint color applied by SetCarColor; GetColorWithoutAlpha returns it with alpha forced to 1,
	/// and Update repaints when it differs from lastColor while updateColorLive is set.
	/// </summary>
	public Color color = new Color(0.8f,0.8f,0.8f,1.0f) ;
	/// <summary>
	/// One slot per material hidden by ShowHideBody, filled and read back in the same traversal
	/// order; the materials on the model's direct children plus the three interior objects must fit
	/// in these 300 slots.
	/// </summary>
	private Shader[] backupShaderBody = new Shader[300]   ;
	/// <summary>
	/// True while ShowHideBody has swapped the body to the silhouette shader; SwitchBody chooses
	/// the direction from it.
	/// </summary>
	private bool bodyHidden ;
	private Color lastColor ;
	/// <summary>
	/// Tracks whether ShowCarConditions or HideCarConditions ran last, so SwitchConditions can flip
	/// between them.
	/// </summary>
	private bool showConditions ;
	/// <summary>
	/// Rust texture kept by SetPartRustMap; SetRustMap uses its own local of the same name instead,
	/// and DeleteCar clears this one.
	/// </summary>
	private Texture2D rustMap  ;
	/// <summary>
	/// Slots 0–17 are filled by LoadAndPrepareModel, with an empty carPart whose handle is null
	/// when the model has no such child, and 18–20 by CreateInterior. Until then, and after
	/// DeleteCar replaces the array, every slot is null, so loops that read part.handle need a
	/// loaded car.
	/// </summary>
	private carPart[] carParts = new carPart[21]  ;
	/// <summary>
	/// The "!Car" object of the loaded model scene, renamed "Car"; all instantiated pieces are
	/// parented to it, and DeleteCar destroys it with them.
	/// </summary>
	private GameObject root  ;
	/// <summary>
	/// The "_Model" child of root; its direct children are the body objects that painting, rust
	/// toggling and body hiding walk.
	/// </summary>
	private GameObject model  ;
	//SUSPENSION
	public Transform groundPosition  ;
	/// <summary>
	/// Suspension layout read from the [suspension] section. SetChassis puts the front axle at z =
	/// s_frontAxleStart and the rear at s_frontAxleStart - s_wheelBase, each side at x = ±track/2,
	/// and all corners at root height plus s_height. PlaceAtPosition uses groundPosition, when set,
	/// as the place and ground height.
	/// </summary>
	public float s_frontAxleStart = 0f  ;
	public float s_wheelBase = 1f  ;
	public float s_frontTrack = 1.7251728f  ;
	public float s_rearTrack = 1.7251728f  ;
	public float s_scale = 1.0f  ;
	public float s_height = 0f  ;
	public float s_frontSpringLength = 0 ;
	/// <summary>
	/// 1 or -1; with -1, SetChassis and CreateWheels turn the suspension and wheels 180 degrees
	/// about Y and swap which side gets the negative X scale.
	/// </summary>
	private int s_sidesFlip = 1  ;
	/// <summary>
	/// Resources paths of the six suspension prefabs; each left set defaults to whatever the
	/// matching right set read.
	/// </summary>
	private string s_frontCenterSet  ;
	private string s_frontLeftSet  ;
	private string s_frontRightSet  ;
	private string s_rearCenterSet  ;
	private string s_rearLeftSet  ;
	private string s_rearRightSet  ;
	//OTHER
	private string m_model  ;
	/// <summary>
	/// Texture name looked up under Resources/RustMaps for the body_paint materials.
	/// </summary>
	private string m_rustTex  ;
	/// <summary>
	/// Euler angles given to the model's world rotation once the scene is loaded.
	/// </summary>
	private Vector3 m_rotation  ;
	/// <summary>
	/// Values from the [other] section; this class only stores them and hands them out through the
	/// getters below.
	/// </summary>
	private string o_engineSound  ;
	private string o_transmissionType  ;
	private int o_gears  ;
	private float o_finalDriveRatio  ;
	private float o_weight  ;
	private float o_speedoFactor  ;
	private float o_speedoAngle  ;
	private float o_rpmFactor  ;
	private float o_rpmAngle  ;
	private float o_lifterArmsAngle  ;
	private float o_lifterArmsRise  ;
	private float o_suspTravel  ;
	/// <summary>
	/// Instances of the six suspension prefabs. The four corner ones are the parents of the wheels,
	/// which CalcBrakeValues and CalcSuspValues rely on when they match parts to a corner.
	/// </summary>
	private GameObject s_frontCenter_h  ;
	private GameObject s_rearCenter_h  ;
	private GameObject s_frontRight_h  ;
	private GameObject s_frontLeft_h  ;
	private GameObject s_rearRight_h  ;
	private GameObject s_rearLeft_h  ;
	/// <summary>
	/// Rest positions captured by SetChassis the first time it moves those pieces; Vector3.zero
	/// means not yet captured, and LoadCar resets them for each car.
	/// </summary>
	private Vector3 czapkaOldPos ;
	private Vector3 sprezynaOldPos ;
	private Vector3 palakWAmorkuOldPos ;
	//INTERIOR
	private GameObject i_seat1_h  ;
	/// <summary>
	/// Both seats come from the same prefab; SetInterior makes the second one the mirror of the
	/// first.
	/// </summary>
	private GameObject i_seat2_h  ;
	private GameObject i_wheel_h  ;
	private string i_seat  ;
	private string i_wheel  ;
	public Vector3 i_seatLeftPos  ;
	public Vector3 i_seatLeftRot  ;
	/// <summary>
	/// Uniform scale for both seats; the right seat uses it with its Z sign flipped.
	/// </summary>
	public float i_seatScale  ;
	public Vector3 i_wheelPos  ;
	public Vector3 i_wheelRot  ;
	public float i_wheelScale  ;
	//ENGINE
	public Vector3 e_position  ;
	/// <summary>
	/// Pose of the engine prefab relative to root, applied by SetEngine; e_scale also multiplies
	/// the power read by ReadEngineData.
	/// </summary>
	public Vector3 e_rotation  ;
	public float e_scale = 1.0f;
	public string e_sound;
	/// <summary>
	/// Resources path of the engine prefab, and also the section name read from engines.txt.
	/// </summary>
	private string e_type  ;
	private GameObject e_engine_h  ;
	//DRIVESHAFT
	public Vector3 ds_position  ;
	public Vector3 ds_rotation  ;
	public float ds_scale = 1.0f;
	/// <summary>
	/// Distance, along the right axis of the middle piece, from the front end to where
	/// SetDriveshaft moves the middle and rear ends.
	/// </summary>
	public float ds_length = 1.0f;
	/// <summary>
	/// Resources path of the driveshaft prefab; an empty string means the car has no driveshaft,
	/// and both driveshaft steps return early.
	/// </summary>
	private string ds_type  ;
	private GameObject ds_h  ;
	//PARTS
	public string[] p_name = new string[63]  ;
	/// <summary>
	/// Four parallel arrays for up to 63 extra parts, one per [partsN] section with N from 0 to 62;
	/// an empty name marks an unused slot with zero pose and scale 1.
	/// </summary>
	public Vector3[] p_position = new Vector3[63]  ;
	public Vector3[] p_rotation = new Vector3[63]  ;
	public float[] p_scale = new float[63]  ;
	/// <summary>
	/// Instances created by CreateParts; a slot stays null when its name is empty or its prefab
	/// cannot be loaded, and SetParts skips those.
	/// </summary>
	private GameObject[] p_handle = new GameObject[63];
	//WHEELS
	private GameObject w_frontRightWheel_h  ;
	private GameObject w_frontLeftWheel_h  ;
	private GameObject w_rearRightWheel_h  ;
	private GameObject w_rearLeftWheel_h  ;
	/// <summary>
	/// Tire and rim prefab paths. The math in GetWheelRadius treats wheel width as millimetres, rim
	/// size as inches and tire size as sidewall height in percent of width, so 205, 14 and 50 give
	/// a radius of 0.2803.
	/// </summary>
	public string w_tire  ;
	public string w_rim  ;
	public float w_wheelWidth = 205  ;
	public float w_rimSize = 14  ;
	public float w_tireSize = 50  ;
	/// <summary>
	/// True when the rim prefab has no child objects. Such rims skip the tire blend shape in
	/// CreateWheels and all of SetWheelSizes.
	/// </summary>
	private bool rimOneSize  ;
	//LOGIC 
	private Vector2 l_globalCondition  ;
	/// <summary>
	/// Min/max ranges from the [logic] section, with defaults given in LoadConfig; this class only
	/// returns them.
	/// </summary>
	private Vector2 l_partsConditions  ;
	private Vector2 l_panelsConditions  ;
	private float l_uniqueMod  ;
	private bool l_blockOBD  ;
	//OTHER
	private string setupFileText  ;
	private bool modelLoaded  ;
	/// <summary>
	/// Starts true so the first LoadCar passes its guard, and is false from the start of LoadCar
	/// until it finishes. IsCarLoaded reports it, so it is also true before any car is loaded and
	/// after DeleteCar.
	/// </summary>
	private bool done = true  ;
	/// <summary>
	/// Set only at the end of a completed LoadCarFromFile and cleared by DeleteCar.
	/// </summary>
	private bool loadedFromFile  ;
	public bool addInteractiveObject  ;
	/// <summary>
	/// Linear speed in units per second. When non-zero, Update spins the wheels to match and, if
	/// moveCarWithWheels is set, moves root forward by the same speed.
	/// </summary>
	public float rotateWheels  ;
	public bool moveCarWithWheels = true  ;
	public string command  ;
	/// <summary>
	/// Lifter found on groundPosition by PlaceAtPosition. It is connected to this car, and it is
	/// disconnected on every new placement and in DeleteCar.
	/// </summary>
	private Podnosnik lifter  ;
	/// <summary>
	/// Engine defaults that stay in use unless ReadEngineData finds engines.txt.
	/// </summary>
	private float e_maxPower = 150 ;
	private float e_maxPowerRPM = 6000;
	private float e_maxTorque = 200 ;
	private float e_maxTorqueRPM = 3500;
	private float e_minRPM = 1000 ;
	private float e_maxRPM = 6500 ;
	/// <summary>
	/// Item id of the last unmounted part found by CheckCarPartsBolts, read through
	/// GetMissingPartID.
	/// </summary>
	private int checkCarPartsBoltsMissingPartID ;
	//END OF VARIABLES 

	public virtual int GetOrderConnection() {
		return orderConnection;
	}
	public virtual bool GetCustomerCar() {
		return customerCar ;
	}
	public virtual float GetOilLevel() {
		return carOilLevel ;
	}
	public virtual float GetOilCondition() {
		return carOilCondition ;
	}
	/// <summary>
	/// Both values are clamped to 0..1, so 1.4 is stored as 1 and -0.2 as 0.
	/// </summary>
	public virtual void SetOilLevelAndCondition(float level, float condition){
		carOilLevel = Mathf.Clamp01(level) ;
		carOilCondition = Mathf.Clamp01(condition) ;
	}
	public virtual void SetOilLevel(float level) {
		carOilLevel = Mathf.Clamp01(level) ;
	}
	public virtual void SetOilCondition(float condition){
		carOilCondition = Mathf.Clamp01(condition) ;
	}
	/// <summary>
	/// The level is raised first, and the condition is added only if the new level is still below
	/// 1. From 0.5, adding 0.2 gives 0.7 and adds the condition too; from 0.9, adding 0.2 clamps to
	/// 1 and leaves the condition unchanged.
	/// </summary>
	public virtual void AddOil(float level, float condition){
		SetOilLevel(carOilLevel + level) ;
		if(carOilLevel < 1) SetOilCondition(carOilCondition + condition) ;
	}
	public virtual Color GetColorWithoutAlpha() {
		return new Color(color.r,color.g,color.b,1) ;
	}
	public virtual GameObject GetLeftSeatHandle() {
		return i_seat1_h ;
	}
	public virtual float GetSeatScale() {
		return i_seatScale ;
	}
	public virtual GameObject GetRightSeatHandle() {
		return i_seat2_h ;
	}
	public virtual GameObject GetSteeringWheelHandle() {
		return i_wheel_h ;
	}
	public virtual GameObject GetWheelFRHandle() {
		return w_frontRightWheel_h ;
	}
	public virtual GameObject GetWheelFLHandle() {
		return w_frontLeftWheel_h ;
	}
	public virtual GameObject GetWheelRRHandle() {
		return w_rearRightWheel_h ;
	}
	public virtual GameObject GetWheelRLHandle() {
		return w_rearLeftWheel_h ;
	}
	public virtual carPart[] GetParts() {
		return carParts ;
	}
	/// <summary>
	/// no is a slot index 0–20, as in GetPartCodeFromNumber.
	/// </summary>
	public virtual carPart GetCarPart(int no) {
		return carParts[no] ;
	}
	/// <summary>
	/// Name and thumbnail come from GlobalData keyed by carToLoad, so they describe the car even
	/// before its model is loaded.
	/// </summary>
	public virtual string GetName() {
		return GlobalData.Get().GetCarName(carToLoad);
	}
	public virtual Texture2D GetThumb() {
		return GlobalData.Get().GetCarPrev(carToLoad);
	}
	public virtual Vector3 GetRootPosition() {
		// These read root, so they need a car loaded by LoadCar.
		return root.transform.position ;
	}
	public virtual GameObject GetRoot() {
		return root ;
	}
	public virtual Transform GetRootTranform() {
		return root.transform ;
	}
	
	public virtual bool IsCarLoaded(){
		return done ;
	}
	/// <summary>
	/// A slot without a car counts as loaded; otherwise this is true only after LoadCarFromFile has
	/// restored everything.
	/// </summary>
	public virtual bool IsLoadedFromFile(){
		if(carToLoad == string.Empty) return true ;
		else return loadedFromFile ;
	}
	/// <summary>
	/// Only the presence of a connected lifter is checked here; whether it is raised comes from
	/// Podnosnik.isUp.
	/// </summary>
	public virtual bool IsCarOnLifterUp() {
		if(lifter && lifter.isUp()) return true ;
		else return false ;
	}
	public virtual bool IsCarOnLifter() {
		if(lifter) return true ;
		else return false ;
	}
	
	/// <summary>
	/// StartCoroutine runs LoadCar up to its first yield at once, so done is already false when the
	/// wait loop starts. SetCarColor waits for modelLoaded on its own, and placement runs only
	/// after the whole load.
	/// </summary>
	public virtual IEnumerator Start() {
		if(loadOnStart){
			if(!string.IsNullOrEmpty(carToLoad)) {
				StartCoroutine( LoadCar(carToLoad) );
				StartCoroutine( SetCarColor(color) );
				while(!IsCarLoaded()) yield return null ;
				PlaceAtPosition();
			}
		}
	}
	public virtual int GetPlaceNo() {
		return placeNo ;
	}
	
	/// <summary>
	/// Frees the place and the lifter, resets state and destroys root. Destroy takes effect at the
	/// end of the frame, which is why LoadCar waits a frame after calling this. done ends true, so
	/// IsCarLoaded reports true for an empty slot.
	/// </summary>
	public virtual void DeleteCar(){
		Debug.Log("DeleteCar " + name) ;
		
		carParts = new carPart[21] ;
		carToLoad = string.Empty ; 
		if(placeNo != -1 && CarLoaderPlaces.Get()) CarLoaderPlaces.Get().SetOccupied(placeNo, false);
		placeNo = -1 ;
		if(lifter) lifter.DisconnectCar() ;
		lifter = null ;
		color = Color.white ;
		loadedFromFile = false ;
		modelLoaded = false;
		done = true;
		
		//PURGE MATERIAL
		foreach(Renderer rend in root.GetComponentsInChildren(typeof(Renderer),true)) {
			// Renderer.materials gives each renderer its own material instances, which are not
			// destroyed together with the GameObject, so they are destroyed here before root.
			foreach (Material mat in rend.materials){
				DestroyImmediate(mat);
			}
		}
		//DESTROY OBJECT
		rustMap = null ;
		Destroy(root) ;
		//UNLOAD CAR ASSETS
		Debug.Log("UnloadUnusedAssets") ;
		Resources.UnloadUnusedAssets() ;
	}
	
	/// <summary>
	/// Only records which car, place and color to use; nothing is loaded or marked occupied here.
	/// </summary>
	public virtual void LoadCarGhost(string _name, int _place, Color _color){
		carToLoad = _name ;
		placeNo = _place ;
		color = _color ;
	}
	
	public virtual void SetupLoadPlace(int place) {
		placeNo = place ;
	}
	
	//NEW LOADER
	public virtual IEnumerator LoadCar(string name) {
		// A call made while a load is running returns at once instead of queuing, so callers must
		// wait for IsCarLoaded before loading another car.
		if(!done) yield break ;
		done = false ;
		// A new car takes its own spring rest positions.
		czapkaOldPos = sprezynaOldPos = palakWAmorkuOldPos = Vector3.zero ;
		
		Debug.Log("LoadCar " + name) ;
		System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
		stopwatch.Start() ;
		
		// An existing car is removed first. DeleteCar leaves done true, so it is cleared again,
		// and the end-of-frame wait lets the old root be destroyed before the new scene is loaded.
		if(root) {
			//DESTROY OBJECT
			DeleteCar() ;
			done = false ;
			yield return new WaitForEndOfFrame() ;
		}
		
		//INITIAL SETUP
		carToLoad = name  ;
		// LoadConfig must run first because LoadAndPrepareModel reads m_model, and every Create
		// and Set step reads config fields.
		LoadConfig(name);
		StartCoroutine( LoadAndPrepareModel() ) ;
		//WAIT FOR THINGS
		while(!modelLoaded) yield return null ;
		
		// Order matters here. The chassis comes first because CreateWheels parents the wheels to
		// the corner suspension objects, and each Create step must come before its Set step, which
		// poses the objects it made.
		if(loadOnlyWheels) {
			//CREATE CAR SUSPENSION
			CreateChassis() ;
			SetChassis() ;
			//CREATE WHEELS
			CreateWheels() ;
			SetWheelSizes() ;
			//CREATE INTERIOR
			CreateInterior() ;
			SetInterior() ;
		}
		else{
			//CREATE CAR SUSPENSION
			CreateChassis() ;
			SetChassis() ;
			//CREATE WHEELS
			CreateWheels() ;
			SetWheelSizes() ;
			if(addInteractiveObject) CreateWheelsIO() ;
			//CREATE INTERIOR
			CreateInterior() ;
			SetInterior() ;
			//CREATE ENGINE
			CreateEngine() ;
			SetEngine() ;
			//CREATE DRIVESHAFT
			CreateDriveshaft() ;
			SetDriveshaft() ;
			//CREATE PARTS
			CreateParts() ;
			SetParts() ;
		}
		
		// The model is already loaded, so SetRustMap finds modelLoaded true and runs to its end
		// inside this call; the rust map is in place before done is set.
		StartCoroutine(SetRustMap()) ;
		if(applyCubemap) ApplyCubemapOnAll() ;
		
		//SWITCH TO DONE 
		stopwatch.Stop() ;
		Debug.Log("LoadCar " + name +" Time " + stopwatch.Elapsed) ;
		done = true ;
	}
	
	
	//ADDITIONAL FUNCTIONS
	
	public virtual float GetRimRadius() //RIM
		{
		// Rim radius in metres from inches: 14 gives 14 * 2.54 / 100 * 0.5 = 0.1778.
		float val = w_rimSize * 2.54f/100 * 0.5f ;
		return val ;
	}
	public virtual float GetTireWidth() //TIRE
		{
		// Millimetres to metres: 205 gives 0.205.
		float val = w_wheelWidth / 1000 ;
		return val ;
	}
	public virtual float GetWheelRadius( ) //WHEEL
		{
		// Rim diameter plus two sidewalls, halved: 205/50 on 14 gives (0.3556 + 0.205 * 0.5 * 2) *
		// 0.5 = (0.3556 + 0.205) * 0.5 = 0.2803.
		float val = (w_rimSize * 2.54f / 100 + (w_wheelWidth / 1000 * w_tireSize /100) * 2) * 0.5f ;
		return val ;
	}
	
	/// <summary>
	/// Root is raised so the wheels touch the ground: its y is the wheel radius minus s_height
	/// above the ground point. With radius 0.2803 and s_height 0.1, root sits 0.1803 above the
	/// origin, or above groundPosition when one is set; groundPosition's rotation is copied as
	/// well.
	/// </summary>
	public virtual void PlaceAtPosition(){
		//PLACE AT THE TARGET POSITION
		if(carToLoad == string.Empty) return ;
		
		if(!groundPosition) {
			root.transform.position = new Vector3(0,0,0);
			//SET ON THE FLOOR POSITION
			float par = GetWheelRadius() - s_height;
			Vector3 v3 = root.transform.position;
			v3.y = par;
			root.transform.position = v3 ; 
		} 
		else  {
			root.transform.position = groundPosition.transform.position ;
			float par2 = groundPosition.transform.position.y  + GetWheelRadius() - s_height;
			Vector3 v32 = root.transform.position;
			v32.y = par2;
			root.transform.position = v32 ; 
		}
		//KEEP ROTATION OF THE ORIGINAL PLACE
		if(groundPosition) root.transform.rotation = groundPosition.transform.rotation ;
		
		// Any previous lifter is let go before looking again, so under liveUpdate the car is
		// disconnected and reconnected every frame.
		if(lifter) lifter.DisconnectCar() ;
		lifter = null ;
		//CHECK IF ON lifter
		if(groundPosition) lifter = groundPosition.GetComponent(typeof(Podnosnik)) as Podnosnik ;
		if(lifter) lifter.ConnectCar(this) ;
	}
	
	/// <summary>
	/// Without includeInactive, only interactive objects on active children are switched.
	/// </summary>
	public virtual void SwitchIOs(bool b) {
		foreach(InteractiveObject io in root.GetComponentsInChildren(typeof(InteractiveObject))) io.enabled = b ;
	}
	
	/// <summary>
	/// Includes inactive children, unlike SwitchIOs.
	/// </summary>
	public virtual void DisableCarColliders() {
		foreach(MeshCollider comp in root.GetComponentsInChildren(typeof(MeshCollider),true)) comp.enabled = false ;
	}
	
	//BODY PARTS
	public virtual string GetPartCodeFromNumber(int no) {
		// Slot index to "#"-prefixed code. The same codes are given to InteractiveObject.type in
		// LoadAndPrepareModel and SetInterior, and indexes outside 0–20 give null.
		switch(no) {
			case 0 : 
			return "#hood" ;
			case 1 : 
			return "#door_front_left" ;
			case 2 : 
			return "#door_front_right" ;
			case 3 : 
			return "#door_rear_left" ;
			case 4 : 
			return "#door_rear_right" ;
			case 5 : 
			return "#trunk" ;
			case 6 : 
			return "#fender_front_left" ;
			case 7 : 
			return "#fender_front_right" ;
			case 8 : 
			return "#bumper_front" ;
			case 9 : 
			return "#bumper_rear" ;
			case 10 : 
			return "#headlight_left" ;
			
			case 11 : 
			return "#headlight_right" ;
			case 12 : 
			return "#taillight_left" ;
			case 13 : 
			return "#taillight_right" ;
			case 14 : 
			return "#body" ;
			case 15 : 
			return "#details" ;
			case 16 : 
			return "#fender_rear_left" ;
			case 17 : 
			return "#fender_rear_right" ;
			
			case 18 : 
			return "#seatLeft" ;
			case 19 : 
			return "#seatRight" ;
			case 20 : 
			return "#steeringWheel" ;
			default :
			return null ;
		}
	} //END GetPartCodeFromNumber
	/// <summary>
	/// Reverse lookup by model child name, without the "#". Unknown names give -1. SetCondition,
	/// TunePart and the name-based take-off and put-on calls pass that value straight on as a slot
	/// index, while GetPartInfo and SwitchCarPart(string) check for it.
	/// </summary>
	public virtual int GetPartNumberFromName(string name) {
		switch(name) {
			case "hood" : 
			return 0 ;
			case "door_front_left" : 
			return 1 ;
			case "door_front_right" : 
			return 2 ;
			case "door_rear_left" : 
			return 3;
			case "door_rear_right" : 
			return 4  ;
			case "trunk" : 
			return 5;
			case "fender_front_left" : 
			return 6 ;
			case "fender_front_right" : 
			return 7 ;
			case "bumper_front" : 
			return 8;
			case "bumper_rear" : 
			return 9;
			case "headlight_left" : 
			return 10 ;
			
			case "headlight_right" : 
			return 11 ;
			case "taillight_left" : 
			return 12 ;
			case "taillight_right" : 
			return 13 ;
			case "body" : 
			return 14 ;
			case "details" : 
			return 15 ;
			case "fender_rear_left" : 
			return 16 ;
			case "fender_rear_right" : 
			return 17 ;
			
			case "seatLeft" : 
			return 18 ;
			case "seatRight" : 
			return 19 ;
			case "steeringWheel" : 
			return 20 ;
		}
		return -1 ;
	} //END GetPartNumberFromName
	public virtual void ReplaceBodyPart() {
	}
	
	/// <summary>
	/// Loads the model scene named by m_model and collects its body panels into carParts 0–17;
	/// LoadCar waits on modelLoaded before building the rest.
	/// </summary>
	public virtual IEnumerator LoadAndPrepareModel() {
		modelLoaded = false ;
		//LOAD CAR MODEL
		Application.LoadLevelAdditive(m_model) ;
		// Additive level loading completes on a later frame, so one frame is yielded before the
		// scene's objects are looked up.
		yield return 0 ;
		//PREPARE CAR MODEL
		root = GameObject.Find("!Car") ;
		// The scene must contain an object named "!Car" with a "_Model" child. Renaming it means a
		// later load finds its own "!Car" and not this one.
		root.name = "Car" ;
		model = root.transform.Find("_Model").gameObject ;
		
		//SET ROTATION 
		Vector3 v3 = m_rotation ;
		// The config rotation replaces the model's world rotation.
		Quaternion q = model.transform.rotation ;
		q.eulerAngles = v3 ;
		model.transform.rotation = q ;
		
		//GET CAR PARTS
		if(model.transform.Find("hood")) carParts[0] = new carPart(model.transform.Find("hood").gameObject)	; else carParts[0] = new carPart() ;
		// Each panel is looked up by name among the direct children of _Model. When no such child
		// exists the slot gets an empty carPart, whose null handle makes later loops skip it.
		if(model.transform.Find("door_front_left")) carParts[1] = new carPart(model.transform.Find("door_front_left").gameObject) ; else carParts[1] = new carPart()	;
		if(model.transform.Find("door_front_right")) carParts[2] = new carPart(model.transform.Find("door_front_right").gameObject) ; else carParts[2] = new carPart()	;
		if(model.transform.Find("door_rear_left")) carParts[3] = new carPart(model.transform.Find("door_rear_left").gameObject) ; else carParts[3] = new carPart()	;
		if(model.transform.Find("door_rear_right")) carParts[4] = new carPart(model.transform.Find("door_rear_right").gameObject) ; else carParts[4] = new carPart() ;
		if(model.transform.Find("trunk")) carParts[5] = new carPart(model.transform.Find("trunk").gameObject) ;	else carParts[5] = new carPart()	;
		if(model.transform.Find("fender_front_left")) carParts[6] = new carPart(model.transform.Find("fender_front_left").gameObject) ; else carParts[6] = new carPart()	;
		if(model.transform.Find("fender_front_right")) carParts[7] = new carPart(model.transform.Find("fender_front_right").gameObject) ; else carParts[7] = new carPart()	;
		if(model.transform.Find("bumper_front")) carParts[8] = new carPart(model.transform.Find("bumper_front").gameObject) ; else carParts[8] = new carPart()	;
		if(model.transform.Find("bumper_rear")) carParts[9] = new carPart(model.transform.Find("bumper_rear").gameObject) ; else carParts[9] = new carPart() ;
		if(model.transform.Find("headlight_left")) carParts[10] = new carPart(model.transform.Find("headlight_left").gameObject) ; else carParts[10] = new carPart()	;
		
		if(model.transform.Find("headlight_right")) carParts[11] = new carPart(model.transform.Find("headlight_right").gameObject) ; else carParts[11] = new carPart()	;
		if(model.transform.Find("taillight_left")) carParts[12] = new carPart(model.transform.Find("taillight_left").gameObject)	; else carParts[12] = new carPart()	;
		if(model.transform.Find("taillight_right")) carParts[13] = new carPart(model.transform.Find("taillight_right").gameObject) ; else carParts[13] = new carPart()	;
		if(model.transform.Find("body")) carParts[14] = new carPart(model.transform.Find("body").gameObject) ; else carParts[14] = new carPart()	;
		if(model.transform.Find("details")) carParts[15] = new carPart(model.transform.Find("details").gameObject) ; else carParts[15] = new carPart()	;
		if(model.transform.Find("fender_rear_left")) carParts[16] = new carPart(model.transform.Find("fender_rear_left").gameObject) ; else carParts[16] = new carPart() ;
		if(model.transform.Find("fender_rear_right")) carParts[17] = new carPart(model.transform.Find("fender_rear_right").gameObject) ; else carParts[17] = new carPart()	;
		
		// At this point only slots 0–17 are filled and 18–20 are still null, hence the null check.
		// Body and details get a dummy InteractiveObject and every other panel a normal one, each
		// typed by its "#" code.
		if(addInteractiveObject){
			InteractiveObject io = null ;
			foreach(carPart p in carParts) {
				if (p == null) continue ;
				if( p.handle )
				{
					io = p.handle.AddComponent(typeof(InteractiveObject)) as InteractiveObject ;
					if( p.handle.name == "body" || p.handle.name == "details") io.SetDummyIO(true) ;
					io.type = "#" + p.handle.name ;
				}
			}
		} //END IF io
		
		modelLoaded = true ;
	} //END LoadAndPrepareModel
		
	public virtual void ReinitCarPartsHO() {
	}
	
	//ENGINE related
	public virtual float GetEngineMaxPower() {
		return e_maxPower;
	}
	public virtual float GetEngineMaxPowerRPM() {
		return e_maxPowerRPM;
	}
	public virtual float GetEngineMaxTorque() {
		return e_maxTorque;
	}
	public virtual float GetEngineMaxTorqueRPM() {
		return e_maxTorqueRPM;
	}
	public virtual float GetEngineMinRPM() {
		return e_minRPM;
	}
	public virtual float GetEngineMaxRPM() {
		return e_maxRPM;
	}
	/// <summary>
	/// Overwrites the engine figures from the e_type section of engines.txt, and leaves the
	/// defaults when the file is absent. maxTorque is not read but derived from power as power *
	/// 5252 / rpm: power 150, scale 1 and maxTorqueRPM 3500 give 150 / (3500 / 5252) ≈ 225.1.
	/// </summary>
	public virtual float ReadEngineData() {
		string file = Application.dataPath + "/Datacars/engines.txt" ;
		if(System.IO.File.Exists(file)){
			Debug.Log("Reading Engine Setup") ;
			INI.INIUnity ini = null ;
			INI.INIFile init = INI.INIFile.Read(file) ;
			ini = init.ToINIUnity() as INI.INIUnity ;
			
			e_maxPower = ini.GetFloat("maxPower", e_type) ;
			e_maxPowerRPM = ini.GetFloat("maxPowerRPM", e_type) ;
			e_maxTorqueRPM = ini.GetFloat("maxTorqueRPM", e_type) ;
			e_minRPM = ini.GetFloat("minRPM", e_type) ;
			e_maxRPM = ini.GetFloat("maxRPM", e_type) ;
			e_maxPower *= e_scale ;
			e_maxTorque = e_maxPower/(e_maxTorqueRPM/5252) ;
		}
		return 0 ;
	}
	public virtual string GetEngineSoundPrefix() {
		return o_engineSound ;
	}
	//OTHER CAR related
	public virtual string GetTransmissionType() {
		return o_transmissionType ;
	}
	public virtual int GetGearsCount() {
		return o_gears ;
	}
	public virtual float GetFinalRatio() {
		return o_finalDriveRatio ;
	}
	public virtual float GetWeight() {
		return o_weight ;
	}
	public virtual float GetSpeedoFactor() {
		return o_speedoFactor ;
	}
	public virtual float GetSpeedoAngle() {
		return o_speedoAngle ;
	}
	public virtual float GetRPMFactor() {
		return o_rpmFactor ;
	}
	public virtual float GetRPMAngle() {
		return o_rpmAngle ;
	}
	public virtual float GetSuspTravel() {
		return o_suspTravel ;
	}
	public virtual float GetLifterArmsAngle() {
		return o_lifterArmsAngle ;
	}
	public virtual float GetLifterArmsRise() {
		return o_lifterArmsRise ;
	}
	
	//config file
	public virtual void LoadConfig(string file) {
		string path = Application.dataPath + "/Datacars/"+file+".txt";
		if(System.IO.File.Exists(path)){
			Debug.Log("Reading Car Setup from : " + path) ;
			INI.INIUnity ini = null ;
			INI.INIFile init = INI.INIFile.Read(path) ;
			ini = init.ToINIUnity() as INI.INIUnity ;
			
			m_model = ini.GetString("model", "main");
			m_rustTex = ini.GetString("rustMask", "main");
			m_rotation = ini.GetVector3("rotation", "main");
			
			// Keys in [other] fall back to the defaults given here, so an absent gears key gives 6
			// and an absent transmissionType gives FWD.
			o_engineSound = ini.GetString("engineSound", "other", "r4");
			o_transmissionType = ini.GetString("transmissionType", "other", "FWD");
			o_gears = ini.GetInt("gears", "other", 6);
			o_finalDriveRatio = ini.GetFloat("finalDriveRatio", "other", 4);
			o_weight = ini.GetFloat("weight", "other", 1200);
			o_speedoFactor = ini.GetFloat("speedoFactor", "other", 0.96f);
			o_speedoAngle = ini.GetFloat("speedoAngle", "other", -27f);
			o_rpmFactor = ini.GetFloat("rpmFactor", "other", 0.28f);
			o_rpmAngle = ini.GetFloat("rpmAngle", "other", -26f);
			o_lifterArmsAngle = ini.GetFloat("lifterArmsAngle", "other", 45f);
			o_lifterArmsRise = ini.GetFloat("lifterArmsRise", "other", 0.05f);
			o_suspTravel = ini.GetFloat("suspTravel", "other", 0.2f);
			
			s_wheelBase = ini.GetFloat("wheelBase", "suspension");
			s_frontTrack = ini.GetFloat("frontTrack", "suspension");
			s_rearTrack = ini.GetFloat("rearTrack", "suspension");
			s_frontAxleStart = ini.GetFloat("frontAxleStart", "suspension");
			s_scale = ini.GetFloat("scale", "suspension");
			s_height = ini.GetFloat("height", "suspension");
			s_frontSpringLength = ini.GetFloat("frontSpringLength", "suspension");
			s_sidesFlip = ini.GetInt("sidesFlip", "suspension", 1);
			s_frontCenterSet = ini.GetString("frontCenterSet", "suspension", "dummy");
			s_frontRightSet = ini.GetString("frontRightSet", "suspension", "dummy");
			// The left set is read after the right one so that an absent left key falls back to
			// the right set just read; reordering these lines would lose that fallback.
			s_frontLeftSet = ini.GetString("frontLeftSet", "suspension", s_frontRightSet);
			s_rearCenterSet = ini.GetString("rearCenterSet", "suspension", "dummy");
			s_rearRightSet = ini.GetString("rearRightSet", "suspension", "dummy");
			s_rearLeftSet = ini.GetString("rearLeftSet", "suspension", s_rearRightSet);
			
			w_tire = ini.GetString("tire", "wheels");
			w_rim = ini.GetString("rim", "wheels");
			// Sizes are read as integers and stored in floats, so GetWheelRadius and SetWheelSizes
			// work with whole numbers such as 205, 14 and 50.
			w_wheelWidth = ini.GetInt("wheelWidth", "wheels");
			w_rimSize = ini.GetInt("rimSize", "wheels");
			w_tireSize = ini.GetInt("tireSize", "wheels");
			
			i_seat = ini.GetString("seat", "interior");
			i_wheel = ini.GetString("wheel", "interior");
			i_seatLeftPos = ini.GetVector3("seatLeftPos", "interior");
			i_seatLeftRot = ini.GetVector3("seatLeftRot", "interior");
			i_seatScale = ini.GetFloat("seatScale", "interior");
			i_wheelPos = ini.GetVector3("wheelPos", "interior");
			i_wheelRot = ini.GetVector3("wheelRot", "interior");
			i_wheelScale = ini.GetFloat("wheelScale", "interior", 1);
			
			e_position = ini.GetVector3("position", "engine");
			e_rotation = ini.GetVector3("rotation", "engine");
			e_type = ini.GetString("type", "engine");
			e_scale = ini.GetFloat("scale", "engine");
			
			ds_position = ini.GetVector3("position", "driveshaft");
			ds_rotation = ini.GetVector3("rotation", "driveshaft");
			ds_scale = ini.GetFloat("scale", "driveshaft");
			ds_length = ini.GetFloat("length", "driveshaft");
			ds_type = ini.GetString("type", "driveshaft");
			
			// Each slot N reads section "partsN". A slot whose name is empty or absent is reset,
			// so parts of a previously loaded car do not carry over into this one.
			for(int i=0;i<63;i++) {
				if(!string.IsNullOrEmpty(ini.GetString("name", "parts" + (i.ToString()))))
				{
					p_name[i] = ini.GetString("name", "parts" + (i.ToString()));
					p_position[i] = ini.GetVector3("position", "parts" + (i.ToString()));
					p_rotation[i] = ini.GetVector3("rotation", "parts" + (i.ToString()));
					p_scale[i] = ini.GetFloat("scale", "parts" + (i.ToString()));
				}else{
					p_name[i] = string.Empty;
					p_position[i] = new Vector3(0,0,0) ;
					p_rotation[i] = new Vector3(0,0,0) ;
					p_scale[i] = 1 ;
				}
			}
			//LOGIC 
			l_globalCondition = ini.GetVector2("globalCondition", "logic", new Vector2(0.4f, 0.6f));
			// The defaults here apply when the [logic] keys are absent; globalCondition, for
			// example, becomes 0.4 to 0.6.
			l_partsConditions = ini.GetVector2("partsConditions", "logic", new Vector2(0, 0.7f));
			l_panelsConditions = ini.GetVector2("panelsConditions", "logic", new Vector2(0.05f, 0.6f));
			l_uniqueMod = ini.GetFloat("uniqueMod", "logic", 1) ;
			l_blockOBD = ini.GetBool("blockOBD", "logic", false) ;
			
		} else Debug.Log("(file '" + path + "' couldn't be found)");
	}
	/// <summary>
	/// One seat prefab is instantiated twice. Both copies, like the wheel, take the prefab's name
	/// instead of Unity's "(Clone)" name, because GetBodyPartID looks up interior slots 18–20 by
	/// object name.
	/// </summary>
	public virtual void CreateInterior() {
		//LOAD ELEMENTS
		Object p_seat = Resources.Load(i_seat) ;
		Object p_wheel = Resources.Load(i_wheel) ;
		//FIRST
		i_seat1_h = Instantiate(p_seat, Vector3.zero, Quaternion.identity) as GameObject ;
		i_seat1_h.transform.parent = root.transform ;
		i_seat1_h.name = p_seat.name ;
		carParts[18] = new carPart(i_seat1_h) ;
		//SECOND
		i_seat2_h = Instantiate(p_seat, Vector3.zero, Quaternion.identity) as GameObject ;
		i_seat2_h.transform.parent = root.transform  ;
		i_seat2_h.name = p_seat.name ;
		carParts[19] = new carPart(i_seat2_h) ;
		//WHEEL
		i_wheel_h = Instantiate(p_wheel, Vector3.zero, Quaternion.identity) as GameObject ;
		i_wheel_h.transform.parent = root.transform ;
		i_wheel_h.name = p_wheel.name ;
		carParts[20] = new carPart(i_wheel_h) ;
	}
	/// <summary>
	/// Applies the config pose to the interior. The right seat mirrors the left by negating the X
	/// position and the Z scale while keeping the same rotation, so a left seat at (-0.35, 0.2,
	/// 0.1) gives a right seat at (0.35, 0.2, 0.1).
	/// </summary>
	public virtual void SetInterior() {
		//SET POSITION
		i_seat1_h.transform.localPosition = i_seatLeftPos ;
		//SET ROTATION
		Vector3 v3 = i_seatLeftRot ;
		Quaternion q1 = i_seat1_h.transform.localRotation ;
		q1.eulerAngles = v3 ;
		i_seat1_h.transform.localRotation = q1 ;
		//SET SCALE
		i_seat1_h.transform.localScale = new Vector3(i_seatScale,i_seatScale ,i_seatScale ) ;
		
		//POSITION
		i_seat2_h.transform.localPosition = new Vector3(-i_seatLeftPos.x , i_seatLeftPos.y , i_seatLeftPos.z) ;
		//SET ROTATION
		v3 = i_seatLeftRot;
		Quaternion q2 = i_seat2_h.transform.localRotation ;
		q2.eulerAngles = v3 ;
		i_seat2_h.transform.localRotation = q2 ;
		//SET SCALE
		i_seat2_h.transform.localScale = new Vector3(i_seatScale,i_seatScale ,-i_seatScale) ;
		
		//WHEEL
		//POSITION
		i_wheel_h.transform.localPosition = i_wheelPos ;
		//SET ROTATION
		v3 = i_wheelRot;
		Quaternion q3 = i_wheel_h.transform.localRotation ;
		q3.eulerAngles = v3 ;
		i_wheel_h.transform.localRotation = q3 ;
		//SET SCALE
		i_wheel_h.transform.localScale = new Vector3(i_wheelScale ,i_wheelScale ,i_wheelScale ) ;
		
		// Types are only set on objects whose prefab already carries an InteractiveObject; no
		// component is added here.
		if(addInteractiveObject) {
		
			InteractiveObject io = null ;
			
			io = i_seat1_h.GetComponent(typeof(InteractiveObject)) as InteractiveObject  ;
			if(io) io.type = "#seatLeft"	 ;
			
			io = i_seat2_h.GetComponent(typeof(InteractiveObject)) as InteractiveObject  ;
			if(io) io.type = "#seatRight" ;
			
			io = i_wheel_h.GetComponent(typeof(InteractiveObject)) as InteractiveObject  ;
			if(io) io.type = "#steeringWheel" ;
		}
	} //END SetInterior
	/// <summary>
	/// Instantiates the six suspension prefabs at the origin under root and names them FCSusp,
	/// FLSusp, FRSusp, RCSusp, RLSusp and RRSusp; SetChassis must follow to place them.
	/// </summary>
	public virtual void CreateChassis() {
		//LOAD BASE
		//FRONT CENTER
		//SuspensionFrontCenter
		s_frontCenter_h = Instantiate(Resources.Load(s_frontCenterSet), 
			new Vector3(0,0,0), Quaternion.identity) as GameObject ;
		s_frontCenter_h.transform.parent = root.transform ;
		s_frontCenter_h.name = "FCSusp";
		//FRONT LEFT
		//SuspensionFrontLeft
		s_frontLeft_h = Instantiate(Resources.Load(s_frontLeftSet), 
			new Vector3(0,0,0), Quaternion.identity) as GameObject ;
		s_frontLeft_h.transform.parent = root.transform ;
		s_frontLeft_h.name = "FLSusp";
		//FRONT RIGHT
		//SuspensionFrontRight
		s_frontRight_h = Instantiate(Resources.Load(s_frontRightSet), 
			new Vector3(0,0,0), Quaternion.identity) as GameObject ;
		s_frontRight_h.transform.parent = root.transform ;
		s_frontRight_h.name = "FRSusp";
		//REAR CENTER
		//SuspensionRearCenter
		s_rearCenter_h = Instantiate(Resources.Load(s_rearCenterSet), 
			new Vector3(0,0,0), Quaternion.identity) as GameObject ;
		s_rearCenter_h.transform.parent = root.transform ;
		s_rearCenter_h.name = "RCSusp";
		//REAR LEFT
		//SuspensionRearLeft
		s_rearLeft_h = Instantiate(Resources.Load(s_rearLeftSet), 
			new Vector3(0,0,0), Quaternion.identity) as GameObject ;
		s_rearLeft_h.transform.parent = root.transform ;
		s_rearLeft_h.name = "RLSusp";
		//REAR RIGHT
		//SuspensionRearRight
		s_rearRight_h = Instantiate(Resources.Load(s_rearRightSet), 
			new Vector3(0,0,0), Quaternion.identity) as GameObject ;
		s_rearRight_h.transform.parent = root.transform ;
		s_rearRight_h.name = "RRSusp";
	}
	/// <summary>
	/// Places and scales the suspension from the config. Update calls it every frame under
	/// liveUpdate, and each step sets positions outright rather than offsetting them, so repeated
	/// calls give the same result.
	/// </summary>
	public virtual void SetChassis() {
		//setup parameters clamping
		s_scale = Mathf.Clamp(s_scale, 0.1f, 1.0f) ;
		
		//PLACING
		//FRONT CENTER
		float par1 = root.transform.position.y + s_height;
		// s_scale was clamped to 0.1..1 above, and the clamped value is written back to the field,
		// so SetWheelSizes divides by at least 0.1. Every piece is put at world height root y +
		// s_height; the later steps only set local z and x.
		Vector3 v31 = s_frontCenter_h.transform.position;
		v31.y = par1;
		s_frontCenter_h.transform.position = v31 ; 
		
		//FRONT RIGHT
		float par2 = root.transform.position.y + s_height;
		Vector3 v32 = s_frontRight_h.transform.position;
		v32.y = par2;
		s_frontRight_h.transform.position = v32 ; 
		
		//FRONT LEFT
		float par3 = root.transform.position.y + s_height;
		Vector3 v33 = s_frontLeft_h.transform.position;
		v33.y = par3;
		s_frontLeft_h.transform.position = v33 ; 
		
		//REAR CENTER
		float par4 = root.transform.position.y + s_height;
		Vector3 v34 = s_rearCenter_h.transform.position;
		v34.y = par4;
		s_rearCenter_h.transform.position = v34 ; 
		
		//REAR RIGHT
		float par5 = root.transform.position.y + s_height;
		Vector3 v35 = s_rearRight_h.transform.position;
		v35.y = par5;
		s_rearRight_h.transform.position = v35 ; 
		
		//REAR LEFT
		float par6 = root.transform.position.y + s_height;
		Vector3 v36 = s_rearLeft_h.transform.position;
		v36.y = par6;
		s_rearLeft_h.transform.position = v36 ; 
		
		//SCALE
		s_frontCenter_h.transform.localScale = new Vector3(s_scale, s_scale, s_scale) ;
		// Center pieces scale uniformly. Corners get a negative X scale on the left, or on the
		// right when s_sidesFlip is -1, so one prefab also serves as its mirror image: s_scale 0.9
		// gives the right side (0.9, 0.9, 0.9) and the left (-0.9, 0.9, 0.9).
		s_rearCenter_h.transform.localScale = new Vector3(s_scale, s_scale, s_scale) ;
		
		s_frontRight_h.transform.localScale = new Vector3(s_scale* s_sidesFlip , s_scale, s_scale) ;
		s_frontLeft_h.transform.localScale = new Vector3(-s_scale* s_sidesFlip , s_scale, s_scale) ;
		
		s_rearRight_h.transform.localScale = new Vector3(s_scale* s_sidesFlip , s_scale, s_scale) ;
		s_rearLeft_h.transform.localScale = new Vector3(-s_scale* s_sidesFlip , s_scale, s_scale) ;
		
		//SIDE FLIP
		if(s_sidesFlip == -1)
		{
			// With flipped sides, all six pieces are also turned 180 degrees about Y, in addition
			// to the swapped X scale sign.
			Vector3 v3 = new Vector3(0,180,0);
			Quaternion q = s_frontCenter_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			s_frontCenter_h.transform.localRotation = q ;
			
			v3 = new Vector3(0,180,0);
			q = s_rearCenter_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			s_rearCenter_h.transform.localRotation = q ;
			
			v3 = new Vector3(0,180,0);
			q = s_frontRight_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			s_frontRight_h.transform.localRotation = q ;
			
			v3 = new Vector3(0,180,0);
			q = s_frontLeft_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			s_frontLeft_h.transform.localRotation = q ;
			
			v3 = new Vector3(0,180,0);
			q = s_rearRight_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			s_rearRight_h.transform.localRotation = q ;
			
			v3 = new Vector3(0,180,0);
			q = s_rearLeft_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			s_rearLeft_h.transform.localRotation = q ;
		} //engine.END side
			
		//AJUSTING
		//axle
		float par7 = 0 + s_frontAxleStart;  
		// Axle positions along Z: with frontAxleStart 1.3 and wheelBase 2.5, the front pieces sit
		// at z 1.3 and the rear ones at 1.3 - 2.5 = -1.2.
		Vector3 v37 = s_frontCenter_h.transform.localPosition;
		v37.z = par7;
		s_frontCenter_h.transform.localPosition = v37 ; 
		
		float par8 = 0 + s_frontAxleStart;  
		Vector3 v38 = s_frontRight_h.transform.localPosition;
		v38.z = par8;
		s_frontRight_h.transform.localPosition = v38 ; 
		
		float par9 = 0 + s_frontAxleStart;  
		Vector3 v39 = s_frontLeft_h.transform.localPosition;
		v39.z = par9;
		s_frontLeft_h.transform.localPosition = v39 ; 
		
		float par10 = 0 + s_frontAxleStart - s_wheelBase;  
		Vector3 v310 = s_rearCenter_h.transform.localPosition;
		v310.z = par10;
		s_rearCenter_h.transform.localPosition = v310 ; 
		
		float par11 = 0 + s_frontAxleStart - s_wheelBase;  
		Vector3 v311 = s_rearRight_h.transform.localPosition;
		v311.z = par11;
		s_rearRight_h.transform.localPosition = v311 ; 
		
		float par12 = 0 + s_frontAxleStart - s_wheelBase;  
		Vector3 v312 = s_rearLeft_h.transform.localPosition;
		v312.z = par12;
		s_rearLeft_h.transform.localPosition = v312 ; 
		//front track
		float par13 = s_frontTrack/2;  
		// Track sets X: the default 1.7251728 puts the right wheels at x 0.8625864 and the left
		// wheels at -0.8625864.
		Vector3 v313 = s_frontRight_h.transform.localPosition;
		v313.x = par13;
		s_frontRight_h.transform.localPosition = v313 ; 
		
		float par14 = -s_frontTrack/2;
		Vector3 v314 = s_frontLeft_h.transform.localPosition;
		v314.x = par14;
		s_frontLeft_h.transform.localPosition = v314 ; 
		//rear track
		float par15 = s_rearTrack/2;  
		Vector3 v315 = s_rearRight_h.transform.localPosition;
		v315.x = par15;
		s_rearRight_h.transform.localPosition = v315 ; 
		
		float par16 = -s_rearTrack/2 ;
		Vector3 v316 = s_rearLeft_h.transform.localPosition;
		v316.x = par16;
		s_rearLeft_h.transform.localPosition = v316 ; 
		
		//SPRING LENGTH
		//FRONT RIGHT
		Transform czapka = s_frontRight_h.transform.Find("czapkaAmorPrzod_1") ;
		if(czapka && s_frontSpringLength != 0){
			// The rest position of the cap is captured once a car, from the first call with a
			// non-zero spring length. Later calls (for example from liveUpdate every frame) offset
			// from that stored point instead of from the already moved one, so the offset does not
			// accumulate. The left side reuses the right side's stored rest position.
			if(czapkaOldPos == Vector3.zero) czapkaOldPos = czapka.localPosition ;
			czapka.localPosition = (czapkaOldPos + czapka.up * s_frontSpringLength) ;
			//FRONT LEFT
			czapka = s_frontLeft_h.transform.Find("czapkaAmorPrzod_1") ;
			czapka.localPosition = (czapkaOldPos + czapka.up * s_frontSpringLength) ;
		}
		// The spring uses the same once-per-car rest capture. It moves half the spring length and
		// is stretched along Y to 1 + 5.5 * length, so a length of 0.1 moves it 0.05 and gives a Y
		// scale of 1.55.
		Transform sprezyna = s_frontRight_h.transform.Find("sprezynnaPrzod_1") ;
		if(sprezyna && s_frontSpringLength != 0){
			if(sprezynaOldPos == Vector3.zero) sprezynaOldPos = sprezyna.localPosition ;
			sprezyna.localPosition = (sprezynaOldPos + sprezyna.up * (s_frontSpringLength*0.5f )) ;
			float param = 1 + 5.5f * s_frontSpringLength ;
			Vector3 v3 = sprezyna.localScale;
			v3.y = param;
			sprezyna.localScale = v3 ; 
			//FRONT LEFT
			sprezyna = s_frontLeft_h.transform.Find("sprezynnaPrzod_1") ;
			sprezyna.localPosition = (sprezynaOldPos + sprezyna.up * (s_frontSpringLength*0.5f )) ;
			param = 1 + 5.5f * s_frontSpringLength ;
			v3 = sprezyna.localScale;
			v3.y = param;
			sprezyna.localScale = v3 ; 
		}
		// The shock's top piece moves the full spring length from its captured rest position. The
		// left side is checked on its own because its lookup is made on the left object.
		Transform palak = s_frontRight_h.transform.Find("amortyzatorPrzod_1/gora") ;
		if(palak && s_frontSpringLength != 0){
			if(palakWAmorkuOldPos == Vector3.zero) palakWAmorkuOldPos = palak.localPosition ;
			palak.localPosition = (palakWAmorkuOldPos + palak.up * (s_frontSpringLength) ) ;
		}
		//FRONT LEFT
		palak = s_frontLeft_h.transform.Find("amortyzatorPrzod_1/gora") ;
		if(palak && s_frontSpringLength != 0){
			palak.localPosition = (palakWAmorkuOldPos + palak.up * (s_frontSpringLength) ) ;
		} //engine.END FRONT SUSP
	}
	/// <summary>
	/// Creates the engine under root, named after its prefab; SetEngine must follow to pose it.
	/// </summary>
	public virtual void CreateEngine() { //BASE
		Object engine= Resources.Load(e_type) ;
		e_engine_h = Instantiate(engine, Vector3.zero, Quaternion.identity) as GameObject ;
		e_engine_h.transform.parent = root.transform ;
		e_engine_h.name = engine.name ;
	}
	public virtual void SetEngine() {
		//POSITION
		e_engine_h.transform.localPosition = e_position ;
		//SET ROTATION
		Vector3 v3 = e_rotation  ;
		Quaternion q = e_engine_h.transform.localRotation ;
		q.eulerAngles = v3 ;
		e_engine_h.transform.localRotation = q ;
		//SET SCALE
		e_engine_h.transform.localScale = new Vector3(e_scale ,e_scale ,e_scale ) ;
	}
	/// <summary>
	/// Returns when ds_type is empty, which leaves ds_h null so that SetDriveshaft also returns.
	/// </summary>
	public virtual void CreateDriveshaft() {
		//BASE
		if(ds_type == string.Empty) return ;
		ds_h = Instantiate(Resources.Load(ds_type), Vector3.zero, Quaternion.identity) as GameObject ;
		ds_h.transform.parent = root.transform ; 
	} //END CreateDriveshaft
	public virtual void SetDriveshaft() {
		// Poses the driveshaft, then stretches it. The middle and rear ends are moved in world
		// space to the front end plus ds_length along the middle piece's right axis, so with
		// ds_length 1.2 both sit 1.2 units from the front end.
		if(ds_h == null) return ;
		
		//POSITION
		ds_h.transform.localPosition = ds_position ;
		//SET ROTATION
		Vector3 v3 = ds_rotation  ;
		Quaternion q = ds_h.transform.localRotation ;
		q.eulerAngles = v3 ;
		ds_h.transform.localRotation = q ;
		//SET SCALE
		ds_h.transform.localScale = new Vector3(ds_scale ,ds_scale ,ds_scale ) ;
		///Transform "walNapedowy_1/koncowka_tyl"
		//Transform "walNapedowy_1/koncowka_przod"
		//Transform "walNapedowy_1/srodek_tyl"
		Transform tyl = ds_h.transform.Find("walNapedowy_1/koncowka_tyl") ;
		// The prefab must contain these three children under walNapedowy_1. Both ends are then
		// turned about Z by the negative of the shaft's Z angle, and the optional mount objects
		// copy the end positions and rotations.
		Transform przod = ds_h.transform.Find("walNapedowy_1/koncowka_przod") ;
		Transform srodek = ds_h.transform.Find("walNapedowy_1/srodek_tyl") ;
		srodek.position = (przod.position + srodek.transform.right * ds_length) ;
		tyl.position = (przod.position + srodek.transform.right * ds_length) ;
		//SET ROTATION
		v3 = ds_rotation  ;
		q = ds_h.transform.localRotation ;
		q.eulerAngles = v3 ;
		ds_h.transform.localRotation = q ;
		
		v3 = new Vector3(0,0,-ds_rotation.z) ;
		q = tyl.transform.localRotation ;
		q.eulerAngles = v3 ;
		tyl.transform.localRotation = q ;
		
		v3 = new Vector3(0,0,-ds_rotation.z) ;
		q = przod.transform.localRotation ;
		q.eulerAngles = v3 ;
		przod.transform.localRotation = q ;
		
		//KONCOWKA MOUNT
		Transform kon = ds_h.transform.Find("koncowka_przod_mounts") ;
		if(kon) {
			kon.position = przod.position	;	
			kon.localRotation = przod.transform.localRotation ;
		}
		kon = ds_h.transform.Find("koncowka_tyl_mounts") ;
		if(kon) {
			kon.position = tyl.position	;	
			kon.localRotation = tyl.transform.localRotation ;
		}
	} //END SetDriveshaft
	/// <summary>
	/// Loads each named part prefab once to test it, then instantiates it under root; a name with
	/// no prefab logs an error and leaves its handle null.
	/// </summary>
	public virtual void CreateParts() {
		//BASE
		for(int i=0 ; i<63 ; i++){
			if(p_name[i] != string.Empty) {
				Object pref = Resources.Load(p_name[i]) ;
				if(pref) {
					p_handle[i] = Instantiate(Resources.Load(p_name[i]), Vector3.zero, Quaternion.identity) as GameObject ;
					p_handle[i].transform.parent = root.transform ; 
				} else Debug.LogError("No Part " + p_name[i])	;
			}
		}
	} //END CreateParts
	public virtual void SetParts() {
		//SET PARTS
		for(int i=0 ; i<63 ; i++){
			// Only slots with an instance are posed; rotation is set as local Euler angles and
			// scale is uniform.
			if(p_name[i] != null && p_handle[i]) {
				//POSITION
				p_handle[i].transform.localPosition = p_position[i] ;
				//SET ROTATION
				Vector3 v3 = p_rotation[i]  ;
				Quaternion q = p_handle[i].transform.localRotation ;
				q.eulerAngles = v3 ;
				p_handle[i].transform.localRotation = q ;
				//SET SCALE
				p_handle[i].transform.localScale = new Vector3(p_scale[i] ,p_scale[i] ,p_scale[i] ) ;
			}
		}
	} //END SetParts
	//WHEELS
	public virtual void CreateWheels() {
		// FRONT RIGHT WHEEL
		Object wheels = Resources.Load(w_rim) ;
		// Instantiates the rim four times, each at the origin of its corner suspension object,
		// then a tire inside each rim; SetWheelSizes must follow. Right rims get rotation 0 and
		// left rims 180 degrees about Y, and with s_sidesFlip -1 this is swapped.
		w_frontRightWheel_h = Instantiate(wheels, Vector3.zero, Quaternion.identity	) as GameObject;
		w_frontRightWheel_h.name = wheels.name ;
		w_frontRightWheel_h.transform.parent = s_frontRight_h.transform;
		w_frontRightWheel_h.transform.localPosition = Vector3.zero ;
		//SIDE FLIP
		if(s_sidesFlip == -1)
		{
			Vector3 v3 = new Vector3(0,180,0);
			Quaternion q = w_frontRightWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_frontRightWheel_h.transform.localRotation = q ;
		} else {
			Vector3 v3 = new Vector3(0,0,0);
			Quaternion q = w_frontRightWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_frontRightWheel_h.transform.localRotation = q ;
		}
		
		//FRONT LEFT WHEEL
		w_frontLeftWheel_h = Instantiate(wheels, Vector3.zero, Quaternion.identity	) as GameObject;
		w_frontLeftWheel_h.name = wheels.name ;
		w_frontLeftWheel_h.transform.parent = s_frontLeft_h.transform;
		w_frontLeftWheel_h.transform.localPosition = Vector3.zero ;
		//SIDE FLIP
		if(s_sidesFlip == -1)
		{
			Vector3 v3 = new Vector3(0,0,0);
			Quaternion q = w_frontLeftWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_frontLeftWheel_h.transform.localRotation = q ;
		} else {
			Vector3 v3 = new Vector3(0,180,0);
			Quaternion q = w_frontLeftWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_frontLeftWheel_h.transform.localRotation = q ;
		}
		
		
		//REAR RIGHT WHEEL
		w_rearRightWheel_h = Instantiate(wheels, Vector3.zero, Quaternion.identity	) as GameObject;
		w_rearRightWheel_h.name = wheels.name ;
		w_rearRightWheel_h.transform.parent = s_rearRight_h.transform;
		w_rearRightWheel_h.transform.localPosition = Vector3.zero ;
		//SIDE FLIP
		if(s_sidesFlip == -1)
		{
			Vector3 v3 = new Vector3(0,180,0);
			Quaternion q = w_rearRightWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_rearRightWheel_h.transform.localRotation = q ;
		} else {
			Vector3 v3 = new Vector3(0,0,0);
			Quaternion q = w_rearRightWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_rearRightWheel_h.transform.localRotation = q ;
		}
		
		//REAR LEFT WHEEL
		w_rearLeftWheel_h = Instantiate(wheels, Vector3.zero, Quaternion.identity	) as GameObject;
		w_rearLeftWheel_h.name = wheels.name ;
		w_rearLeftWheel_h.transform.parent = s_rearLeft_h.transform;
		w_rearLeftWheel_h.transform.localPosition = Vector3.zero ;
		//SIDE FLIP
		if(s_sidesFlip == -1)
		{
			Vector3 v3 = new Vector3(0,0,0);
			Quaternion q = w_rearLeftWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_rearLeftWheel_h.transform.localRotation = q ;
		} else {
			Vector3 v3 = new Vector3(0,180,0);
			Quaternion q = w_rearLeftWheel_h.transform.localRotation ;
			q.eulerAngles = v3 ;
			w_rearLeftWheel_h.transform.localRotation = q ;
		}
		//ONE SIZE RIMS
		rimOneSize = w_frontRightWheel_h.transform.childCount == 0 ;
		
		//TIRE
		//Rotate wheel visible
		//FRONT RIGHT TIRE
		GameObject t ;
		// Each tire is named "tire" so SetWheelSizes can find it with Find. Left tires are turned
		// 180 degrees about Y inside their rim, and on sized rims blend shape 0 starts at the tire
		// size value, such as 50, until SetWheelSizes replaces it.
		t = Instantiate(Resources.Load(w_tire), Vector3.zero, Quaternion.identity	) as GameObject;
		t.name = "tire" ;
		t.transform.parent = w_frontRightWheel_h.transform;
		t.transform.localPosition = Vector3.zero ;
		t.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		if(rimOneSize == false) (t.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,w_tireSize);
		//FRONT LEFT TIRE
		t = Instantiate(Resources.Load(w_tire), Vector3.zero, Quaternion.identity	) as GameObject;
		t.name = "tire" ;
		t.transform.parent = w_frontLeftWheel_h.transform;
		t.transform.localPosition = Vector3.zero ;
		Vector3 tireRot = new Vector3(0,180,0);
		Quaternion tireQ = t.transform.localRotation ;
		tireQ.eulerAngles = tireRot ;
		t.transform.localRotation = tireQ ;
		t.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		if(rimOneSize == false) (t.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,w_tireSize);
		//REAR RIGHT TIRE
		t = Instantiate(Resources.Load(w_tire), Vector3.zero, Quaternion.identity	) as GameObject;
		t.name = "tire" ;
		t.transform.parent = w_rearRightWheel_h.transform;
		t.transform.localPosition = Vector3.zero ;
		t.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		if(rimOneSize == false) (t.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,w_tireSize);
		//REAR LEFT TIRE
		t = Instantiate(Resources.Load(w_tire), Vector3.zero, Quaternion.identity	) as GameObject;
		t.name = "tire" ;
		t.transform.parent = w_rearLeftWheel_h.transform;
		t.transform.localPosition = Vector3.zero ;
		tireRot = new Vector3(0,180,0);
		tireQ = t.transform.localRotation ;
		tireQ.eulerAngles = tireRot ;
		t.transform.localRotation = tireQ ;
		t.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		if(rimOneSize == false) (t.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,w_tireSize);
	} //END CreateWheels
	/// <summary>
	/// Adds a box collider to each wheel sized width × diameter × diameter: 205/50 on 14 gives
	/// 0.205 × 0.5606 × 0.5606. LoadCar only calls this when interactive objects are on, and the
	/// early return repeats that check.
	/// </summary>
	public virtual void CreateWheelsIO() {
		if(addInteractiveObject == false) return ;
		
		BoxCollider c ;
		c = w_frontRightWheel_h.AddComponent(typeof( BoxCollider )) as BoxCollider ;
		c.size = new Vector3(w_wheelWidth/1000 , GetWheelRadius()*2 , GetWheelRadius()*2) ;
		
		c = w_frontLeftWheel_h.AddComponent(typeof( BoxCollider )) as BoxCollider ;
		c.size = new Vector3(w_wheelWidth/1000 , GetWheelRadius()*2 , GetWheelRadius()*2) ;
		
		c = w_rearRightWheel_h.AddComponent(typeof( BoxCollider )) as BoxCollider ;
		c.size = new Vector3(w_wheelWidth/1000 , GetWheelRadius()*2 , GetWheelRadius()*2) ;
		
		c = w_rearLeftWheel_h.AddComponent(typeof( BoxCollider )) as BoxCollider ;
		c.size = new Vector3(w_wheelWidth/1000 , GetWheelRadius()*2 , GetWheelRadius()*2) ;
	}
	/// <summary>
	/// Fits sized rims and tires to the config; single-size rims return at once. The wheel's X
	/// scale is width / 255 divided by s_scale, which cancels the parent suspension scale: 205 with
	/// s_scale 0.9 gives 205 / 255 / 0.9 ≈ 0.893. That value is negated on the left and negated
	/// again when s_sidesFlip is -1.
	/// </summary>
	public virtual void SetWheelSizes() {
		if(rimOneSize == true) return ;
		
		w_frontRightWheel_h.transform.localScale = new Vector3(w_wheelWidth/255*(1/s_scale)*s_sidesFlip,1 ,1  ) ;
		w_frontLeftWheel_h.transform.localScale = new Vector3(-w_wheelWidth/255*(1/s_scale)*s_sidesFlip,1 ,1) ;
		w_rearRightWheel_h.transform.localScale = new Vector3(w_wheelWidth/255*(1/s_scale)*s_sidesFlip,1 ,1) ;
		w_rearLeftWheel_h.transform.localScale = new Vector3(-w_wheelWidth/255*(1/s_scale)*s_sidesFlip,1  ,1) ;
		
		// Rim blend weight is value3 = (rimSize * 2.54 - 35.56 * s_scale) / 0.2032 / s_scale. At
		// s_scale 1, a 14 inch rim gives 0 and a 15 inch rim gives (38.1 - 35.56) / 0.2032 = 12.5.
		// Every sized rim prefab must have "srodek" and "szerokosc" children with a skinned mesh.
		float scale = 1/s_scale ;
		float margess = 0.2032f ;
		float generic = 35.56f * s_scale ;
		float value1 = w_rimSize * 2.54f ;
		float value2 = value1 - generic ;
		float value3 = value2 / margess * scale ;
		GameObject tempWheel ;
		
		tempWheel = w_frontRightWheel_h.transform.Find("srodek").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		tempWheel = w_frontRightWheel_h.transform.Find("szerokosc").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		
		tempWheel = w_frontLeftWheel_h.transform.Find("srodek").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		tempWheel = w_frontLeftWheel_h.transform.Find("szerokosc").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		
		tempWheel = w_rearRightWheel_h.transform.Find("srodek").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		tempWheel = w_rearRightWheel_h.transform.Find("szerokosc").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		
		tempWheel = w_rearLeftWheel_h.transform.Find("srodek").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		tempWheel = w_rearLeftWheel_h.transform.Find("szerokosc").gameObject ;
		(tempWheel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value3);
		
		//TIRE
		float calc = value1 / generic ;
		float tireMarg = 0.131f ;
		int addToValueProbka ;
		if(rimOneSize == true) addToValueProbka = 0 ;
			else addToValueProbka = 3;
		GameObject probka ;
		probka = w_frontRightWheel_h.transform.Find("tire").gameObject ;
		probka.transform.localScale = new Vector3(1 ,calc ,calc) ;
		probka = w_frontLeftWheel_h.transform.Find("tire").gameObject ;
		probka.transform.localScale = new Vector3(1 ,calc ,calc) ;
		probka = w_rearRightWheel_h.transform.Find("tire").gameObject ;
		probka.transform.localScale = new Vector3(1 ,calc ,calc) ;
		probka = w_rearLeftWheel_h.transform.Find("tire").gameObject ;
		probka.transform.localScale = new Vector3(1 ,calc ,calc) ;
		
		// Tire blend weight is value7 = (width / 1000 * tireSize - 4 * calc * s_scale) / 0.131 /
		// s_scale / calc. For 205/50 on 14 at s_scale 1, calc is 1 and the result is (10.25 - 4) /
		// 0.131 ≈ 47.7, which replaces the weight set in CreateWheels.
		float value4 = (w_wheelWidth/1000*w_tireSize) ;
		float value5 = 4 * calc * s_scale;
		float value6 = value4 - value5  ;
		float value7 = value6 / tireMarg * scale / calc ;
		GameObject probkaTG ;
		probkaTG = w_frontRightWheel_h.transform.Find("tire").gameObject ;
		(probkaTG.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value7);
		probkaTG = w_frontLeftWheel_h.transform.Find("tire").gameObject ;
		(probkaTG.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value7);
		probkaTG = w_rearRightWheel_h.transform.Find("tire").gameObject ;
		(probkaTG.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value7);
		probkaTG = w_rearLeftWheel_h.transform.Find("tire").gameObject ;
		(probkaTG.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).SetBlendShapeWeight (0,value7);
		
		WheelBolts bolts ;
		// Bolts are added only outside liveUpdate, because Update then calls this method every
		// frame.
		if(!liveUpdate) //Add Midkit Bolts
		{
			bolts = w_frontRightWheel_h.GetComponent(typeof(WheelBolts)) as WheelBolts ;
			if(bolts) bolts.AddBolts() ;
			bolts = w_frontLeftWheel_h.GetComponent(typeof(WheelBolts)) as WheelBolts ;
			if(bolts) bolts.AddBolts() ;
			bolts = w_rearRightWheel_h.GetComponent(typeof(WheelBolts)) as WheelBolts ;
			if(bolts) bolts.AddBolts() ;
			bolts = w_rearLeftWheel_h.GetComponent(typeof(WheelBolts)) as WheelBolts ;
			if(bolts) bolts.AddBolts() ;
		}
			
	}
	//BITS AND PIECES FUNCTIONS 
	public virtual void SwitchRusted() {
		// Toggles rust on every direct child of the model. Materials named body_paint,
		// body_paint_plastic and body_mat are repainted, body_mat at 70 percent, and each
		// _RustValue is animated to 1 when it was 0 and to 0 otherwise.
		if(!root) return ;
		if(!model) return ;
		
		Transform t ;
		foreach (Transform tx in model.transform)
		{
			t = tx as Transform ;
			if(!t.renderer){
				continue;
			}
		
			foreach(Material m in t.renderer.materials)
			{
				// " "[0] is the space character. Only the first word of the material name is
				// compared, so a name such as "body_paint (Instance)" still matches "body_paint".
				string[] parts = m.name.Split(" " [0]);
				if(parts[0] == "body_paint") m.color = color ;
				if(parts[0] == "body_paint_plastic") m.color = color ;
				if(parts[0] == "body_mat") m.color = color * 0.7f ;
				if(!m.HasProperty("_RustValue")){
					continue ;
				} 
				float val = m.GetFloat("_RustValue");
				if(val == 0) val = 1 ;
				else val = 0 ;
				StartCoroutine(SetRustVal(m, val)) ;
			}
				
		}//engine.END RUST
	}
	/// <summary>
	/// Sets _RustValue on the materials of all direct children at once, with no animation and no
	/// link to part conditions.
	/// </summary>
	public virtual void SetGlobalRust(float globalValue) {
		if(!root) return ;
		if(!model) return ;
		
		Transform t ;
		foreach (Transform tx in model.transform)
		{
			t = tx as Transform ;
			if(!t.renderer){
				continue;
			}
			
			foreach(Material m in t.renderer.materials)
			{
				if(!m.HasProperty("_RustValue")){
					continue ;
				} 
				m.SetFloat("_RustValue", globalValue);
			}
				
		}//engine.END RUST
	}
	/// <summary>
	/// Lerps _RustValue from its current value to the target over about one second of frame time,
	/// then sets the exact target so the last step lands on it. Several of these run side by side,
	/// one per material.
	/// </summary>
	public virtual IEnumerator SetRustVal(Material mat, float to) {
		float from = mat.GetFloat("_RustValue") ;
		float duration = 0 ;
		while(duration <= 1){
			mat.SetFloat("_RustValue", Mathf.Lerp(from, to, duration));
			duration += Time.deltaTime ;
			yield return null ;
		}
		mat.SetFloat("_RustValue", to);
	}
	
	/// <summary>
	/// Walks all 21 slots, keeping no equal to the slot index, and skips slots without a handle as
	/// well as slots 14, 15 and 18–20. Each other panel is taken off with a 25 percent chance, with
	/// no animation and no inventory entry.
	/// </summary>
	public virtual void SetRandomMissingPanels() {
		int no = 0 ;
		foreach(carPart part in carParts) {
			if(!part.handle) no++;
			else{
				switch(no) {
					case 14 : 
					case 15 : 
					case 18 : 
					case 19 : 
					case 20 : 
						no++;
						continue ;
				}
				// Random.Range on floats includes both ends; values below 0.25 take the panel off.
				if(Random.Range(0f,1f) < 0.25f)
				TakeOffCarPartFromSave(no) ;
				no++ ;
			}
		}
	}
	
	/// <summary>
	/// Gives each eligible panel, with the same skips as SetRandomMissingPanels, a random condition
	/// in min..max, both clamped to 0..1. UpdateCarBodyParts then turns the conditions into rust.
	/// </summary>
	public virtual void SetRustRandomParts(float min, float max) {
		int no = 0 ;
		foreach(carPart part in carParts) {
			if(!part.handle) {
				no++;
				continue ;
			}
			else{
				switch(no) {
					case 14 : 
					case 15 : 
					case 18 : 
					case 19 : 
					case 20 : 
						no++;
						continue ;
				}
				min = Mathf.Clamp01(min) ;
				max = Mathf.Clamp01(max) ;
				part.condition =  Random.Range(min, max);
				no++ ;
			}
		}
		UpdateCarBodyParts() ;
	}
	
	/// <summary>
	/// name is a slot name without "#", such as hood; the rust does not change until
	/// UpdateCarBodyParts runs.
	/// </summary>
	public virtual void SetCondition(string name, float condition) {
		carPart p = carParts[GetPartNumberFromName(name)] ;
		p.condition = condition ;
	}
	
	/// <summary>
	/// Works on PartScript components anywhere under root, not on the carParts slots.
	/// </summary>
	public virtual void SetRandomPartsConditions(float min, float max){
		foreach(PartScript ps in root.GetComponentsInChildren(typeof(PartScript))) ps.SetCondition(Random.Range(min,max)) ;
	}
	/// <summary>
	/// The four wheel objects are compared by instance id and skipped; every other PartScript is
	/// hidden with a 25 percent chance.
	/// </summary>
	public virtual void SetRandomPartsMissing() {
		foreach(PartScript ps in root.GetComponentsInChildren(typeof(PartScript))) {
			if(GetWheelFRHandle().GetInstanceID() == ps.gameObject.GetInstanceID()) continue ;
			if(GetWheelFLHandle().GetInstanceID() == ps.gameObject.GetInstanceID()) continue ;
			if(GetWheelRRHandle().GetInstanceID() == ps.gameObject.GetInstanceID()) continue ;
			if(GetWheelRLHandle().GetInstanceID() == ps.gameObject.GetInstanceID()) continue ;
			if(Random.Range(0f,1f) < 0.25f) ps.HideBySavegame() ;
		}
	}
	/// <summary>
	/// Marks every slot with a handle as mounted and fully sound; shaders, layers and rust are not
	/// updated here.
	/// </summary>
	public virtual void Dev_RepairAllBody() {
		foreach(carPart p in carParts){
			if(!p.handle) continue ;
			p.unmounted = false ;
			p.condition = 1f ;
		}
	}
	/// <summary>
	/// Writes rust from condition to the materials of each slot's own renderer as _RustValue =
	/// clamp01(1 - condition), so condition 0.7 gives 0.3. Child renderers of a panel are not
	/// touched.
	/// </summary>
	public virtual void UpdateCarBodyParts() {
		foreach(carPart p in carParts) {
			if(!p.handle) continue ;
			int i = 0 ;
			foreach(Material m in p.handle.renderer.materials)
			{
				if(!m.HasProperty("_RustValue")){
					i++ ;
					continue ;
				} 
				m.SetFloat("_RustValue", Mathf.Clamp01(1 - p.condition));
				i++ ;
			}
		}//engine.END UpdateCarBodyParts
	}

	public virtual void SwitchConditions() {
		if(showConditions) HideCarConditions() ;
		else ShowCarConditions() ;
	}
	public virtual void ShowCarConditions() {
		if(!root) return ;
		showConditions = true ;
		// Only parts not on layer 17 and in special group 0 of the inventory switch their solid
		// color; HideCarConditions reverts it with the same filter.
		foreach(PartScript partScript in root.GetComponentsInChildren(typeof(PartScript))) 
			if(partScript.gameObject.layer != 17 && Inventory.Get().GetItemSpecialGroup(partScript.GetID()) == 0) partScript.SwitchSolidColor(true) ;
	}
	public virtual void HideCarConditions() {
		if(!root) return ;
		showConditions = false ;
		foreach(PartScript partScript in root.GetComponentsInChildren(typeof(PartScript))) 
			if(partScript.gameObject.layer != 17 && Inventory.Get().GetItemSpecialGroup(partScript.GetID()) == 0) partScript.SwitchSolidColor(false) ;
	}
	
	//BODY PART PICK UP !IMPORTANT
	
	public virtual void SwitchBody() {
		if(bodyHidden) ShowHideBody(true) ; else ShowHideBody(false) ;
	}
	/// <summary>
	/// b false hides the body and interior behind the "Cg silhouette enhancement" shader, and b
	/// true restores them; a call that matches the current state does nothing. The show pass must
	/// walk the model's children, both seats and the wheel in exactly the order the hide pass did,
	/// because shaders are restored by a running index into backupShaderBody.
	/// </summary>
	public virtual void ShowHideBody(bool b) {
		if(!root) return ;
		if(!model) return ;
		
		// Shared counter for all groups in one pass; it is the position in backupShaderBody and
		// runs on from one group into the next.
		int bodyPartInt = 0 ; //PLEASE BE CAREFULL
		if(b == false && bodyHidden == false) //TAKE OFF
		{
			Transform t ;
			HighlightingSystem.Highlighter h = null ;
			foreach (Transform tx in model.transform)
			{
				t = tx as Transform ;
				if(!t.renderer){
					continue;
				}
				
				foreach(Material m in t.renderer.materials)
				{
					// Children without a renderer are skipped in both passes, so they do not take
					// a slot.
					backupShaderBody[bodyPartInt] = m.shader ;
					m.shader = Shader.Find("Cg silhouette enhancement");
					bodyPartInt++;
				}
				
				if(addInteractiveObject) {
					h = t.gameObject.GetComponent(typeof(Highlighter)) as Highlighter ;
					if(h) h.ReinitMaterials()	;
				}
			}
			//INTERIOR ELEMENTS
			foreach(Material m in i_seat1_h.renderer.materials) {
				backupShaderBody[bodyPartInt] = m.shader ;
				m.shader = Shader.Find("Cg silhouette enhancement");
				bodyPartInt++;
				if(addInteractiveObject) {
					h = i_seat1_h.GetComponent(typeof(Highlighter)) as Highlighter ;
					if(h) h.ReinitMaterials()	;
				}
			}
			foreach(Material m in i_seat2_h.renderer.materials){
				backupShaderBody[bodyPartInt] = m.shader ;
				m.shader = Shader.Find("Cg silhouette enhancement");
				bodyPartInt++;
				if(addInteractiveObject) {
					h = i_seat2_h.GetComponent(typeof(Highlighter)) as Highlighter ;
					if(h) h.ReinitMaterials()	;
				}
			}
			foreach(Material m in i_wheel_h.renderer.materials) {
				backupShaderBody[bodyPartInt] = m.shader ;
				m.shader = Shader.Find("Cg silhouette enhancement");
				bodyPartInt++;
				if(addInteractiveObject) {
					h = i_wheel_h.GetComponent(typeof(Highlighter)) as Highlighter ;
					if(h) h.ReinitMaterials()	;
				}
			}
				
			bodyHidden = true ;
		} //engine.END TAKE OFF
		// Restores in hide order; a child whose material count changed while hidden would shift
		// every later shader.
		if(b == true && bodyHidden == true) {
			Transform t ;
			foreach (Transform tx in model.transform)
			{
				t = tx as Transform ;
				if(!t.renderer){
					continue;
				}
				
				foreach(Material m in t.renderer.materials)
				{
					m.shader = backupShaderBody[bodyPartInt] ;
					bodyPartInt++;
				}
			}
			//INTERIOR ELEMENTS
			foreach(Material m in i_seat1_h.renderer.materials) {
				m.shader = backupShaderBody[bodyPartInt] ;
				bodyPartInt++;
			}
			foreach(Material m in i_seat2_h.renderer.materials){
				m.shader = backupShaderBody[bodyPartInt] ;
				bodyPartInt++;
			}
			foreach(Material m in i_wheel_h.renderer.materials) {
				m.shader = backupShaderBody[bodyPartInt] ;
				bodyPartInt++;
			}
				
			bodyHidden = false ;
		} //engine.END PUT ON
	}
	
	/// <summary>
	/// Same as SetRustMap but for one slot, and it keeps the texture in the rustMap field; TunePart
	/// calls it after swapping a panel's materials.
	/// </summary>
	public virtual IEnumerator SetPartRustMap(int no) { //TEMPORARY FIX
		while(!modelLoaded) yield return null ;
		if(!model) yield break ;
		
		rustMap = null ;
		rustMap = Resources.Load("RustMaps/"+m_rustTex) as Texture2D;
		if(!rustMap) {
			Debug.LogWarning("No rustmap found");
			yield break ;
		}
		
		Component[] renderers  = carParts[no].handle.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rend in renderers){
			Material[] mats = rend.materials ;
			foreach(Material mat in mats){
				string[] name = mat.name.Split(" " [0]) ;
				if(name[0] == "body_paint")
					mat.SetTexture("_MainTex", rustMap);
			} //engine.END foreach mats
		} //engine.END for each renderers
	}
	
	/// <summary>
	/// Puts the RustMaps texture as _MainTex on every body_paint material under the model, nested
	/// children included. When no such texture exists it logs a warning and changes nothing.
	/// </summary>
	public virtual IEnumerator SetRustMap() {
		//CHECK PACKAGE ASSETS IN ETC?	
		while(!modelLoaded) yield return null ;
		if(!model) yield break ;
		
		Texture2D rustMap  = Resources.Load("RustMaps/"+m_rustTex) as Texture2D;
		if(!rustMap) {
			Debug.LogWarning("No rustmap found");
			yield break ;
		}
		
		Component[] renderers  = model.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rend in renderers){
			Material[] mats = rend.materials ;
			foreach(Material mat in mats){
				string[] name = mat.name.Split(" " [0]) ;
				if(name[0] == "body_paint")
					mat.SetTexture("_MainTex", rustMap);
			} //engine.END foreach mats
		} //engine.END for each renderers
	}
	
	//PAINT
	public virtual IEnumerator SetCarPartColor(int no, Color c) {
		while(!modelLoaded) yield return null ;
		// Paints one slot's renderers, children included, by material name. body_mat gets the
		// color times 0.7, which scales alpha too, so (0.8, 0.8, 0.8, 1) becomes (0.56, 0.56,
		// 0.56, 0.7). The slot's highlighter is then reinitialised, as in the other places here
		// that change materials.
		if(!model) yield break ;
		
		Component[] renderers  = carParts[no].handle.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rend in renderers){
			Material[] mats = rend.materials ;
			foreach(Material mat in mats){
				string[] name = mat.name.Split(" " [0]) ;
				if(name[0] == "body_paint")
					mat.color = c;
				if(name[0] == "body_paint_plastic")
					mat.color = c;
				if(name[0] == "body_mat")
					mat.color = c * 0.7f ;
			} //engine.END foreach mats
		} //engine.END for each renderers
		
		if(addInteractiveObject){
			Highlighter h = carParts[no].handle.GetComponent(typeof(Highlighter)) as Highlighter ;
			if(h) h.ReinitMaterials()	;
		}
	}
	
	/// <summary>
	/// Assigns the cubemap to every material with _Cube under root, and zeroes _HDRAm when that
	/// material also has _CubeHDR.
	/// </summary>
	public virtual void ApplyCubemapOnAll() {
		foreach(Renderer rend in root.GetComponentsInChildren(typeof(Renderer)))
		{
			Material[] mats = rend.materials ;
			foreach(Material mat in mats){
				if(mat.HasProperty("_Cube")){
					mat.SetTexture("_Cube", applyCubemap);
					if(mat.HasProperty("_CubeHDR")) mat.SetFloat("_HDRAm", 0);
				}	
			} //engine.END foreach mats
		}//engine.END for each renderers
		foreach(SkinnedMeshRenderer rend in root.GetComponentsInChildren(typeof(SkinnedMeshRenderer)))
		{
			Material[] mats = rend.materials ;
			foreach(Material mat in mats){
				if(mat.HasProperty("_Cube")){
					mat.SetTexture("_Cube", applyCubemap);
					if(mat.HasProperty("_CubeHDR")) mat.SetFloat("_HDRAm", 0);
				}	
			} //engine.END foreach mats
		}//engine.END for each renderers
	}
	
	/// <summary>
	/// Waits for the model, stores c in color and repaints the direct children of the model by
	/// material name, in the same way as SetCarPartColor, also assigning the cubemap. Children
	/// without a renderer only log a warning.
	/// </summary>
	public virtual IEnumerator SetCarColor(Color c) {
		while(!modelLoaded) yield return null ;
		Debug.Log("SetCarColor " + c) ;
		if(!model) yield break ;
		
		color = c ;
		Transform trans ;
		Material[] mats ;
		string[] name ;
		foreach(Transform t in model.transform) {
			trans = t as Transform ;
			if(!trans.renderer){
				Debug.LogWarning("no renderer " + this.name)	;
				continue;
			}
			mats = trans.renderer.materials ;
			foreach(Material mat in mats){
				name = mat.name.Split(" " [0]) ;
				if(name[0] == "body_paint")
					mat.color = color;
				if(name[0] == "body_paint_plastic")
					mat.color = color;
				if(name[0] == "body_mat")
					mat.color = color * 0.7f ;
				if(applyCubemap && mat.HasProperty("_Cube")){
					mat.SetTexture("_Cube", applyCubemap);
					if(mat.HasProperty("_CubeHDR")) mat.SetFloat("_HDRAm", 0);
				}
			} //engine.END foreach mats
			
			if(addInteractiveObject){
				Highlighter h = trans.gameObject.GetComponent(typeof(Highlighter)) as Highlighter ;
				if(h) h.ReinitMaterials()	;
			}
		}
	}
	
	/// <summary>
	/// Hue is drawn from 0..256, saturation from 0.1..1 and value from 0.1..0.8, converted through
	/// ColorHSV and applied by SetCarColor.
	/// </summary>
	public virtual void SetRandomCarColor() {
		ColorHSV c = new ColorHSV(Random.Range(0f,256f),Random.Range(0.1f,1),Random.Range(0.1f,0.8f)) ;
		Color c1 = c.ToColor() ;
		StartCoroutine(SetCarColor(c1));
	}
	
	//PARTS
	public virtual void SwitchPartCollider(int no, bool on) {
		// Slots without a handle are ignored.
		if(!carParts[no].handle) return ;
		carParts[no].handle.collider.enabled = on ;
	}
	public virtual carPart GetPartInfo(string name) {
		int no = GetPartNumberFromName(name) ;
		if(no != -1) return carParts[no] ;
		else return null ;
	}
	
	/// <summary>
	/// Both methods take the slot from its name; TakeOffCarPart with true animates removal and with
	/// false animates mounting.
	/// </summary>
	public virtual void TakeOffCarPart(string name) {
		StartCoroutine(TakeOffCarPart(GetPartNumberFromName(name), true)) ;
	}
	public virtual void PutOnCarPart(string name) {
		StartCoroutine(TakeOffCarPart(GetPartNumberFromName(name), false)) ;
	}
	public virtual int MountBodyPart(int id) { //puts on the unmounted panel whose item id is id, 0 when none
		// Returns after the first match, so at most one panel is started per call.
		for(int no = 0; no < carParts.Length; no++)
			if(carParts[no] != null && carParts[no].handle && carParts[no].unmounted && GetBodyPartID(no) == id) { StartCoroutine(TakeOffCarPart(no, false)) ; return 1 ; }
		return 0 ;
	}
	public virtual void TakeOffCarPartFromSave(int no) { //For quick switch instead of the TakeOff function
		carParts[no].unmounted = true ;
		InteractiveObject io  = null ;
		io = carParts[no].handle.GetComponent(typeof(InteractiveObject)) as InteractiveObject ;
		if(io) {
			// Layer 24 and ReplaceShader(true) are the same state TakeOffCarPart leaves a removed
			// panel in, but here no animation runs and nothing goes to InventoryBody.
			io.SetLayerRecursively(24) ;
			io.ReplaceShader(true) ;
		} else Debug.LogWarning("no InteractiveObject in" + name);
	}
	/// <summary>
	/// Animates one slot off (off true) or on over one second; inprogress blocks a second call on
	/// the same slot until this one finishes. Removal adds the panel to InventoryBody with its
	/// condition and then puts it back at its mount point. Mounting restores layer 10, the shaders
	/// and rust from condition.
	/// </summary>
	public virtual IEnumerator TakeOffCarPart(int no, bool off) {
		if(!model) yield break ; 	
		if(carParts[no].inprogress) yield break  ;
		if(!carParts[no].handle) yield break ;
		carParts[no].inprogress = true ;
		
		//ANIM
		ShowHideBody(true);
		
		Vector3 orgPos = carParts[no].handle.transform.position ;
		Vector3 unmountVector = new Vector3(0,0,0) ;
		float length = 0.2f;
		// Direction is chosen by slot in the car's frame: hood and trunk move up, left doors and
		// fenders move left, right ones move right, the front bumper and headlights move forward,
		// and the rear bumper and taillights move back. The default move is 0.2 units.
		if( no == 0 || no == 5) unmountVector = root.transform.rotation * Vector3.up ;
		if( no == 1 || no == 3 || no == 6 || no == 16) unmountVector = root.transform.rotation * Vector3.left ;
		if( no == 2 || no == 4 || no == 7 || no == 17) unmountVector = root.transform.rotation * Vector3.right ;
		if( no == 8 || no == 10 || no == 11) unmountVector = root.transform.rotation * Vector3.forward ;
		if( no == 9 || no == 12 || no == 13) unmountVector = root.transform.rotation * Vector3.back ;
		//WHEELS
		if(no == 20) {
			length = 0.1f ;
			// Interior slots move 0.1 units: the steering wheel along the negative of its own
			// right axis, rotated by the car's rotation, and the seats up.
			unmountVector = root.transform.rotation * -i_wheel_h.transform.right ;
		}
		//INTERIOR
		if(no == 18) {
			length = 0.1f ;
			unmountVector = root.transform.rotation * Vector3.up ;
		}
		if(no == 19) {
			length = 0.1f ;
			unmountVector = root.transform.rotation * Vector3.up ;
		}
		
		InteractiveObject io  = null ;
		io = carParts[no].handle.GetComponent(typeof(InteractiveObject)) as InteractiveObject ;
		if(io) {
			io.HOOff();
			// When mounting, the panel returns to layer 10 with ReplaceShader(false), and its rust
			// is set from condition, so condition 0.6 gives _RustValue 0.4.
			if(!off) {
				ShowHideBody(true) ;
				io.SetLayerRecursively(10) ;
				io.ReplaceShader(false) ;
				foreach(Material m in carParts[no].handle.renderer.materials)
				{
					if(!m.HasProperty("_RustValue")){
						continue ;
					} 
					m.SetFloat("_RustValue", Mathf.Clamp01(1 - carParts[no].condition));
				}
			}
		}
		else Debug.LogWarning("no InteractiveObject in" + name);
		//ANIMATE
		if(off){
			// MoveTo slides the panel out to the offset point; MoveFrom starts it there and slides
			// it back to where it is now. The unmounted flag changes at the start of the move.
			iTween.MoveTo(carParts[no].handle, iTween.Hash("position", carParts[no].handle.transform.position+unmountVector*length,"easeInBounce","easeInOutBounce","loopType","none", "delay", 0f, "time", 1f));
			carParts[no].unmounted = true;
		} else {
			iTween.MoveFrom(carParts[no].handle, iTween.Hash("position", carParts[no].handle.transform.position+unmountVector*length,"easeInBounce","easeInOutBounce","loopType","none", "delay", 0f, "time", 1f));
			carParts[no].unmounted = false;
		}
		// The layer and shader of a removed panel change only after this wait, once the one-second
		// tween has run.
		yield return new WaitForSeconds(1.0f) ;
		
		if(io) {
			if(off){
				ShowHideBody(true);
				io.SetLayerRecursively(24) ;
				io.ReplaceShader(true) ;
			}
		}
		else Debug.LogWarning("no InteractiveObject in" + name);
		
		if(off) iTween.Stop(carParts[no].handle) ; //Stop Automove
		
		//ADD TO INVENTORY AND SLOT!!!
		if(off){
			// The removed panel goes to InventoryBody with its condition and is moved back to
			// orgPos. An open panel is then closed instantly, which clears its switched flag.
			int id = GetBodyPartID(no);
			InventoryBody.Get().AddToSlot(id, carParts[no].condition, true) ;
			carParts[no].handle.transform.position = orgPos;
			//WHEN REMOVED RESET SWITCHED 
			if(carParts[no].switched) StartCoroutine( SwitchCarPart(no, true) ) ;
		}
		carParts[no].inprogress = false ;
	}
	
	/// <summary>
	/// Interior slots 18–20 are found by object name alone. Panels are found by carToLoad, "-" and
	/// the child name, so a hood on car X is looked up as "X-hood". -1 is only the starting value.
	/// </summary>
	public virtual int GetBodyPartID(int no) {
		int partID = -1 ;
		if(no >= 18) partID = InventoryBody.Get().WhatIsMyID( carParts[no].handle.name ) ;
		else partID = InventoryBody.Get().WhatIsMyID( carToLoad+"-"+carParts[no].handle.name ) ;
		return partID ;
	}
	
	/// <summary>
	/// b true puts every unmounted slot that has an InteractiveObject on layer 10, and false puts
	/// it on layer 24; returns how many slots were changed.
	/// </summary>
	public virtual int ShowHideItemsToMount(bool b) {
		int itemsCount = 0 ;
		foreach(carPart part in carParts) {
			if(part != null && part.unmounted) {
				InteractiveObject io = part.handle.GetComponent(typeof(InteractiveObject)) as InteractiveObject ;
				if(!io) continue ;
				if(b) io.SetLayerRecursively(10);
				else io.SetLayerRecursively(24);
				itemsCount++ ;
			}
		}
		return itemsCount ;
	}
	
	/// <summary>
	/// Closes open doors 1–4 instantly and without sound; CloseCarParts does the same for the hood
	/// and trunk as well.
	/// </summary>
	public virtual void CloseCarDoors() {
		if(carParts[1].switched) StartCoroutine(SwitchCarPart(1, true)) ;
		if(carParts[2].switched) StartCoroutine(SwitchCarPart(2, true)) ;
		if(carParts[3].switched) StartCoroutine(SwitchCarPart(3, true)) ;
		if(carParts[4].switched) StartCoroutine(SwitchCarPart(4, true)) ;
	}
	public virtual void CloseCarParts() {
		if(carParts[0].switched) StartCoroutine(SwitchCarPart(0, true)) ;
		if(carParts[1].switched) StartCoroutine(SwitchCarPart(1, true)) ;
		if(carParts[2].switched) StartCoroutine(SwitchCarPart(2, true)) ;
		if(carParts[3].switched) StartCoroutine(SwitchCarPart(3, true)) ;
		if(carParts[4].switched) StartCoroutine(SwitchCarPart(4, true)) ;
		if(carParts[5].switched) StartCoroutine(SwitchCarPart(5, true)) ;
	}
	
	/// <summary>
	/// Unknown names are only logged; a slot already animating is left alone.
	/// </summary>
	public virtual void SwitchCarPart(string name) {
		int no = GetPartNumberFromName(name) ;
		if(no == -1){
			Debug.LogWarning("SwitchCarPart :: Car Part not found :" + name) ;
		} else {
			if(carParts[no].inprogress) return ;
			StartCoroutine( SwitchCarPart(no, false)) ;
		}
	}
	public virtual void TunePart(string name, int newID) {
		TunePart(GetPartNumberFromName(name), newID) ;
	}
	/// <summary>
	/// Swaps a panel for the tuning item newID: mesh, collider mesh, object name and materials come
	/// from the item's MeshFilter object. Paint and rust are then reapplied, and the
	/// InteractiveObject backs up the new shaders. tunedID keeps newID only for shop group 1 and is
	/// -1 otherwise; SaveCarToFile stores it.
	/// </summary>
	public virtual void TunePart(int no, int newID) {
		MeshFilter mainMesh = carParts[no].handle.GetComponent(typeof(MeshFilter)) as MeshFilter;
		MeshFilter newMesh = InventoryBody.Get().GetMeshFilter(newID) ;
		mainMesh.mesh = newMesh.sharedMesh ;
		MeshCollider mainMC = carParts[no].handle.GetComponent(typeof(MeshCollider)) as MeshCollider;
		MeshCollider newMC = newMesh.gameObject.GetComponent(typeof(MeshCollider)) as MeshCollider;
		mainMC.mesh = newMC.sharedMesh ;
		carParts[no].handle.name = InventoryBody.Get().GetPrefabNameOnly(newID) ; //Name is necessary for ids
		carParts[no].handle.renderer.materials = newMesh.gameObject.renderer.sharedMaterials ;
		StartCoroutine(SetCarPartColor(no, color)) ;
		StartCoroutine(SetPartRustMap(no));
		//Update Highlighter
		InteractiveObject io = null ;
		io = carParts[no].handle.GetComponent(typeof(InteractiveObject)) as InteractiveObject ;
		if(io) io.BackupShaders()	;
		//Check numer Group
		if(InventoryBody.Get().GetItemShopGroup(newID) == 1) carParts[no].tunedID = newID ;
		else carParts[no].tunedID = -1 ;
	}
	
	/// <summary>
	/// Toggles slots 0–5 between open and closed by adding 70 degrees and taking them back: the
	/// hood +70 about Z, doors +70 about Y, the trunk -70 about Z. Opening uses spring easing and
	/// closing linear easing. Other slots only flip switched.
	/// </summary>
	public virtual IEnumerator SwitchCarPart(int no, bool instant) {
		if(!model) yield break ;	
		// Instant calls skip the inprogress check, so the instant close inside TakeOffCarPart and
		// the restore in LoadCarFromFile still run while the slot is marked in progress.
		if(!instant && carParts[no].inprogress) yield break ;
		if(!carParts[no].handle) yield break ;
		carParts[no].inprogress = true ;
		
		//DOORS
		float time = 1 ;
		// Time 0 also makes the delay 0, and in the instant case the block below is skipped, so
		// there is no wait and no sound.
		if(instant) time = 0 ;
		if(no == 0) {
			if(!carParts[no].switched) iTween.RotateAdd(carParts[no].handle, iTween.Hash("z", 70,"easeType","spring","loopType","none", "delay", 0.1f * time, "time", time));
			else iTween.RotateAdd(carParts[no].handle, iTween.Hash("z", -70,"easeType","linear","loopType","none", "delay", 0.1f * time, "time", time));
		}
		if(no == 1 || no == 2 || no == 3 || no == 4) {
			if(!carParts[no].switched) iTween.RotateAdd(carParts[no].handle, iTween.Hash("y", 70,"easeType","spring","loopType","none", "delay", 0.1f * time, "time", time));
			else iTween.RotateAdd(carParts[no].handle, iTween.Hash("y", -70,"easeType","linear","loopType","none", "delay", 0.1f * time, "time", time));
		}
		if(no == 5) {
			if(!carParts[no].switched) iTween.RotateAdd(carParts[no].handle, iTween.Hash("z", -70,"easeType","spring","loopType","none", "delay", 0.1f * time, "time", time));
			else iTween.RotateAdd(carParts[no].handle, iTween.Hash("z", 70,"easeType","linear","loopType","none", "delay", 0.1f * time, "time", time));
		}
		// switched flips before the sounds, so in the block below true means the part was just
		// opened.
		carParts[no].switched = !carParts[no].switched ;
		
		if(!instant){
			if(carParts[no].switched){
				// The else belongs to the inner if, so nothing plays without a GameScript. Opening
				// plays sound 1 for the hood and 0 for others right away; closing waits for the
				// animation and then plays 3 or 2.
				if(GameScript.Get()) 
				if(no == 0) GameScript.Get().PlaySFXSound(1);
				else GameScript.Get().PlaySFXSound(0);
				yield return new WaitForSeconds(1f*time) ;
			} else {
				yield return new WaitForSeconds(1f*time) ;
				if(GameScript.Get()) 
				if(no == 0) GameScript.Get().PlaySFXSound(3);
				else GameScript.Get().PlaySFXSound(2);
			}	
		}
		
		carParts[no].inprogress = false ;
	}
	/// <summary>
	/// Each of slots 0–5 is toggled, so parts already open close again.
	/// </summary>
	public virtual void ExplodeCar() {
		StartCoroutine( SwitchCarPart(0, false) ) ;
		StartCoroutine( SwitchCarPart(1, false) ) ;
		StartCoroutine( SwitchCarPart(2, false) ) ;
		StartCoroutine( SwitchCarPart(3, false) ) ;
		StartCoroutine( SwitchCarPart(4, false) ) ;
		StartCoroutine( SwitchCarPart(5, false) ) ;
	}
	
	/// <summary>
	/// Returns the first PartScript under root whose object name contains name, case-sensitively;
	/// the two-name overload ignores case and needs both substrings.
	/// </summary>
	public virtual PartScript FindPart(string name){
		foreach(PartScript ps in root.GetComponentsInChildren(typeof(PartScript))) //FIND PART SCRIPTS
			if(ps.name.Contains(name)) return ps ;
		return null ;
	}
	public virtual PartScript FindPart(string name1, string name2){
		foreach(PartScript ps in root.GetComponentsInChildren(typeof(PartScript))) //FIND PART SCRIPTS
			if(ps.name.ToLower().Contains(name1.ToLower()) && ps.name.ToLower().Contains(name2.ToLower())) return ps ;
		return null ;
	}
	
	//Calculation funcs
	public virtual float CalcGlobalCondition() {
		float val = (GetPartsGlobalCondition() + GetBodyGlobalCondition()) * 0.5f ;
		return val ;
	}
	/// <summary>
	/// Mean condition of PartScripts in special group 0. Unmounted ones count toward the total with
	/// 0, so conditions 1 and 0.5 plus one unmounted part give (1 + 0.5 + 0) / 3 = 0.5.
	/// </summary>
	public virtual float GetPartsGlobalCondition() {
		Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
		float val = 0 ;
		int no = 0 ;
		foreach(PartScript ps in parts) {
			if(Inventory.Get().GetItemSpecialGroup(ps.GetID()) != 0) continue ;
			if(!ps.IsUnmounted()) val += ps.GetCondition() ;
			no = no + 1 ;
		} 
		val /= no ;
		return val ;
	}
	/// <summary>
	/// The same mean over body slots, leaving out empty slots and slots 14, 15 and 18–20; an
	/// unmounted panel adds 0 but is still counted.
	/// </summary>
	public virtual float GetBodyGlobalCondition() {
		int i = 0 ;
		float val = 0 ;
		int no = 0 ;
		foreach(carPart p in carParts) {
			if(!p.handle) {
				i++ ;
				continue ;
			}
			else {
				switch(i) {
					case 14 : //WHEEL
					case 15 : //
					case 18 : //INT
					case 19 : //
					case 20 : //
						i++;
						continue ;
				}
				if(p.unmounted == false) val += p.condition ;
				no = no + 1 ;
				i++ ;
			}
		}
		val /= no ;
		return val ;
	}
	
	/// <summary>
	/// Sums price times condition over mounted eligible panels and truncates to int after each
	/// addition: prices 100 and 80 at condition 0.55 give 55, then 55 + 44 = 99.
	/// </summary>
	public virtual int CalcPanelsValue() {
		int val = 0 ;
		int i = 0 ;
		foreach(carPart part in carParts) {
			if(!part.handle) {
				i++ ;
				continue ;
			}
			else {
				switch(i) {
					case 14 : //WHEEL
					case 15 : //
					case 18 : //INT
					case 19 : //
					case 20 : //
						i++;
						continue ;
				}
				if(InventoryBody.Get()) {
					int id = GetBodyPartID(i);
					if(!part.unmounted) val = (int)(val + InventoryBody.Get().GetItemPrice(id) * part.condition) ;
				} else Debug.LogWarning("No InventoryBody") ;
				i++ ;
			}
		}
		return val ;
	}
	public virtual int CalcCarValue() {
		Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
		int val = 0 ;
		foreach(PartScript ps in parts) {
			// The price uses the tuned id while the group check uses the plain id; unmounted parts
			// add nothing.
			if(Inventory.Get() && !ps.IsUnmounted() && Inventory.Get().GetItemSpecialGroup(ps.GetID()) == 0) val = (int)(val + Inventory.Get().GetItemPrice(ps.GetIDWithTuned()) * ps.GetCondition()) ;
		}
		return val ;
	}
	
	/// <summary>
	/// Averages the conditions of brake-related parts per corner: x front left, y front right, z
	/// rear left, w rear right. A part counts for a corner when its direct parent is that corner's
	/// suspension object, which is the wheel's parent, so two such parts at 0.8 and 0.6 give 0.7.
	/// </summary>
	public virtual Vector4 CalcBrakeValues() {
		Vector4 val = new Vector4(0,0,0,0);
		Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
		int wheelFL = 0 ;
		int wheelFR = 0 ;
		int wheelRL = 0 ;
		int wheelRR = 0 ;
		foreach(PartScript ps in parts) {
			if(!Inventory.Get().GetItemFault(ps.GetID(), faults.brakesGeneral)) continue ;
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_frontLeftWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.x += ps.GetCondition() ;
				wheelFL += 1 ;
			}
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_frontRightWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.y += ps.GetCondition() ;
				wheelFR += 1 ;
			}
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_rearLeftWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.z += ps.GetCondition() ;
				wheelRL += 1 ;
			}
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_rearRightWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.w += ps.GetCondition() ;
				wheelRR += 1;
			}
		} //engine.END for each
		val.x /= wheelFL ;
		val.y /= wheelFR ;
		val.z /= wheelRL ;
		val.w /= wheelRR ;
		return val ;
	} //engine.END CalcBrakeValues
	/// <summary>
	/// Same averaging as CalcBrakeValues, for suspension-related parts.
	/// </summary>
	public virtual Vector4 CalcSuspValues() {
		Vector4 val = new Vector4(0,0,0,0);
		Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
		int wheelFL = 0 ;
		int wheelFR = 0 ;
		int wheelRL = 0 ;
		int wheelRR = 0 ;
		int no = 0 ;
		foreach(PartScript ps in parts) {
			if(!Inventory.Get().GetItemFault(ps.GetID(), faults.suspGeneral)) continue ;
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_frontLeftWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.x += ps.GetCondition() ;
				wheelFL += 1 ;
			}
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_frontRightWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.y += ps.GetCondition() ;
				wheelFR += 1 ;
			}
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_rearLeftWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.z += ps.GetCondition() ;
				wheelRL += 1 ;
			}
			if(ps.gameObject.transform.parent.gameObject.GetInstanceID() == w_rearRightWheel_h.transform.parent.gameObject.GetInstanceID()) {
				val.w += ps.GetCondition() ;
				wheelRR += 1;
			}
		} //engine.END for each
		Debug.Log("ile " + no) ;
		val.x /= wheelFL ;
		val.y /= wheelFR ;
		val.z /= wheelRL ;
		val.w /= wheelRR ;
		return val ;
	} //engine.END CalcSuspValues

	//PART SCRIPTS
	public virtual void Update() {
		// Nothing here runs while a car is loading, since the wheel and root handles may not exist
		// yet.
		if(!done) return ;
		
		//UPDATE COLOR : DONT WORK WITH HIGHLIGHTER!!!
		if(updateColorLive){
			// Colors are compared each frame, and a repaint starts only on a change.
			if(lastColor != color) {
				StartCoroutine(SetCarColor(color)) ;
				lastColor = color ;
			} //engine.END if changed
		} //engine.END if updateColorLive
		
		if(rotateWheels != 0) {
			// Turns the linear speed into wheel turns per minute, speed * 60 / circumference, then
			// into degrees per second by multiplying by 6 (360 / 60). With speed 1 and radius
			// 0.2803 that is about 34.07 turns per minute and 204.4 degrees per second.
			float perSec = 60 * rotateWheels / (2 * Mathf.PI * GetWheelRadius()) ;
			float rot =(perSec * 6) * Time.deltaTime;
			w_frontRightWheel_h.transform.Rotate(rot,0,0);
			w_frontLeftWheel_h.transform.Rotate(-rot,0,0);
			w_rearRightWheel_h.transform.Rotate(rot,0,0);
			w_rearLeftWheel_h.transform.Rotate(-rot,0,0);
			// Translate without a space argument moves in root's local frame, so the car moves
			// along its own forward axis.
			if(moveCarWithWheels)root.transform.Translate(Vector3.forward * Time.deltaTime * rotateWheels);
		}
		
		// Under liveUpdate the public config fields are reapplied every frame, so edits to them
		// show at once, and the car is placed again.
		if(!liveUpdate) return ;
		SetChassis() ;
		SetWheelSizes() ;
		SetInterior() ;
		SetEngine() ;
		SetDriveshaft() ;
		SetParts() ;
		
		PlaceAtPosition() ;
	}
	
	public virtual void SetCustomerCar(bool b, int job_no) {
		customerCar = b ;
		orderConnection = job_no ;
	}
	
	/// <summary>
	/// The save file name is this GameObject's name, which the no-argument SaveCarToFile and
	/// LoadCarFromFile also use.
	/// </summary>
	public virtual string GetCarFileName() {
		return name ;
	}

	public virtual void SaveCarToFile() {
		SaveCarToFile(name, false) ;
	}
	
	public virtual void SaveCarToFile(string file, bool toParking) {
		string path = "profile"+GameSettings.selectedProfile.ToString()+"/"+file ;
			ES2.Delete(path) ;
		if(carToLoad != string.Empty) {
			Debug.Log("Save Car To " + path) ;
			ES2.Save(carToLoad, path + "?tag=carToLoad") ;
			int place ;
			// Saves going to parking store place 10 instead of the current place.
			if(!toParking) place = placeNo ;
			else place = 10 ;
			ES2.Save(place , path + "?tag=place") ;
			ES2.Save(color, path + "?tag=color") ;
			ES2.Save(customerCar, path + "?tag=customerCar") ;
			ES2.Save(orderConnection, path + "?tag=orderConnection") ;
			ES2.Save(carOilLevel, path + "?tag=carOilLevel") ;
			ES2.Save(carOilCondition, path + "?tag=carOilCondition") ;
			// Body lists hold one entry per carParts slot in slot order, 21 in all, and
			// LoadCarFromFile reads them back by the same index.
			List<bool> switchedList = new List<bool>() ;
			List<float> conditionList = new List<float>() ;
			List<bool> unmountedList = new List<bool>() ;
			List<int> tunedList = new List<int>() ;
			foreach(carPart part in carParts) {
				switchedList.Add(part.switched) ;
				conditionList.Add(part.condition) ;
				unmountedList.Add(part.unmounted) ;
				tunedList.Add(part.tunedID) ;
			}
			ES2.Save(switchedList, path + "?tag=switchedList") ;
			ES2.Save(conditionList, path + "?tag=conditionList") ;
			ES2.Save(unmountedList, path + "?tag=unmountedList") ;
			ES2.Save(tunedList, path + "?tag=tunedList") ;
			//SAVE PARTS
			//FIND PART SCRIPTS
			Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
			Debug.Log("Save parts " + parts.Length) ;
			List<int> idList = new List<int>();
			conditionList.Clear();
			List<bool> examinedList = new List<bool>();
			unmountedList = new List<bool>();
			tunedList = new List<int>() ;
			foreach(PartScript ps in parts) {
				// Only PartScripts on layers 16, 26 and 28 are saved. Entries follow
				// GetComponentsInChildren order, and LoadCarFromFile pairs them by position,
				// checking the id.
				if(ps.gameObject.layer != 16 && ps.gameObject.layer != 26 && ps.gameObject.layer != 28) continue ;
				idList.Add(ps.GetID()) ;
				conditionList.Add(ps.GetCondition());
				unmountedList.Add(ps.IsUnmounted());
				examinedList.Add(ps.IsExamined()) ;
				tunedList.Add(ps.GetTunedID());
			}
			ES2.Save(idList, path + "?tag=parts_idList") ;
			ES2.Save(conditionList, path + "?tag=parts_conditionList") ;
			ES2.Save(unmountedList, path + "?tag=parts_unmountedList") ;
			ES2.Save(examinedList, path + "?tag=parts_examinedList") ;
			ES2.Save(tunedList, path + "?tag=parts_tunedList") ;
		}
	}
	
	public virtual void LoadCarFromFile() {
		StartCoroutine(LoadCarFromFile(name)) ;
	}
	/// <summary>
	/// Rebuilds a saved car: it loads the model, waits for done, and restores place, paint,
	/// customer and oil values, then body slots and parts. Without a save file nothing happens, and
	/// loadedFromFile keeps its value.
	/// </summary>
	public virtual IEnumerator LoadCarFromFile(string file) {
		string profilePath = "profile"+GameSettings.selectedProfile.ToString()+"/"+file;
		Debug.Log("Try Load Car From " + profilePath) ;
		if(ES2.Exists(profilePath)) {
 			loadedFromFile = false ;
			Debug.Log("Load Car From " + profilePath) ;
			//FULL RESAVE :: CARTOLOAD
			carToLoad = ES2.Load<string>(profilePath+"?tag=carToLoad");
			// An empty saved name loads nothing and leaves loadedFromFile false.
			if(carToLoad != string.Empty){
				//LOAD CAR
				StartCoroutine( LoadCar(carToLoad) );
				//RETURN 
				while(!done) yield return null ;
				//SET POSITION
				placeNo = ES2.Load<int>(profilePath+"?tag=place");
				// The car is moved to its place only when a CarLoaderPlaces exists; otherwise
				// placeNo is set but the car stays where it is.
				if(CarLoaderPlaces.Get())
				ChangePosition() ;
				color = ES2.Load<Color>(profilePath+"?tag=color");
				StartCoroutine(SetCarColor(color)) ;
				customerCar = ES2.Load<bool>(profilePath+"?tag=customerCar");
				orderConnection = ES2.Load<int>(profilePath+"?tag=orderConnection");
				carOilLevel = ES2.Load<float>(profilePath+"?tag=carOilLevel");
				carOilCondition = ES2.Load<float>(profilePath+"?tag=carOilCondition");
				//SETUP
				List<bool> switchedList = ES2.LoadList<bool>(profilePath+"?tag=switchedList") ;
				List<float> conditionList = ES2.LoadList<float>(profilePath+"?tag=conditionList") ;
				List<bool> unmountedList = ES2.LoadList<bool>(profilePath+"?tag=unmountedList") ;
				List<int> tunedList = new List<int>() ;
				// The tuned list is optional; when the tag is absent the list stays empty and no
				// slot is tuned.
				if(ES2.Exists(profilePath+"?tag=tunedList")) tunedList = ES2.LoadList<int>(profilePath+"?tag=tunedList") ;
				int i = 0;
				foreach(carPart part in carParts) {
					// For each slot: open it instantly if it was saved open, take it off without
					// animation if it was saved unmounted, tune it, then set its condition. Rust
					// from the conditions is applied once, after the loop.
					if(switchedList[i]) StartCoroutine( SwitchCarPart(i, true) ) ;
					if(unmountedList[i]) TakeOffCarPartFromSave(i) ;
					if(tunedList.Count > 0 && tunedList[i] != -1) TunePart(i, tunedList[i]) ;
					part.condition = conditionList[i] ;
					i++;
				}
				UpdateCarBodyParts() ;
				// PartScripts are collected one frame later, after the body steps above.
				yield return new WaitForEndOfFrame() ;
				Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
				List<int> idList = ES2.LoadList<int>(profilePath+"?tag=parts_idList") ;
				conditionList.Clear();
				conditionList = ES2.LoadList<float>(profilePath+"?tag=parts_conditionList");
				unmountedList.Clear();
				unmountedList = ES2.LoadList<bool>(profilePath+"?tag=parts_unmountedList") ;
				tunedList.Clear();
				if(ES2.Exists(profilePath+"?tag=parts_tunedList"))	tunedList = ES2.LoadList<int>(profilePath+"?tag=parts_tunedList")	;
				List<bool> examinedList = ES2.LoadList<bool>(profilePath+"?tag=parts_examinedList");
				int index = 0 ;
				foreach(PartScript ps in parts) {
					if(ps.gameObject.layer != 16 && ps.gameObject.layer != 26 && ps.gameObject.layer != 28) continue ;
					// A mismatch is logged and that entry is skipped, but index still advances, so
					// the pairing stays by position.
					if(ps.GetID() == idList[index]) {
						ps.SetCondition(conditionList[index]) ;
						if(unmountedList[index]) ps.HideBySavegame();
						if(examinedList[index]) ps.Examine(true) ;
						if(tunedList.Count > 0 && !unmountedList[index] && tunedList[index] != -1) ps.TunePart(tunedList[index]) ;
					} else{
						Debug.LogWarning("Parts id dont match!!! " + ps.GetID() + " " + idList[index] + " no:" + index) ;
					}
					index += 1 ;
				}
				loadedFromFile = true ;
			}
		}
	}
	
	//TEMP FOR CHARACTER
	public virtual Vector2 GetGlobalCondition() {
		return l_globalCondition ;
	}
	public virtual Vector2 GetPartsCondition() {
		return l_partsConditions ;
	}
	public virtual Vector2 GetPanelsCondition() {
		return l_panelsConditions ;
	}
	public virtual bool GetBlockOBD() {
		return l_blockOBD ;
	}
	
	public virtual float GetUniqueCarValueMod() {
		return l_uniqueMod ;
	}
	
	public virtual void ChangePosition() {
		ChangePosition(placeNo) ;
	}
	
	/// <summary>
	/// Frees the current place when a loaded car holds one. For a garage place it points
	/// groundPosition at that place, marks it occupied and places the car. For a parking place it
	/// saves the car as parking&lt;k&gt;, using the slot k returned by
	/// GameScript.FindFreeParkingPlace, marks that slot used and deletes the car from the scene.
	/// </summary>
	public virtual void ChangePosition(int no) {
		Debug.Log("Change Position " + no) ;
		
		//SET BACK OLD POSITION To Empty
		if(!string.IsNullOrEmpty(carToLoad) && placeNo != -1)	CarLoaderPlaces.Get().SetOccupied(placeNo, false);
		
		placeNo = no ;
		//CHECK IF PARKING
		if(!CarLoaderPlaces.Get().IsParking(no)) {
			//GARAGE
			Debug.Log("Change Position In Garage");
			groundPosition = CarLoaderPlaces.Get().GetPlaceTransform(no);
			CarLoaderPlaces.Get().SetOccupied(no, true);
			if(!string.IsNullOrEmpty(carToLoad)) PlaceAtPosition() ;
		} else {
			//PARKING
			Debug.Log("Change To Parking");
			//FIND FREE PARKING
			int par = GameScript.FindFreeParkingPlace() ;
			//PUT TO NEW PARKING
			SetupLoadPlace(-1) ;
			// placeNo is cleared first, so the save stores place 10 and DeleteCar frees no garage
			// place.
			SaveCarToFile("parking"+par, true) ;
			GameScript.parkingOccupied[par] = true ;
			//DELETE CAR
			DeleteCar() ;
		}
	} //engine.END ChangePosition 
	
	public virtual int GetMissingPartID() {
		return checkCarPartsBoltsMissingPartID ;
	}
	
	//CHECK FUNC
	public virtual bool CheckCarPartsBolts() {
		//this have to go in car loader to be faster:
		//FIND PART SCRIPTS
		Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
		// Every part is checked; the id kept is that of the last unmounted one in traversal order.
		bool result = true ;
		foreach(PartScript ps in parts) { //CHECK BOLTS
			if(ps.IsUnmounted()) {
				result = false ;
				checkCarPartsBoltsMissingPartID = ps.GetID() ;
			}
		}
		return result;
	}
	
	public virtual bool CheckIfCarAbleToDrive() {
		Component[] parts = root.GetComponentsInChildren(typeof(PartScript)) ;
		bool result = true ;
		foreach(PartScript ps in parts) { //CHECK MIN CONDITION STARTER, FUSE, ENGINE
			// A part stops the car from driving when its condition is at most 0.1 and its item
			// carries the engineDontStart fault; 0.1 fails and 0.11 passes.
			if(ps.GetCondition() <= 0.1f && Inventory.Get().GetItemFault(ps.GetID(), faults.engineDontStart)) result = false ;
		}
		return result ;
	}
	
	/// <summary>
	/// Uses the PartScript on each of the four wheel objects; the first unmounted wheel, checked in
	/// FR, FL, RR, RL order, returns false.
	/// </summary>
	public virtual bool CheckIfHaveWheels() {
		//this have to go in car loader to be faster:
		//FIND PART SCRIPTS
		if( (GetWheelFRHandle().GetComponent(typeof(PartScript)) as PartScript).IsUnmounted()) return false ;
		else if( (GetWheelFLHandle().GetComponent(typeof(PartScript)) as PartScript).IsUnmounted()) return false ;
		else if( (GetWheelRRHandle().GetComponent(typeof(PartScript)) as PartScript).IsUnmounted()) return false ;
		else if( (GetWheelRLHandle().GetComponent(typeof(PartScript)) as PartScript).IsUnmounted()) return false ;
		else return true ;
	}
	
	/// <summary>
	/// Any unmounted slot, interior included, makes this false.
	/// </summary>
	public virtual bool CheckIfHaveBody() {
		bool result = true ;
		foreach(carPart p in carParts) {
			if(p.unmounted) result = false ;
		}
		return result ;
	}
	
	//////OLD STUFF//////////
	
	//EDITOR VISIBLE COORDINATS
	public virtual void OnDrawGizmosSelected() {
		// Editor gizmo while the object is selected: a green 0.1 cube at groundPosition and a
		// 2-unit ray along its forward axis.
		if(!groundPosition) return ;
		Gizmos.color = new Color(0.0f, 1.0f, 0.0f, 0.5f);
            Gizmos.DrawWireCube(groundPosition.position, new Vector3(0.1f, 0.1f, 0.1f));
			Gizmos.DrawRay(groundPosition.position, groundPosition.forward * 2);
	}
	
} //engine.END CarLoader
