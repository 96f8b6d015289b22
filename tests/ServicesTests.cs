/*
 * Exercises the garage's side services through the running game. Each test first rebuilds the
 * world with Saves.Garage, which gives a fresh save folder, profile 0 with the given money, XP and
 * unlocks, an optional car, and the garage scene. It then drives the game with Host.Run commands
 * and reads the text dump from Host.Screen, which lists each shown label as "path: text".
 * Assertions check both that text and the static game state in GlobalData and GameScript. That
 * state outlives a test, so each test resets it through Saves or World.Fresh before doing anything
 * else.
 */
using UnityEngine;
using static World;
using Xunit;

/// <summary>Garage services: upgrades, skills, customizing, the loan, tutorials, map, radio, photo
/// mode, one's own car's info and sale, the console and the statistics.</summary>
public class ServicesTests
{
	/// <summary>
	/// Reads the sprite name of the "Sprite" child under a button. The tests expect "no" for a
	/// locked entry and "ok" once it is bought.
	/// </summary>
	static string Sprite(string path) { return GameObject.Find(path + "/Sprite").GetComponent<UISprite>().spriteName; }

	[Fact]
	public void UpgradesAreAskedPaidAndApplied()
	{
		Saves.Garage(150000, 10000, 2, 8);
		// Money runs 150000 → 140000 after the 10000 paint shop. The next two frames let the stats
		// label catch up before it is read.
		Assert.Contains("question: Upgrade the garage: | Paint shop | for 10000 $ ?", Use("Wall/PaintDoor"));
		Host.Run("click YesButton");
		Host.Run("frames 2");
		Assert.Contains("GUI/Stats/Money: 140000 $", Host.Screen());
		Assert.True(GameObject.Find("Looks/PaintShop").activeSelf);
		// bought: the door now leads to the paint shop, which is empty
		Assert.Contains("question: There is no car in the paint shop.", Use("Wall/PaintDoor"));
		Host.Run("click YesButton");
		// Each of these six doors opens an upgrade question, and every one is accepted.
		foreach (string thing in new[] { "DynoDoor", "TyreChanger", "WheelBalancer", "SpringPuller", "BatteryCharger", "VendingMachine" })
		{
			Assert.Contains("question: Upgrade the garage:", Use("Wall/" + thing));
			Host.Run("click YesButton");
			Host.Run("frames 1");
		}
		// The six purchases together cost 53000, taking money from 140000 to 87000.
		Assert.Contains("GUI/Stats/Money: 87000 $", Host.Screen());
		// Of the first nine unlock objects, index 2 is the only one left inactive.
		for (int i = 0; i < 9; i++) Assert.Equal(i != 2, GarageLook.Get().unlockObjects[i].activeSelf);
		// the move-car panel's doors follow: paint shop and parking open, the path test closed
		Host.Run("look Car/_Model/hood");
		Host.Run("key M");
		// Host.Run's reply starts with "refused" when the button does not take the click, and with
		// "clicked" when it does.
		Assert.StartsWith("refused", Host.Run("click GUI/MoveCar/PathTest"));
		Assert.StartsWith("clicked", Host.Run("click GUI/MoveCar/PaintShop"));
		// The car's loader moves from place 2 to place 3 once the paint shop is chosen.
		Assert.Equal(3, CarLoaderPlaces.Get().carLoaders[0].GetPlaceNo());
		// parking C from the parking menu
		Use("Wall/ParkingDoor");
		Host.Run("click GUI/ParkingMenu/VisitC");
		Assert.Contains("question: Upgrade the garage: | Parking lot | for 50000 $ ?", Host.Screen());
		Host.Run("click YesButton");
		// Buying parking C sets unlock 10 and costs 50000, so 87000 becomes 37000.
		Assert.True(GameScript.garageUnLocks[10]);
		Assert.Equal(37000, GlobalData.money);
	}

	[Fact]
	public void UpgradeIsRefusedWithoutXpFirstThenWithoutMoney()
	{
		Saves.Garage(100, 400, -1);
		// With 400 XP the XP check answers first, even though 100 $ is also short.
		Assert.Contains("question: You need 500 XP for: | Spring compressor", Use("Wall/SpringPuller"));
		Host.Run("click YesButton");
		Saves.Garage(100, 600, -1);
		// At 600 XP the XP rule passes, so the money check answers instead.
		Assert.Contains("question: You need 500 $ for: | Spring compressor", Use("Wall/SpringPuller"));
		Host.Run("click YesButton");
		Assert.False(GameScript.garageUnLocks[5]);
		// Here the object is found through transform.Find, because GameObject.Find does not return
		// inactive objects.
		Assert.False(GameObject.Find("Looks").transform.Find("SpringPuller").gameObject.activeSelf);
		Assert.Contains("GUI/Stats/Money: 100 $", Host.Screen());
	}

