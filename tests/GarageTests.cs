/*
 * Drives the garage end to end through Host commands, as a player would. Each test writes saves
 * with Saves and ES2 in a fresh world. Restart then starts the host, skips the intro, clicks
 * Continue in the menu and waits 3 s for the garage and its cars. Tests look at objects, press
 * keys, click, send mouse and axis input with Host.Run. They check the text Host.Screen returns,
 * and the state of car loaders, lifters and materials.
 */
using UnityEngine;
using Xunit;

/// <summary>The garage, entered through the menu's Continue, driven as a player would.</summary>
public class GarageTests
{
	// Profile 0 (money 5000, XP 1200) with these unlocks and cars ("#CarSetupN"
	// at a place; a customer's car when asked), then a restart and Continue from the menu.
	static void Continue(int[] unlocks, params (string file, int place, bool customer)[] cars)
	{
		World.Fresh();
		Saves.NamedProfile(unlocks);
		foreach (var c in cars)
		{
			// The tuple's file is the save name, such as #CarSetup1, and every car written here is
			// a car_RinoPiccolo.
			Saves.Car(c.file, "car_RinoPiccolo", c.place);
			// The customer flag goes into the car's own save file under the customerCar tag.
			ES2.Save(c.customer, "profile0/" + c.file + "?tag=customerCar");
		}
		Restart();
	}

	static void Restart()
	{
		Host.Start();
		World.SkipIntro();
		Host.Run("click Continue");
		Host.Run("wait 3");
	}

	/// <summary>
	/// The index is the position in CarLoaderPlaces' loader list, not the place number: a lone car
	/// on place 2 is still Car(0).
	/// </summary>
	static CarLoader Car(int i) { return CarLoaderPlaces.Get().carLoaders[i]; }
	/// <summary>
	/// Lifter object names count from one, so Lifter(0) is the object Lifter1.
	/// </summary>
	static Podnosnik Lifter(int i) { return GameObject.Find("Lifter" + (i + 1)).GetComponent<Podnosnik>(); }

	[Fact]
	public void ContinueBringsBackCarsLiftersUnlocksAndStatus()
	{
		World.Fresh();
		Saves.NamedProfile(0);
		// This saved position for lifter 0 must come back as a raised lifter, checked below with
		// isUp.
		ES2.Save(1, "profile0/garage?tag=lifter0pos");
		ES2.Save(new bool[10], "profile0/garage?tag=tutorial");
		Saves.Car("#CarSetup1", "car_RinoPiccolo", 0);
		Saves.Car("#CarSetup2", "car_RinoPiccolo", 2);
		Restart();
		Assert.Equal(0, Car(0).GetPlaceNo());
		Assert.Equal(2, Car(1).GetPlaceNo());
		// Place 0 is expected at x -3, and its car sits above 1.5 in y because lifter 0 is up; the
		// pause test expects place 1 at x 3.
		Assert.Equal(-3f, Car(0).GetRootPosition().x, 2);
		Assert.True(Car(0).GetRootPosition().y > 1.5f);
		Assert.True(Lifter(0).isUp());
		// NamedProfile(0) grants unlock 0 only, so only the first unlock object is active.
		Assert.True(GarageLook.Get().unlockObjects[0].activeSelf);
		Assert.False(GarageLook.Get().unlockObjects[1].activeSelf);
		string screen = Host.Screen();
		// Each screen line reads path, colon, text, so Contains on a line such as this one checks
		// both the element and its value.
		Assert.Contains("GUI/Stats/Money: 5000 $", screen);
		Assert.Contains("GUI/Stats/XP: 1200", screen);
		Assert.Contains("GUI/Stats/Jobs: 0", screen);
		// tutorials saved as unseen: the first one opens
		Host.Run("wait 1.5");
		Assert.Contains("GUI/Tutorial/Title", Host.Screen());
	}

