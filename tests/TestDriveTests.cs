/*
 * Checks the test drive end to end. A garage car file is written with or without oil, and only a
 * car with oil is taken to the TestDrive scene. Once there, the built car is compared with a
 * separately loaded config, and the course, pause and camera keys are driven.
 */
using UnityEngine;
using Xunit;

/// <summary>The test drive: picked in the garage, built from the saved car, driven round the course.</summary>
public class TestDriveTests
{
	// Profile 0 with the garage's car "#CarSetup1" at place 2, with or without oil.
	static void GarageCar(bool oil)
	{
		World.Fresh();
		Saves.NamedProfile();
		Saves.Car("#CarSetup1", "car_RinoPiccolo", 2);
		// This runs after Saves.Car has written the file, so it replaces the saved oil level.
		ES2.Save(oil ? 1f : 0f, "profile0/#CarSetup1?tag=carOilLevel");
	}

	// As GameScript.PickCarTestDrive leaves it: the car's file named, then the TestDrive scene.
	static void StartDrive()
	{
		// The flag is cleared and the file named before the scene loads, since TestDrive reads
		// both.
		GarageCar(true);
		GlobalData.completed_TestDrive = false;
		GlobalData.testDriveCarFile = "#CarSetup1";
		Saves.Enter("TestDrive");
	}

	/// <summary>
	/// Gets a component on the object at a path, failing if the path is not found.
	/// </summary>
	static T On<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	[Fact]
	public void OnlyACarThatCanDriveIsTakenForATestDrive()
	{
		GarageCar(false);
		Saves.Enter("garaz");
		Host.Run("look Wall/TestDrive");
		Host.Run("mouse 0");
		Assert.Contains("GUI/PickCar/Scroll/Grid/CarButton0/carName: Rino Piccolo", Host.Screen());
		Host.Run("click CarButton0");
		Host.Run("wait 2");
		// Without oil the pick only shows a notice, and the game stays in the garage.
		Assert.Contains("The car has no oil.", Host.Screen());
		Assert.Equal("garaz", Application.loadedLevelName);

		// Saves oil into the file, then re-enters the garage so the pick list reads it again.
		ES2.Save(1f, "profile0/#CarSetup1?tag=carOilLevel");
		Saves.Enter("garaz");
		Host.Run("look Wall/TestDrive");
		Host.Run("mouse 0");
		Host.Run("click CarButton0");
		Host.Run("wait 4");
		Assert.Equal("TestDrive", Application.loadedLevelName);
		Assert.Equal("#CarSetup1", GlobalData.testDriveCarFile);
	}

	[Fact]
	public void TestDriveBuildsTheSavedCarAndItsDashboard()
	{
		StartDrive();
		// A separate loader reads the same car config to give the expected values.
		CarLoader config = new GameObject("Config").AddComponent<CarLoader>();
		config.LoadConfig("car_RinoPiccolo");
		config.ReadEngineData();
		Drivetrain dt = On<Drivetrain>("Blueprint");
		Assert.Equal(config.GetEngineMaxPower(), dt.maxPower);
		Assert.Equal(config.GetEngineMaxRPM(), dt.maxRPM);
		// The drivetrain holds two more ratios than the config's gear count.
		Assert.Equal(config.GetGearsCount() + 2, dt.gearRatios.Length);
		Assert.Equal(config.GetFinalRatio(), dt.finalDriveRatio);
		Assert.Equal(config.GetWeight(), On<Rigidbody>("Blueprint").mass);
		Assert.Equal(config.GetWheelRadius(), On<Wheel>("WheelRL").radius);
		Assert.NotNull(GameObject.Find("Blueprint/_Model/hood"));

		// Three seconds of throttle should move the dashboard needle off zero.
		Host.Run("axis Vertical 1 3");
		Assert.NotEqual(0f, GameObject.Find("UI/Dash/Needle").transform.localEulerAngles.z);
	}

	[Fact]
	public void DrivingTheCourseTicksEachGateAndTheStopEndsTheDrive()
	{
		StartDrive();
		// Full throttle for 5 s ticks the acceleration gate, coasting ticks slalom and suspension,
		// and braking ticks the stop.
		Host.Run("axis Vertical 1 5");
		Assert.Equal("ok", On<UISprite>("Tasks/Acceleration/Box").spriteName);
		Host.Run("axis Vertical 0 5");
		Assert.Equal("ok", On<UISprite>("Tasks/Slalom/Box").spriteName);
		Assert.Equal("ok", On<UISprite>("Tasks/Suspension/Box").spriteName);
		Host.Run("axis Vertical -1 3");
		Assert.Equal("ok", On<UISprite>("Tasks/Stop/Box").spriteName);
		Assert.True(GlobalData.completed_TestDrive);
		Host.Run("wait 4");
		Assert.Equal("garaz", Application.loadedLevelName);
		// The completion flag is cleared on the way back, and the examine report is shown.
		Assert.False(GlobalData.completed_TestDrive);
		Assert.Contains("GUI/ExamineReport", Host.Screen());
	}

	[Fact]
	public void EscapePausesCSwitchesTheCameraRestartAndQuitLeave()
	{
		StartDrive();
		Host.Run("key Escape");
		Assert.Contains("UI/Pause/Restart: Restart", Host.Screen());
		Host.Run("key Escape");
		Assert.DoesNotContain("Pause", Host.Screen());

		Host.Run("key C");
		// C swaps SmoothFollow for CamFixTo and mutes the car's audio, and pressing it again
		// restores SmoothFollow.
		Assert.True(On<CamFixTo>("Main Camera").enabled);
		Assert.False(On<SmoothFollow>("Main Camera").enabled);
		Assert.Equal(0f, On<AudioSource>("Blueprint").volume);
		Host.Run("key C");
		Assert.True(On<SmoothFollow>("Main Camera").enabled);

		Host.Run("key Escape");
		Host.Run("click Pause/Restart");
		Host.Run("wait 4");
		Assert.Equal("TestDrive", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Blueprint/_Model"));

		Host.Run("key Escape");
		Host.Run("click Pause/Quit");
		Host.Run("wait 4");
		Assert.Equal("garaz", Application.loadedLevelName);
		// Quitting skips the examine report that finishing the course shows.
		Assert.DoesNotContain("GUI/ExamineReport", Host.Screen());
	}
}