	[Fact]
	public void ASkillPointBuysAToolboxSkill()
	{
		Saves.Garage(0, 1000, -1);
		// The asserts expect 1000 XP to yield exactly one skill point.
		Assert.Contains("GUI/ToolboxMenu/Points: 1", Use("Wall/Toolbox"));
		Assert.Equal("no", Sprite("GUI/ToolboxMenu/OBD"));
		Host.Run("click GUI/ToolboxMenu/OBD");
		Assert.Contains("question: Spend a skill point on this?", Host.Screen());
		Host.Run("click YesButton");
		Assert.Contains("GUI/ToolboxMenu/Points: 0", Host.Screen());
		Assert.Equal("ok", Sprite("GUI/ToolboxMenu/OBD"));
		// Buying the OBD entry shows up as skill index 20 unlocked.
		Assert.True(GameScript.Get().GetSkillUnLocks(20));
	}

	[Fact]
	public void SkillsAreRefusedWithoutPointsOrWhenBoughtAndRepairGoesInOrder()
	{
		// At 999 XP there are no points, so nothing is bought and skill 3 stays locked.
		Saves.Garage(0, 999, -1);
		Use("Wall/Toolbox");
		Host.Run("click GUI/ToolboxMenu/Tablet");
		Assert.Contains("question: No skill points left.", Host.Screen());
		Host.Run("click YesButton");
		Assert.False(GameScript.Get().GetSkillUnLocks(3));

		Saves.Garage(0, 3000, -1);
		Use("Wall/Toolbox");
		// Repair2 only takes a click once Repair1 is owned.
		Assert.StartsWith("refused", Host.Run("click GUI/ToolboxMenu/Repair2"));
		Host.Run("click GUI/ToolboxMenu/Repair1");
		Host.Run("click YesButton");
		Assert.StartsWith("clicked", Host.Run("click GUI/ToolboxMenu/Repair2"));
		Host.Run("click YesButton");
		Host.Run("click GUI/ToolboxMenu/Repair1");
		Assert.Contains("question: You have this skill already.", Host.Screen());
		Host.Run("click YesButton");
		// Two of the points are spent, and the refused duplicate costs nothing, leaving 1.
		Assert.Contains("GUI/ToolboxMenu/Points: 1", Host.Screen());
	}

	[Fact]
	public void CustomizingUnlocksAnOptionAndStepsItsMaterials()
	{
		Saves.Garage(0, 2000, -1);
		Assert.Contains("GUI/CustomizeGarage/Slot0: Option 0", Use("Wall/Customize"));
		// Stepping a slot's options is refused until that slot is unlocked.
		Assert.StartsWith("refused", Host.Run("click GUI/CustomizeGarage/Next0"));
		Host.Run("click GUI/CustomizeGarage/Slot0");
		Assert.Contains("question: Spend a skill point on this?", Host.Screen());
		Host.Run("click YesButton");
		Assert.Equal("ok", Sprite("GUI/CustomizeGarage/Slot0"));
		Host.Run("click GUI/CustomizeGarage/Next0");
		Host.Run("click GUI/CustomizeGarage/Next0");
		Assert.Contains("GUI/CustomizeGarage/Slot0: Option 2", Host.Screen());
		// The wall renderer's color follows the slot's current option, as the next two asserts
		// show for options 2 and 1.
		Renderer wall = GameObject.Find("Looks/Material0").renderer;
		Assert.Equal(new Color(0.2f, 0.3f, 0.6f, 1f), wall.material.color);
		Host.Run("click GUI/CustomizeGarage/Prev0");
		Assert.Contains("GUI/CustomizeGarage/Slot0: Option 1", Host.Screen());
		Assert.Equal(new Color(0.6f, 0.3f, 0.2f, 1f), wall.material.color);
		// Slot 1 stays locked, so its Next button is refused.
		Assert.StartsWith("refused", Host.Run("click GUI/CustomizeGarage/Next1"));
		Host.Run("key Escape");
		Host.Run("frames 1");
		Assert.DoesNotContain("CustomizeGarage", Host.Screen());
	}