	[Fact]
	public void HintNamesWhatIsUnderTheCursor()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		// Looking at a part makes the hint show its name and the actions it allows.
		Host.Run("look Car/_Model/hood");
		string screen = Host.Screen();
		Assert.Contains("GUI/Hint/Name: Hood", screen);
		Assert.Contains("GUI/Hint/Action2: Hold: take off", screen);
		Assert.Contains("GUI/CarPanel/Keys: [M] Move car", screen);
		Host.Run("look Car/_Model/door_front_right");
		screen = Host.Screen();
		Assert.Contains("GUI/Hint/Name: Front right door", screen);
		Assert.Contains("GUI/Hint/Action1: Click: open / close", screen);
		Host.Run("look Car/_Model/fender_front_right");
		// A fender has no click action, so no Action1 line is shown for it.
		Assert.DoesNotContain("GUI/Hint/Action1", Host.Screen());
		Host.Run("look Wall/Phone");
		screen = Host.Screen();
		Assert.Contains("GUI/Hint/Name: Phone (click: orders)", screen);
		// Looking at the phone swaps the car panel for the garage panel.
		Assert.Contains("GUI/GaragePanel/Keys", screen);
		Assert.DoesNotContain("GUI/CarPanel", screen);
		Host.Run("look Places/PaintShop");
		// A place marker gives no hint at all.
		Assert.DoesNotContain("GUI/Hint/Name", Host.Screen());
	}

	[Fact]
	public void HoodDoorAndTrunkOpenAndClose()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		// The wait lets the hood reach its open angle of 70 degrees before the angle is read, to
		// whole degrees.
		World.Use("Car/_Model/hood", "wait 1.5");
		Assert.True(Car(0).GetPartInfo("hood").switched);
		Assert.Equal(70f, GameObject.Find("Car/_Model/hood").transform.localEulerAngles.z, 0);
		World.Use("Car/_Model/trunk", "wait 1.5");
		Assert.True(Car(0).GetPartInfo("trunk").switched);
		World.Use("Car/_Model/door_rear_right", "wait 1.5");
		Assert.True(Car(0).GetPartInfo("door_rear_right").switched);
		World.Use("Car/_Model/hood", "wait 1.5");
		Assert.False(Car(0).GetPartInfo("hood").switched);
		// Using the hood again closes it and brings its angle back to 0.
		Assert.Equal(0f, GameObject.Find("Car/_Model/hood").transform.localEulerAngles.z, 0);
	}

	[Fact]
	public void PanelsComeOffByAHoldTheBodyShellStays()
	{
		// Each panel in turn is looked at, held with the mouse for 0.6 s as the hint's Hold: take
		// off asks, and given 1.5 s.
		Continue(new int[0], ("#CarSetup1", 2, false));
		foreach (string panel in new[] { "hood", "door_front_right", "trunk", "body" })
		{
			Host.Run("look Car/_Model/" + panel);
			Host.Run("mouse 0.6");
			Host.Run("wait 1.5");
		}
		// round the front of the car to its left side: the front left door, not the steering wheel
		Host.Run("look Places/Lifter2");
		Host.Run("axis Vertical 1 1.5");
		Host.Run("axis Horizontal -1 3.4");
		World.Use("Car/_Model/door_front_left", "wait 1.5");
		Assert.True(Car(0).GetPartInfo("door_front_left").switched);
		World.Use("Car/_Model/door_front_left", "wait 1.5");
		Assert.False(Car(0).GetPartInfo("door_front_left").switched);
		// Once the door is closed again, the same hold takes it off as the fourth panel.
		Host.Run("mouse 0.6");
		Host.Run("wait 1.5");
		Host.Run("key I");
		string screen = Host.Screen();
		foreach (string name in new[] { "Hood", "Front right door", "Trunk lid", "Front left door" })
			Assert.Contains("List/Rino Piccolo " + name + " _catbody/PartName", screen);
		// Exactly four panels reached the inventory; the body shell, held on last in the loop, is
		// not among them.
		Assert.Equal(4, InventoryBody.Get().ItemsInSlotsCount());
	}

	[Fact]
	public void ClosedHoodHidesTheEngineBayOfABiggerEngine()
	{
		World.Fresh();
		Saves.NamedProfile();
		Saves.Car("#CarSetup1", "car_RoyaleBianco", 2);
		Restart();
		// The closed hood must still catch the look over a bigger engine, so the hint names the
		// hood.
		Host.Run("look Car/_Model/hood");
		Assert.Contains("GUI/Hint/Name: Hood", Host.Screen());
	}

	[Fact]
	public void MoveCarIsRefusedWhenTakenOrLifterUpThenGoesToParking()
	{
		// A non-customer car on place 2 and a customer's car on place 1, with unlock 8 granted.
		Continue(new[] { 8 }, ("#CarSetup1", 2, false), ("#CarSetup2", 1, true));
		// Pressing at lifter control 1 sets lifter 1 moving, so it cannot take a car.
		Host.Run("look Wall/LifterControl1");
		Host.Run("mouse 0");
		Host.Run("look Car/_Model/hood");
		Host.Run("key M");
		Host.Run("click GUI/MoveCar/Lifter2");
		// Lifter2 is place 1, where the customer's car stands.
		Assert.Contains("This place is taken.", Host.Screen());
		// YesButton closes each refusal message so the next target can be clicked.
		Host.Run("click YesButton");
		Host.Run("click GUI/MoveCar/Lifter1");
		Assert.Contains("The lifter is not ready.", Host.Screen());
		Host.Run("click YesButton");
		Host.Run("click GUI/MoveCar/Parking");
		Assert.DoesNotContain("GUI/MoveCar", Host.Screen());
		// Going to parking saves the car as parking0, clears its loader's carToLoad and frees
		// place 2.
		Assert.True(Saves.Exists("parking0"));
		Assert.Equal("", Car(0).carToLoad);
		Assert.False(CarLoaderPlaces.Get().GetOccupied(2));
	}

	[Fact]
	public void CustomersCarStaysOutOfParkingAndACarWithoutWheelsStays()
	{
		Continue(new[] { 8 }, ("#CarSetup1", 2, true));
		Host.Run("look Car/_Model/hood");
		Host.Run("key M");
		Host.Run("click GUI/MoveCar/Parking");
		Assert.Contains("A customer's car cannot go to the parking lot.", Host.Screen());
		Host.Run("click YesButton");
		((PartScript)Car(0).GetWheelFLHandle().GetComponent(typeof(PartScript))).HideBySavegame();
		Host.Run("click GUI/MoveCar/Lifter1");
		Assert.Contains("The car has no wheels.", Host.Screen());
		// Neither refusal moves the car off place 2.
		Assert.Equal(2, Car(0).GetPlaceNo());
	}

	[Fact]
	public void LifterRaisesAndLowersTheCarOnIt()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		Host.Run("look Car/_Model/hood");
		Host.Run("key M");
		// Lifter1 is place 0, under lifter control 1.
		Host.Run("click GUI/MoveCar/Lifter1");
		float y = Car(0).GetRootPosition().y;
		World.Use("Wall/LifterControl1", "wait 3.5");
		// Using the control and waiting 3.5 s raises the car by 1.5; pressing once more and
		// waiting lowers it back to y.
		Assert.Equal(y + 1.5f, Car(0).GetRootPosition().y, 2);
		Assert.True(Car(0).IsCarOnLifterUp());
		Host.Run("mouse 0");
		Host.Run("wait 3.5");
		Assert.Equal(y, Car(0).GetRootPosition().y, 2);
	}

	[Fact]
	public void LifterDoesNotGoDownOntoTheOilBin()
	{
		Continue(new int[0]);
		// Lifter 1 is raised first so the bin can be put beneath it.
		World.Use("Wall/LifterControl1", "wait 3.5");
		// the bin carried to a place and put down there, then the lifter's control clicked
		void BinTo(string place)
		{
			// The bin is taken up, carried forward 1.5 s towards the place, put down with the
			// mouse, and then the lifter control is used.
			World.Use("OlejPojemnik/utylizacja_oleju", "wait 1.2");
			Host.Run("look " + place);
			Host.Run("axis Vertical 1 1.5");
			Host.Run("mouse 0");
			World.Use("Wall/LifterControl1", "wait 3.5");
		}
		// under the lifter, it stays up
		BinTo("Places/Lifter1");
		Assert.True(Lifter(0).isUp());
		// taken away, the lifter goes down
		BinTo("Places/Lifter2");
		// CanAcceptCar is true only once the lifter has come down again.
		Assert.True(Lifter(0).CanAcceptCar());
	}

	[Fact]
	public void BodyHidesAndShowsWithH()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		Renderer hood = GameObject.Find("Car/_Model/hood").renderer;
		Shader own = hood.material.shader;
		Host.Run("look Car/_Model/hood");
		Host.Run("key H");
		// H swaps the body's material to the silhouette shader, and a second H puts the very same
		// Shader object back.
		Assert.Equal("Cg silhouette enhancement", hood.material.shader.name);
		Host.Run("key H");
		Assert.Same(own, hood.material.shader);
	}

	[Fact]
	public void ConditionColoursShowAndHideWithC()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		Renderer part = GameObject.Find("engine_i4/valve_cover").renderer;
		Color own = part.material.color;
		Host.Run("look Car/_Model/hood");
		Host.Run("key C");
		// not examined yet: grey
		Assert.Equal(Color.gray, part.material.color);
		Assert.NotEqual(own, part.material.color);
		Host.Run("key C");
		Assert.Equal(own, part.material.color);
	}

	[Fact]
	public void PauseSavesQuitsToMenuAndContinueBringsTheGarageBack()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		Host.Run("look Car/_Model/hood");
		Host.Run("key M");
		Host.Run("click GUI/MoveCar/Lifter2");
		Host.Run("key Escape");
		Assert.Contains("GUI/Pause/Save: Save", Host.Screen());
		// Run returns a refusal text when the clicked element has no collider, so Bolts cannot be
		// clicked from the pause menu.
		Assert.Equal("refused: GUI/Pause/Bolts has no collider", Host.Run("click GUI/Pause/Bolts"));
		Host.Run("click GUI/Pause/QuitToMenu");
		Host.Run("wait 3");
		Assert.NotNull(GameObject.Find("Menu"));
		Restart();
		// Quitting through QuitToMenu kept the move, so the car is back on place 1 at x 3.
		Assert.Equal(1, Car(0).GetPlaceNo());
		Assert.Equal(3f, Car(0).GetRootPosition().x, 2);
	}

	[Fact]
	public void QuitWithoutSavingAsksAndLeavesTheSaveAsItWas()
	{
		Continue(new int[0], ("#CarSetup1", 2, false));
		Host.Run("look Car/_Model/hood");
		Host.Run("key M");
		Host.Run("click GUI/MoveCar/Lifter2");
		Host.Run("key Escape");
		Host.Run("click GUI/Pause/Quit");
		Assert.Contains("Quit to the menu without saving?", Host.Screen());
		Host.Run("click YesButton");
		Host.Run("wait 3");
		Assert.NotNull(GameObject.Find("Menu"));
		Restart();
		// Quitting without saving dropped the move, so the car is still on place 2.
		Assert.Equal(2, Car(0).GetPlaceNo());
	}
}
