/*
 * Provides inspector toggles that run test actions on a CarLoader on the same object. Each frame,
 * Update checks each bool, clears it, and starts the matching action, so one tick fires it once.
 * Most actions are coroutines that wait until the loader reports a car loaded. They then work over
 * each PartScript under the car root, or set colour, oil and position. Awake must run first so
 * that carLoader is set.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CarDebug : MonoBehaviour {
	private CarLoader carLoader;
	public bool RandomPartCondition;
	public bool ExamineAll;
	public bool RepairAll;
	public bool ReloadCar;
	public bool SpawnRandomCar;
	public bool SpawnCar;
	public string SpawnCarName;
	public bool AuctionCar;
	
	public virtual IEnumerator Test_RandomPartCondition() {
		while (carLoader.IsCarLoaded() == false) yield return null;
		Component[] componentsInChildren = (carLoader.GetRoot().GetComponentsInChildren(typeof(PartScript)) as Component[]);
		int i = 0;
		Component[] array = componentsInChildren;
		for (int length = array.Length; i < length; i++) {
			((PartScript) ( array[i]) ).SetCondition(UnityEngine.Random.RandomRange(0.75f, 1));
		}
	}
	
	public virtual IEnumerator Test_ExamineAll() {
		while (carLoader.IsCarLoaded() == false) yield return null;
		Component[] componentsInChildren = (carLoader.GetRoot().GetComponentsInChildren(typeof(PartScript)) as Component[]);
		int i = 0;
		Component[] array = componentsInChildren;
		for (int length = array.Length; i < length; i++) {
			((PartScript) ( array[i]) ).Examine(true);
		}
	}
	
	public virtual IEnumerator Test_RepairAll() {
		while (carLoader.IsCarLoaded() == false) yield return null;
		Component[] componentsInChildren = (carLoader.GetRoot().GetComponentsInChildren(typeof(PartScript)) as Component[]);
		int i = 0;
		Component[] array = componentsInChildren;
		// The loop's step clause sets condition 1 after each Examine, so every part is examined,
		// then fully repaired. Body panels are repaired after the loop.
		for (int length = array.Length; i < length; ((PartScript) ( array[i]) ).SetCondition(1), i++) {
			((PartScript) ( array[i]) ).Examine(true);
		}
		carLoader.Dev_RepairAllBody();
	}
	
	public virtual void Test_CarReload() {
		carLoader.LoadCarFromFile();
	}
	
	public virtual IEnumerator Test_SpawnRandom() {
		Debug.Log("cars count " + GlobalData.CarsData.Length);
		int num = UnityEngine.Random.Range(0, GlobalData.CarsData.Length);
		string name = null;
		name = GlobalData.CarsData[num].file;
		// The load runs as its own coroutine while this one polls IsCarLoaded. It then waits one
		// more end of frame before colouring and placing the car.
		StartCoroutine_Auto(carLoader.LoadCar(name));
		while (carLoader.IsCarLoaded() == false) yield return null;
		yield return new WaitForEndOfFrame();
		// This builds a random hue, saturation and value. The spawn tests force alpha to 1, while
		// the auction test takes alpha from the panel condition range.
		ColorHSV randomHSV = new ColorHSV(UnityEngine.Random.Range(0f, 256f), UnityEngine.Random.Range(0.1f, 1), UnityEngine.Random.Range(0.1f, 0.8f));
		Color color = randomHSV.ToColor();
		color.a = 1;
		StartCoroutine_Auto(carLoader.SetCarColor(color));
		carLoader.SetOilLevelAndCondition(1, 1);
		carLoader.PlaceAtPosition();
	}
	
	public virtual IEnumerator Test_SpawnCar() {
		StartCoroutine_Auto(carLoader.LoadCar(SpawnCarName));
		while (carLoader.IsCarLoaded() == false) yield return null;
		yield return new WaitForEndOfFrame();
		ColorHSV randomHSV = new ColorHSV(UnityEngine.Random.Range(0f, 256f), UnityEngine.Random.Range(0.1f, 1), UnityEngine.Random.Range(0.1f, 0.8f));
		Color color = randomHSV.ToColor();
		color.a = 1f;
		StartCoroutine_Auto(carLoader.SetCarColor(color));
		carLoader.SetOilLevelAndCondition(1f, 1f);
		carLoader.PlaceAtPosition();
	}
	
	public virtual void Test_AuctionCar() {
		carLoader.SetRandomMissingPanels();
		// The x and y of each condition vector serve as the lower and upper bounds.
		carLoader.SetRustRandomParts(carLoader.GetPanelsCondition().x, carLoader.GetPanelsCondition().y);
		carLoader.SetRandomPartsConditions(carLoader.GetPartsCondition().x, carLoader.GetPartsCondition().y);
		ColorHSV randomHSV = new ColorHSV(UnityEngine.Random.Range(0f, 256f), UnityEngine.Random.Range(0.1f, 1), UnityEngine.Random.Range(0.1f, 0.8f));
		Color color = randomHSV.ToColor();
		// Alpha is drawn between the panel condition bounds, like the rust call above.
		color.a = UnityEngine.Random.Range(carLoader.GetPanelsCondition().x, carLoader.GetPanelsCondition().y);
		StartCoroutine_Auto(carLoader.SetCarColor(color));
	}
	
	public virtual void Awake() {
		// This looks up the CarLoader on this object. Every test action goes through it.
		carLoader = (((Component) this).GetComponent(typeof(CarLoader)) as CarLoader);
	}
	
	public virtual void Update() {
		// Each flag is cleared before its action starts. If several are set in one frame, all
		// start in this order.
		if (RandomPartCondition) {
			RandomPartCondition = false;
			StartCoroutine_Auto(Test_RandomPartCondition());
		}
		if (ExamineAll) {
			ExamineAll = false;
			StartCoroutine_Auto(Test_ExamineAll());
		}
		if (RepairAll) {
			RepairAll = false;
			StartCoroutine_Auto(Test_RepairAll());
		}
		if (ReloadCar) {
			ReloadCar = false;
			Test_CarReload();
		}
		if (SpawnRandomCar) {
			SpawnRandomCar = false;
			StartCoroutine_Auto(Test_SpawnRandom());
		}
		if (SpawnCar) {
			SpawnCar = false;
			StartCoroutine_Auto(Test_SpawnCar());
		}
		if (AuctionCar) {
			AuctionCar = false;
			Test_AuctionCar();
		}
	}
	
	public virtual void Main() {
	}
}
