using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world and a fresh save folder.</summary>
public static class World
{
	public static void Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		System.Environment.SetEnvironmentVariable("GAME_SAVE", dir);
		Host.Start();
	}

	/// <summary>The intro skipped: the menu.</summary>
	public static void SkipIntro()
	{
		Host.Run("key Escape");
		Host.Run("wait 1.5");
	}

	/// <summary>Click a thing (looked at, left mouse), then `then`; returns the screen.</summary>
	public static string Use(string path, string then = "frames 2")
	{
		Host.Run("look " + path);
		Host.Run("mouse 0");
		Host.Run(then);
		return Host.Screen();
	}

	/// <summary>On foot: turns to a thing and walks up to `stop` metres short of it (2 m/s).</summary>
	public static void WalkTo(string path, float stop)
	{
		Host.Run("look " + path);
		Vector3 to = GameObject.Find(path).transform.position - Camera.main.transform.position;
		to.y = 0;
		float d = Vector3.Distance(to, Vector3.zero);
		if (d > stop) Host.Run("axis Vertical 1 " + ((d - stop) / 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>Walks up to the car (the engine bay is seen over the fender from 1.5 m), opens the hood
	/// and clicks the engine bay: the parts can be picked.</summary>
	public static void EngineBay()
	{
		WalkTo("engine_i4/zone", 1.5f);
		for (int i = 0; i < 2; i++) { Host.Run("look engine_i4/zone"); Host.Run("mouse 0"); Host.Run("wait 1.5"); }
	}
}

/// <summary>Reaching a state fast: the save files written as GlobalData and GameScript write them,
/// then a scene entered through Loading.LoadScene.</summary>
public static class Saves
{
	/// <summary>Profile 0 with this money, XP and garage unlocks (GameScript.garageUnLocks indices).</summary>
	public static void Profile(int money, int xp, params int[] unlocks)
	{
		GameSettings.selectedProfile = 0;
		ES2.Save(0, "selectedProfile");
		GlobalData.money = money;
		GlobalData.xp = xp;
		GlobalData.Stats_CarsOwned = 0;
		GlobalData.Get().SaveGlobals();
		GlobalData.Get().LoadGlobals();
		bool[] u = new bool[30];
		foreach (int i in unlocks) u[i] = true;
		ES2.Save(0, "profile0/garage?tag=lifter0pos");
		ES2.Save(0, "profile0/garage?tag=lifter1pos");
		ES2.Save(u, "profile0/garage?tag=garageUnLocks");
		ES2.Save(new bool[27], "profile0/garage?tag=skillUnLocks");
		ES2.Save(new bool[] { true, true, true, true, true, true, true, true, true, true }, "profile0/garage?tag=tutorial");
	}

	/// <summary>Profile 0 (money 5000, XP 1200, these unlocks) named Tester, as the menu makes it.</summary>
	public static void NamedProfile(params int[] unlocks)
	{
		Profile(5000, 1200, unlocks);
		ES2.Save("Tester", "profile0/name");
	}

	/// <summary>A car file ("parking3", "#CarSetup1") as CarLoader.SaveCarToFile writes it.</summary>
	public static void Car(string file, string car, int place)
	{
		CarLoader loader = new GameObject("SaveCar").AddComponent<CarLoader>();
		loader.carToLoad = string.Empty;
		loader.StartCoroutine(loader.LoadCar(car));
		Host.Run("frames 5");
		loader.SetupLoadPlace(place);
		loader.SaveCarToFile(file, place == 10);
		loader.DeleteCar();
		Object.Destroy(loader.gameObject);
		Host.Run("frames 1");
	}

	public static bool Exists(string file) { return ES2.Exists("profile0/" + file); }

	public static void Enter(string scene)
	{
		Loading.LoadScene(scene);
		Host.Run("wait 3");
	}

	/// <summary>A fresh world, profile 0 (this money, XP and unlocks) with a Rino Piccolo "#CarSetup1"
	/// at a place (-1: none), then the garage.</summary>
	public static void Garage(int money, int xp, int place, params int[] unlocks)
	{
		World.Fresh();
		Profile(money, xp, unlocks);
		if (place >= 0) Car("#CarSetup1", "car_RinoPiccolo", place);
		Enter("garaz");
	}
}