	[Fact]
	public void BankLoanIsAskedPaidAndCountedOnce()
	{
		Saves.Garage(2000, 0, -1);
		// Saves.Garage gives 2000 $ here, and the loan adds 2000 to reach 4000.
		Assert.Contains("AskWindowPC(Clone)/question: Take a bank loan of 2000 $?", Use("Wall/BankLoan"));
		Host.Run("click YesButton");
		Host.Run("frames 1");
		Assert.Contains("GUI/Stats/Money: 4000 $", Host.Screen());
		Assert.Equal(1, GlobalData.bankLoan);
		// A second request only shows a notice, so money stays at 4000.
		Assert.Contains("question: You have a loan already.", Use("Wall/BankLoan"));
		Host.Run("click YesButton");
		Host.Run("frames 1");
		Assert.Contains("GUI/Stats/Money: 4000 $", Host.Screen());
	}

	[Fact]
	public void TutorialsOpenOnceAndCanBeTurnedOff()
	{
		World.Fresh();
		Saves.Profile(2000, 0);
		// This overwrites the all-true tutorial flags that Saves.Profile writes. It must come
		// after Profile and before entering the garage, so the tutorials show.
		ES2.Save(new bool[10], "profile0/garage?tag=tutorial");
		Saves.Enter("garaz");
		Assert.Contains("GUI/Tutorial/Title: Your garage", Host.Screen());
		Host.Run("click GUI/Tutorial/Close");
		Host.Run("wait 1.5");
		Assert.DoesNotContain("GUI/Tutorial", Host.Screen());
		// the toolbox, for the first time
		Use("Wall/Toolbox");
		Host.Run("wait 1");
		Assert.Contains("GUI/Tutorial/Title: Toolbox", Host.Screen());
		// Skip sets all ten tutorial flags, so the phone opens afterwards without a tutorial.
		Host.Run("click GUI/Tutorial/Skip");
		Host.Run("key Escape");
		Use("Wall/Phone");
		Host.Run("wait 1");
		Assert.DoesNotContain("GUI/Tutorial", Host.Screen());
		for (int i = 0; i < 10; i++) Assert.True(GameScript.Get().GetTutorial(i));
	}

	[Fact]
	public void MapRadioAndPhotoMode()
	{
		Saves.Garage(2000, 0, -1);
		Assert.Contains("GUI/Map/Title: Map", Use("Wall/Map"));
		// transform.Find is used so the lookup works whether or not the overlay is active.
		Assert.True(GameObject.Find("Tools").transform.Find("MapOverlay").gameObject.activeSelf);
		Host.Run("key Escape");
		Host.Run("frames 1");
		Assert.DoesNotContain("GUI/Map", Host.Screen());
		// radio: each click the next station, a hold stops it
		AudioSource radio = GameObject.Find("Radio").audio;
		Use("Wall/RadioSet");
		Assert.Equal("station1", radio.clip.name);
		Use("Wall/RadioSet");
		Assert.Equal("station2", radio.clip.name);
		Assert.True(radio.isPlaying);
		Host.Run("mouse 1");
		Assert.False(radio.isPlaying);
		// photo mode: in, focus, a photo, out
		Use("Wall/PhotoMode");
		Host.Run("wait 1");
		string screen = Host.Screen();
		Assert.Contains("GUI/Hint/Action2: Hold: take a photo", screen);
		Assert.Contains("GUI/PhotoMode/Label: ", screen);
		Assert.DoesNotContain("GUI/Stats", screen);
		Host.Run("mouse 0");
		// the focus snaps to the sign ahead, about 3 m off
		Assert.InRange(Camera.main.GetComponent<DepthOfField34>().focalPoint, 2.5f, 3.1f);
		// a hold takes the photo: the overlay and hints go for the shot, then come back
		Host.Run("mouse 1");
		screen = Host.Screen();
		Assert.DoesNotContain("GUI/PhotoMode", screen);
		Assert.DoesNotContain("take a photo", screen);
		Host.Run("wait 1.5");
		Assert.Contains("GUI/Hint/Action2: Hold: take a photo", Host.Screen());
		Host.Run("key Escape");
		Host.Run("wait 1");
		screen = Host.Screen();
		Assert.DoesNotContain("GUI/PhotoMode", screen);
		Assert.Contains("GUI/Stats/Money", screen);
		Assert.Contains("GUI/GaragePanel/Keys", screen);
		// Leaving photo mode restores the stats and garage panel and sets the mode back to Garage.
		Assert.Equal(gameMode.Garage, GameScript.Get().mode);
	}

