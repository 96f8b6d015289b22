/*
 * Sets up the driving scene for the car named in GlobalData.testDriveCarFile. Init runs as a
 * coroutine: it starts carLoader loading the file and waits each frame until loading ends. It then
 * moves the loaded model, collider, wheel handles and seat handles under the prebuilt blueprint
 * objects. It copies the dashboard, sound, drivetrain, axle, wheel, mass and camera data from
 * carLoader, and only then activates blueprintRoot and calls DeleteCar. The screen fade runs
 * whether or not a file name was set.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PrepareCarForDrive : MonoBehaviour
{
	/// <summary>
	/// Prebuilt driveable rig; the loaded parts are moved under it, and it is switched on only at
	/// the end of Init.
	/// </summary>
	public GameObject blueprintRoot;
	public GameObject blueprintWheelFL;
	public GameObject blueprintWheelFR;
	public GameObject blueprintWheelRL;
	public GameObject blueprintWheelRR;
	/// <summary>
	/// Placement targets for the blueprint wheels; each takes the world position of the matching
	/// loaded wheel handle.
	/// </summary>
	public Transform blueprintWheelFLPos;
	public Transform blueprintWheelFRPos;
	public Transform blueprintWheelRLPos;
	public Transform blueprintWheelRRPos;


	public CarLoader carLoader;
	public Transform onBoardCam;
	public DashBoard	dashBoard;
	public SoundController carSound;
	public Drivetrain	drivetrain;
	public Axles 		axles;
	public Wheel[] 		wheels;
	public Transform	cog;
	public BoxCollider  col;
	
	// Use this for initialization
	public void Start () 
	{
		StartCoroutine(Init());
	}
	
	/// <summary>
	/// The yield loop lets Update and rendering go on while LoadCarFromFile runs; every carLoader
	/// getter below is read only after IsLoadedFromFile turns true.
	/// </summary>
	public IEnumerator  Init () 	
	{
		Debug.Log("Test Drive Car File : "+GlobalData.testDriveCarFile);

		// With an empty file name, the whole setup is skipped and only the fade at the end runs.
		if (GlobalData.testDriveCarFile != string.Empty)
		{
			//Load Car
		
			StartCoroutine(carLoader.LoadCarFromFile(GlobalData.testDriveCarFile));

			while (!carLoader.IsLoadedFromFile())
			yield return null;

			GameObject model = GameObject.Find("_Model");
			// This local col holds the found "Collider" object, not the BoxCollider field of the
			// same name.
			GameObject col = GameObject.Find("Collider");

			// A needle is assigned only when the model has that child; the factor and angle are
			// copied either way.
			if (model.transform.Find("wskazowka2"))
				dashBoard.speedoMeterNeedleOnBoard = model.transform.Find("wskazowka2").gameObject;
			dashBoard.speedoMeterFactorOB = carLoader.GetSpeedoFactor();
			dashBoard.speedoMeterNeedleAngleOB = carLoader.GetSpeedoAngle();

			if (model.transform.Find("wskazowka"))
				dashBoard.tachoMeterNeedleOnBoard = model.transform.Find("wskazowka").gameObject;
			dashBoard.RPMFactorOB = carLoader.GetRPMFactor();
			dashBoard.tachoMeterNeedleAngleOB = carLoader.GetRPMAngle();



			// Every collider under the loaded root is switched off before PlaceAtPosition; only
			// the "Collider" object is switched back on after it is reparented.
			var colliders = carLoader.GetRoot().GetComponentsInChildren(typeof(Collider));
			for (int i = 0; i < colliders.Length; i++)
			{
				((Collider)colliders[i]).enabled = false;
			}

			carLoader.PlaceAtPosition();

			model.transform.parent = blueprintRoot.transform;
			col.transform.parent = blueprintRoot.transform;
			col.collider.enabled = true;

			model.transform.localRotation = Quaternion.Euler(0,180,0);

			// The handle positions are copied first, then the handles are reparented under the
			// blueprint wheels, so each handle keeps its place.
			blueprintWheelFLPos.position = carLoader.GetWheelFLHandle().transform.position;
			blueprintWheelFRPos.position = carLoader.GetWheelFRHandle().transform.position;
			blueprintWheelRLPos.position = carLoader.GetWheelRLHandle().transform.position;
			blueprintWheelRRPos.position = carLoader.GetWheelRRHandle().transform.position;

			carLoader.GetWheelFLHandle().transform.parent = blueprintWheelFL.transform;
			carLoader.GetWheelFRHandle().transform.parent = blueprintWheelFR.transform;
			carLoader.GetWheelRLHandle().transform.parent = blueprintWheelRL.transform;
			carLoader.GetWheelRRHandle().transform.parent = blueprintWheelRR.transform;

			carLoader.GetLeftSeatHandle().transform.parent = model.transform;			
			carLoader.GetRightSeatHandle().transform.parent = model.transform;
			carLoader.GetSteeringWheelHandle().transform.parent = model.transform;
			carLoader.GetSteeringWheelHandle().AddComponent(typeof(SteeringWheel));			

			// The model is lowered twice: 0.1 here, then by suspension travel minus 0.2 below.
			// With a travel of 0.3, the total drop is 0.2.
			model.transform.localPosition = model.transform.localPosition + new Vector3(0,-0.1f,0);

			carSound.engineThrottle   = (AudioClip)Resources.Load(carLoader.GetEngineSoundPrefix() + "_on");
			carSound.engineNoThrottle = (AudioClip)Resources.Load(carLoader.GetEngineSoundPrefix() + "_off");

			//Available transmissions: RWD, AWD, FWD
			if (carLoader.GetTransmissionType()=="FWD")	drivetrain.transmission = Drivetrain.Transmissions.FWD;
			if (carLoader.GetTransmissionType()=="RWD") drivetrain.transmission = Drivetrain.Transmissions.RWD;
			if (carLoader.GetTransmissionType()=="4x4") drivetrain.transmission = Drivetrain.Transmissions.AWD;	

			drivetrain.finalDriveRatio = carLoader.GetFinalRatio();

			drivetrain.finalDriveRatio = carLoader.GetFinalRatio();
			// Array.Resize keeps the existing ratios up to the new length. For 5 gears, the array
			// ends up with 7 entries.
			Array.Resize(ref drivetrain.gearRatios, carLoader.GetGearsCount()+2);
			// ReadEngineData runs before the getters below read max power, torque and RPM.
			carLoader.ReadEngineData();

			drivetrain.maxPower = carLoader.GetEngineMaxPower();
			drivetrain.maxTorque = carLoader.GetEngineMaxTorque();
			drivetrain.maxPowerRPM = carLoader.GetEngineMaxPowerRPM();
			drivetrain.maxTorqueRPM = carLoader.GetEngineMaxTorqueRPM();
			drivetrain.minRPM = carLoader.GetEngineMinRPM();
			drivetrain.maxRPM = carLoader.GetEngineMaxRPM();

			Debug.Log("Engine data : "+drivetrain.maxPower + " " + drivetrain.maxTorque);

			//WHEELS
			//Each axle's wheels can be setup individually, but each axle provided changes wheels on both sides.
			
			//Suspension which forces the wheels back towards their initial position.
			axles.frontAxle.suspensionRate = 30000 * carLoader.GetWeight() / 1242.0f; 
			
			//Resistance of the suspension in compression.
			axles.frontAxle.bumpRate = 4000 * carLoader.GetWeight() / 1242.0f; 
			
			//Resistance of the suspension in extension. 
			axles.frontAxle.reboundRate = 4000 * carLoader.GetWeight() / 1242.0f; 
			
			//The force applied to the wheels of this axle when the brakes are applied.
			axles.frontAxle.brakeFrictionTorque = 1000 * carLoader.GetWeight() / 1242.0f;
			axles.frontAxle.suspensionTravel = carLoader.GetSuspTravel();
			
			
			axles.rearAxle.suspensionRate = 30000 * carLoader.GetWeight() / 1242.0f;
			axles.rearAxle.bumpRate = 4000 * carLoader.GetWeight() / 1242.0f;
			axles.rearAxle.reboundRate = 4000 * carLoader.GetWeight() / 1242.0f;
			axles.rearAxle.brakeFrictionTorque = 1000 * carLoader.GetWeight() / 1242.0f;
			
			//The force applied to this axle's wheels when the handbrake is applied.
			axles.rearAxle.handbrakeFrictionTorque = 1400 * carLoader.GetWeight() / 1242.0f;
			axles.rearAxle.suspensionTravel = carLoader.GetSuspTravel();
		
			model.transform.localPosition = model.transform.localPosition + new Vector3(0,-(carLoader.GetSuspTravel()-0.2f),0);
			// Moves the collider to the model's new local height and keeps its x and z.
			col.transform.localPosition = new Vector3(col.transform.localPosition.x,model.transform.localPosition.y,col.transform.localPosition.z);

			// The rigidbody mass equals the loaded weight, the same value that scales the axle
			// forces above.
			blueprintRoot.rigidbody.mass = carLoader.GetWeight();

			// The centre of gravity sits 0.35 above the lowered model's world height.
			cog.position = new Vector3(cog.position.x,model.transform.position.y + 0.35f,cog.position.z);
	
			foreach (Wheel wheel in wheels)
			{
				//Radius of the wheel.
				wheel.radius = carLoader.GetWheelRadius();

				wheel.rimRadius = carLoader.GetRimRadius();

				// The width never goes below 0.205, whatever the file says.
				wheel.width = Mathf.Max(0.205f,carLoader.GetTireWidth());
				
			}
			
			
			onBoardCam.position = carLoader.GetLeftSeatHandle().transform.position;
			
			// The offset goes up by 0.9 times the seat scale and back by 0.2. It is turned 90
			// degrees about Y, then by the seat's rotation, before it is added to the seat
			// position.
			Vector3 camShift = new Vector3(0,0.9f*carLoader.GetSeatScale(),-0.2f);
			
			Vector3 rotShift = new Vector3(0,90,0);
			Vector3 realCamShift = carLoader.GetLeftSeatHandle().transform.rotation * Quaternion.Euler(rotShift) * camShift;
			onBoardCam.position = onBoardCam.position + realCamShift;

			blueprintRoot.SetActive(true);
			// DeleteCar runs only after the model, collider, wheel handles and seat handles have
			// been moved under blueprintRoot.
			carLoader.DeleteCar();
			
			(((DriveCameraChange) Camera.main.GetComponent(typeof(DriveCameraChange)))).Init();
		}

				
		ScreenFader.Get().FadeToScreen(1);
	}
}
