using UnityEngine;
using static World;
using Xunit;

/// <summary>The paint shop, the path test and the oil service in the garage, driven as a player would.</summary>
public class PaintShopTests
{
	static CarLoader Car() { return CarLoaderPlaces.Get().carLoaders[0]; }

	static int Money() { return int.Parse(Host.Screen().Split("GUI/Stats/Money: ")[1].Split(' ')[0]); }

	// The engine bay worked on, a part in it clicked (the camera turns to it) and held.
	static void Hold(string part)
	{
		EngineBay();
		Use(part, "wait 1");
		Host.Run("look " + part);
		Host.Run("mouse 1");
	}

	[Fact]
	public void PaintACarPayAndLeave()
	{
		World.Fresh();
		Saves.Profile(5000, 1200, 0);
		Saves.Car("#CarSetup1", "car_RinoPiccolo", 3);
		// a colour that the sliders give back only nearly
		ES2.Save(new Color(0.4f, 0.6f, 0.9f, 1f), "profile0/#CarSetup1?tag=color");
		Saves.Enter("garaz");
		string shop = Use("Wall/PaintDoor", "wait 2.5");
		Assert.Contains("GUI/PaintShop/Cost: 500 $", shop);
		Host.Run("slide GUI/PaintShop/Hue 0.5");
		Host.Run("slide GUI/PaintShop/Saturation 0.8");
		Assert.Contains("GUI/PaintShop/Cost: 1500 $", Host.Screen());
		Host.Run("click GUI/PaintShop/Paint");
		Assert.Contains("question: Paint the car for 1500 $?", Host.Screen());
		Host.Run("click AskWindow(Clone)/YesButton");
		Host.Run("wait 1.5");
		Assert.Contains("GUI/Stats/Money: 3500 $", Host.Screen());
		Assert.Contains("GUI/Stats/XP: 1202", Host.Screen());
		Assert.True(Car().color.r < 0.5f && Car().color.g > 0.7f);
		Host.Run("click GUI/PaintShop/Original");
		Assert.Contains("GUI/PaintShop/Cost: 500 $", Host.Screen());
		Host.Run("click GUI/PaintShop/Leave");
		Host.Run("wait 3");
		Assert.Equal(2, Car().GetPlaceNo());
		// back in the garage on foot: the next paint job can start (place 3 is empty now)
		Assert.Contains("There is no car in the paint shop", Use("Wall/PaintDoor", "wait 2.5"));
	}

	[Fact]
	public void PaintShopRefusesShortMoney()
	{
		Saves.Garage(400, 1200, 3, 0);
		Use("Wall/PaintDoor", "wait 2.5");
		Host.Run("click GUI/PaintShop/Paint");
		Assert.Contains("Not enough money.", Host.Screen());
		Assert.Contains("GUI/Stats/Money: 400 $", Host.Screen());
	}

	[Fact]
	public void PathTestBarsReportAndXp()
	{
		Saves.Garage(5000, 1200, 4, 2);
		Assert.Contains("_Command: Drive forward to the first mark", Use("Wall/PathDoor", "wait 2.5"));
		Host.Run("axis Vertical 1 2.7");
		Host.Run("wait 2.2");
		Assert.Contains("Front brakes: hold the brake", Host.Screen());
		Host.Run("axis Vertical -1 2.2");
		Host.Run("wait 2.2");
		Assert.Contains("RightPanel/_BLeftVal: 100.0", Host.Screen());
		Host.Run("axis Vertical 1 2.8");
		Host.Run("wait 2.2");
		Host.Run("axis Vertical -1 2.2");
		Host.Run("wait 2.2");
		Host.Run("axis Vertical 1 4.4");
		Host.Run("wait 7.2");
		Assert.Contains("RightPanel/_SRightVal: 100.0", Host.Screen());
		Host.Run("axis Vertical 1 2.8");
		Host.Run("wait 11.2");
		string report = Host.Screen();
		Assert.Contains("PartName: Brake pads", report);
		Assert.Contains("PartName: Shock absorber", report);
		Assert.Contains("GUI/Stats/XP: 1202", report);
		Assert.Equal(2, Car().GetPlaceNo());
		Host.Run("key Escape");
		Assert.Contains("There is no car on the path test", Use("Wall/PathDoor", "wait 2.5"));
	}

	[Fact]
	public void OilDrainRefillDipstickBinAndZero()
	{
		// a car with a big engine ([engine] scale 2)
		World.Fresh();
		Saves.Profile(5000, 1200);
		Saves.Car("#CarSetup1", "car_BoltReptilia", 2);
		Saves.Enter("garaz");
		Car().SetOilLevelAndCondition(0.5f, 0.2f);
		// the filler cap: pour for 3 s, Escape pays for what went in
		Hold("engine_i4/oil_filler_cap");
		Assert.Contains("Hold the mouse button to pour the oil", Host.Screen());
		Host.Run("mouse 3");
		Host.Run("key Escape");
		Host.Run("wait 1");
		float level = Car().GetOilLevel();
		Assert.True(level > 0.7f);
		int paid = 5000 - Money();
		Assert.InRange(paid, 1, (int)((level - 0.5f) * 20));
		// the dipstick shows the level
		Host.Run("key Escape");
		Hold("engine_i4/dipstick");
		Assert.Contains("GUI/InspectOil/root/Label", Host.Screen());
		Assert.Equal(1 - level * 0.7f, GameObject.Find("TexFull").GetComponent<NGUI_ClipTexture>().amount, 3);
		Host.Run("key Escape");
		// drained onto the floor by a hold on the plug: a fine
		Hold("engine_i4/oil_drain_plug");
		Host.Run("wait 8");
		Host.Run("key Escape");
		Assert.Equal(0, Car().GetOilLevel());
		Assert.Equal(4900 - paid, Money());
		// the oil bin fetched, carried under the plug and put down, a step back; drained into it: no fine
		WalkTo("OlejPojemnik/utylizacja_oleju", 1);
		Use("OlejPojemnik/utylizacja_oleju", "wait 1.5");
		WalkTo("engine_i4/oil_drain_plug", 0.15f);
		Host.Run("mouse 0");
		Host.Run("axis Vertical -1 0.7");
		Assert.False(GameScript.Get().GetHaveOilBin());
		Car().SetOilLevelAndCondition(0.5f, 0.2f);
		Hold("engine_i4/oil_drain_plug");
		Host.Run("wait 5");
		Host.Run("key Escape");
		Assert.Equal(0, Car().GetOilLevel());
		Assert.Equal(4900 - paid, Money());
		// zeroed from the dipstick panel, with oil in: a fine
		Car().SetOilLevelAndCondition(0.5f, 0.2f);
		Hold("engine_i4/dipstick");
		Host.Run("click GUI/InspectOil/root/ZeroOil");
		Assert.Equal(0, Car().GetOilLevel());
		Assert.Equal(4800 - paid, Money());
	}
}
