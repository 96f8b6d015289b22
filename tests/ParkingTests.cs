/*
 * Drives the lot scenes and the garage's parking menu. Cars are saved with Saves under parkingN
 * keys or #CarSetupN places, and the menu is opened from the garage's parking door. The checks
 * read the lot camera's target, the ES2 keys and the car loaders. Moving a car removes its parking
 * key and gives it a garage place, and a full garage refuses the move from both the lot and the
 * menu.
 */
using UnityEngine;
using Xunit;

public class ParkingTests
{
	/// <summary>
	/// Lot finds the scene's ParkingLogic. Shown is the name of the object its camera targets,
	/// which here is the parking place on view.
	/// </summary>
	static ParkingLogic Lot() { return (ParkingLogic)Object.FindObjectOfType(typeof(ParkingLogic)); }
	static string Shown() { return Lot().cam.target.name; }

	// In the garage: the parking door clicked opens the parking menu.
	static string OpenParkingMenu()
	{
		Saves.Enter("garaz");
		return World.Use("Wall/ParkingDoor", "wait 1");
	}

	[Fact]
	public void StepThroughTheLotAndMoveACarIntoTheGarage()
	{
		World.Fresh();
		Saves.Profile(10000, 0, 8);
		Saves.Car("parking0", "car_RinoPiccolo", 10);
		Saves.Car("parking2", "car_MayenM6", 10);
		OpenParkingMenu();
		Host.Run("click GUI/ParkingMenu/VisitA");
		Assert.Contains("question: Go to the parking lot?", Host.Screen());
		Host.Run("click GUI/Ask/AskWindow(Clone)/YesButton");
		Host.Run("wait 5");
		Assert.Contains("GUI/Title: Parking A", Host.Screen());
		// Only taken places are stepped through. Cars under parking0 and parking2 show as P1 and
		// P3, and Next from P3 wraps back to P1.
		Assert.Equal("P1", Shown());
		Host.Run("click GUI/Next");
		Assert.Equal("P3", Shown());
		Host.Run("click GUI/Next");
		Assert.Equal("P1", Shown());
		Host.Run("click GUI/Prev");
		Assert.Equal("P3", Shown());
		// Move takes the shown car, removes its parking2 key and returns the view to P1. In the
		// garage the car is then loaded as #CarSetup1.
		Host.Run("click GUI/Move");
		Assert.False(Saves.Exists("parking2"));
		Assert.Equal("P1", Shown());
		Host.Run("click GUI/Quit");
		Host.Run("wait 4");
		Assert.Equal("garaz", Application.loadedLevelName);
		Assert.Equal("car_MayenM6", CarLoaderPlaces.Get().GetCarLoader("#CarSetup1").carToLoad);
		Assert.Contains("A/CarItem0/carName: Rino Piccolo", OpenParkingMenu());
	}

	[Fact]
	public void AFullGarageRefusesTheCar()
	{
		World.Fresh();
		Saves.Profile(10000, 0, 8);
		Saves.Car("parking0", "car_RinoPiccolo", 10);
		// Places 0, 1 and 2 are filled as #CarSetup1 to #CarSetup3, leaving no free place.
		for (int i = 0; i < 3; i++) Saves.Car("#CarSetup" + (i + 1), "car_MayenM6", i);
		Saves.Enter("parkingA");
		Host.Run("click GUI/Move");
		Assert.Contains("question: No free place in the garage.", Host.Screen());
		Assert.True(Saves.Exists("parking0"));
		Host.Run("click GUI/AskPanel/InformationWindow(Clone)/YesButton");
		Assert.DoesNotContain("No free place", Host.Screen());

		Saves.Enter("garaz");
		Host.Run("wait 2");
		OpenParkingMenu();
		Host.Run("click GUI/ParkingMenu/A/CarItem0");
		Assert.Contains("question: No free place in the garage.", Host.Screen());
		Assert.True(Saves.Exists("parking0"));
	}

	[Fact]
	public void ParkingCAndDAreBoughtBeforeAVisit()
	{
		World.Fresh();
		Saves.Profile(200000, 12000, 8);
		string menu = OpenParkingMenu();
		Assert.Contains("VisitC/Label: Buy", menu);
		Assert.Contains("VisitD/Label: Buy", menu);
		Assert.StartsWith("refused", Host.Run("click GUI/ParkingMenu/VisitD"));
		Host.Run("click GUI/ParkingMenu/VisitC");
		// Parking C costs 50000. Buying it takes money from 200000 to 150000 and turns its label
		// from Buy to Visit.
		Assert.Contains("50000", Host.Screen());
		Host.Run("click GUI/Ask/AskWindow(Clone)/YesButton");
		menu = Host.Screen();
		Assert.Contains("GUI/Stats/Money: 150000 $", menu);
		Assert.Contains("VisitC/Label: Visit", menu);
		Host.Run("click GUI/ParkingMenu/VisitC");
		Host.Run("click GUI/Ask/AskWindow(Clone)/YesButton");
		Host.Run("wait 5");
		Assert.Contains("GUI/Title: Parking C", Host.Screen());
	}

	[Fact]
	public void TheParkingMenuBringsAParkedCarIn()
	{
		World.Fresh();
		Saves.Profile(10000, 0, 8);
		Saves.Car("parking0", "car_RinoPiccolo", 10);
		Saves.Car("parking7", "car_MayenM6", 10);
		string menu = OpenParkingMenu();
		Assert.Contains("GUI/ParkingMenu/A/CarItem0/carName: Rino Piccolo", menu);
		Assert.Contains("GUI/ParkingMenu/B/CarItem7/carName: Mayen M6", menu);
		Color saved = ES2.Load<Color>("profile0/parking7?tag=color");
		Color shown = ((UISprite)GameObject.Find("GUI/ParkingMenu/B/CarItem7/colorIcon").GetComponent(typeof(UISprite))).color;
		// The icon is compared with the saved colour, with the alpha replaced by 1.
		Assert.Equal(new Color(saved.r, saved.g, saved.b, 1f), shown);
		Host.Run("click GUI/ParkingMenu/B/CarItem7");
		Host.Run("wait 4");
		Assert.False(Saves.Exists("parking7"));
		// With the garage empty, the car brought in lands in #CarSetup3, and the menu no longer
		// lists it.
		Assert.Equal("car_MayenM6", ES2.Load<string>("profile0/#CarSetup3?tag=carToLoad"));
		Assert.True(CarLoaderPlaces.Get().GetCarLoader("#CarSetup3").IsLoadedFromFile());
		menu = Host.Screen();
		Assert.DoesNotContain("Mayen M6", menu);
		Assert.Contains("A/CarItem0/carName: Rino Piccolo", menu);
	}
}