	// One's own car (as new) at the arrival place, its info opened with O.
	static string CarInfo(float oil)
	{
		Saves.Garage(1000, 100, 2);
		// Sets the car's oil, which the tests use to allow (1) or block (0) a sale.
		CarLoaderPlaces.Get().carLoaders[0].SetOilLevelAndCondition(oil, 1);
		Host.Run("look Car/_Model/hood");
		Host.Run("key O");
		Host.Run("frames 2");
		return Host.Screen();
	}

	[Fact]
	public void OwnCarInfoThenSellingIt()
	{
		string screen = CarInfo(1);
		Assert.Contains("CenterPanel/OrderItem/carName: ", screen);
		Assert.Contains("CenterPanel/OrderItem/partsCon: ", screen);
		Assert.Contains("CenterPanel/OrderItem/bodyCon: ", screen);
		Assert.Contains("/PartName: ", screen);
		// Takes the first space-separated word after the income label as the offered price.
		string price = screen.Split("CenterPanel/OrderItem/incomeprice: ")[1].Split(' ')[0];
		Host.Run("click GUI/OurCarInfo/Sell");
		Assert.Contains("question: A buyer offers " + price + " $. Sell the car?", Host.Screen());
		Host.Run("click YesButton");
		Host.Run("wait 1");
		screen = Host.Screen();
		// Money becomes the starting 1000 plus that offered price.
		Assert.Contains("GUI/Stats/Money: " + (1000 + int.Parse(price)) + " $", screen);
		// as new: a full restoration, 45 % bonus and 200 XP
		Assert.Contains("GUI/Stats/XP: 300", screen);
		Assert.DoesNotContain("GUI/OurCarInfo", screen);
		// The sale clears the loader's car and frees place 2. It also writes the cars-sold counter
		// to the profile's global save.
		Assert.Equal("", CarLoaderPlaces.Get().carLoaders[0].carToLoad);
		Assert.False(CarLoaderPlaces.Get().GetOccupied(2));
		Assert.Equal(1, ES2.Load<int>("profile0/global?tag=Stats_CarsSold"));
		// the statistics in the pause menu
		Host.Run("key Escape");
		Host.Run("frames 1");
		screen = Host.Screen();
		Assert.Contains("GUI/Pause/CarsSold: 1", screen);
		Assert.Contains("GUI/Pause/MoneyIncomeCars: " + price, screen);
	}

	[Fact]
	public void AFullyRestoredCarWithoutOilIsNotSold()
	{
		// Even a car with 100 % parts is refused a sale while its oil is at 0.
		Assert.Contains("OrderItem/partsCon: 100 %", CarInfo(0));
		Host.Run("click GUI/OurCarInfo/Sell");
		Assert.Contains("question: The car has no oil.", Host.Screen());
		// The car stays loaded and money stays at 1000.
		Assert.Equal("car_RinoPiccolo", CarLoaderPlaces.Get().carLoaders[0].carToLoad);
		Assert.Contains("GUI/Stats/Money: 1000 $", Host.Screen());
	}

	[Fact]
	public void ConsoleGivesMoneyXpAndFlight()
	{
		Saves.Garage(2000, 0, -1);
		Host.Run("key Escape");
		Host.Run("frames 1");
		Assert.Contains("GUI/Pause/CarsSold: 0", Host.Screen());
		// Each word goes through a newly opened console, which closes after the word is typed.
		foreach (string word in new[] { "moneyplease", "moneybigtimeplease", "imtoolazytogrindxp", "flyHigh" })
		{
			Host.Run("click GUI/Pause/Console");
			Assert.StartsWith("typed", Host.Run("type GUI/Console/Input " + word));
			Assert.DoesNotContain("GUI/Console", Host.Screen());
		}
		Host.Run("click GUI/Pause/Resume");
		Host.Run("frames 1");
		string screen = Host.Screen();
		// Together the four words take money 2000 → 2220 and XP 0 → 50. They also lift the player
		// to about 10 m high, checked to one decimal.
		Assert.Contains("GUI/Stats/Money: 2220 $", screen);
		Assert.Contains("GUI/Stats/XP: 50", screen);
		Assert.Equal(10f, GameObject.Find("Player").transform.position.y, 1);
	}
}
