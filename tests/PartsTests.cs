/*
 * Drives part work on a car in the garage: taking parts off and putting them on by holding the
 * mouse, examining with tools and by hand, body panels and seats, the inventory, the tablet shop
 * and the repair bench. Each test starts from Garage, which writes a profile with chosen skills
 * and inventory slots before the game starts, then continues into the garage. The checks read hint
 * and panel text from Host.Screen, each part's PartScript and the car loader's carPart entries.
 * Mode keys change what a hold does: Alpha1 takes off, Alpha2 puts on from the mount list, and
 * Alpha3 examines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Parts work on a car in the garage: take off, put on, examine, inventory, shop, repair.</summary>
public class PartsTests
{
	// Profile 0 (money 5000, XP 1200, tutorials seen, these skills, these parts in the inventory)
	// with a Rino Piccolo on the middle place, then Continue from the menu into the garage.
	static void Garage(int[] skills, params (int id, float condition)[] parts)
	{
		World.Fresh();
		Saves.Profile(5000, 1200);
		// There are 27 unlock flags, all false at first. Each index in skills turns one on, so {
		// 10, 12 } unlocks two, and an index of 27 or more throws.
		bool[] s = new bool[27];
		foreach (int i in skills) s[i] = true;
		ES2.Save(s, "profile0/garage?tag=skillUnLocks");
		// Ids and conditions go into two parallel lists, so slot i holds parts[i]. With no parts,
		// both lists are saved empty.
		var ids = new List<int>();
		var conditions = new List<float>();
		foreach (var p in parts) { ids.Add(p.id); conditions.Add(p.condition); }
		ES2.Save(ids, "profile0/inventory?tag=slotID");
		ES2.Save(conditions, "profile0/inventory?tag=slotCondition");
		Saves.Car("#CarSetup1", "car_RinoPiccolo", 2);
		Host.Start();
		World.SkipIntro();
		// Host.Start reads the saves. The typed name and Continue lead into the garage, and the 3
		// s wait covers the load.
		Host.Run("type Input Tom");
		Host.Run("click Continue");
		Host.Run("wait 3");
	}

	static PartScript Part(string path) { return GameObject.Find(path).GetComponent<PartScript>(); }

	[Fact]
	public void WorkOnAZoneOnlyReachesWhatTheLifterAllows()
	{
		Garage(new int[0]);
		World.EngineBay();
		Host.Run("look engine_i4/valve_cover");
		string screen = Host.Screen();
		Assert.Contains("GUI/PartsPanel/Mode1: [1] Take off", screen);
		Assert.Contains("GUI/Hint/Action2: Hold: take off", screen);
		Assert.DoesNotContain("GUI/Hint/Bonus", screen);
		Host.Run("key Escape");
		Host.Run("wait 1");
		// The front right suspension zone is used without a lifter. The hint says the car must be
		// lifted, and a 1 s hold leaves the brake disc on.
		World.Use("FRSusp/zone", "wait 1.5");
		Host.Run("look FRSusp/brake_disc");
		Assert.Contains("GUI/Hint/Bonus: Reach it with the car on a lifter.", Host.Screen());
		Host.Run("mouse 1");
		Assert.False(Part("FRSusp/brake_disc").IsUnmounted());
	}

	[Fact]
	public void TakeAPartOffBoltByBoltIntoTheInventory()
	{
		Garage(new int[0]);
		World.EngineBay();
		// seen from above, the valve cover lies over the spark plug
		Host.Run("axis Vertical 1 1");
		Host.Run("look engine_i4/spark_plug");
		Assert.Contains("GUI/Hint/Name: Valve cover", Host.Screen());
		World.Use("engine_i4/valve_cover", "wait 1");
		// Two holds of 0.6 s take the cover off, and after the first the hint asks to turn the
		// bolt out. Then only the spark plug comes off; the cylinder head stays on.
		Host.Run("mouse 0.6");
		Assert.Contains("GUI/Hint/Action1: Hold: turn the bolt out", Host.Screen());
		Host.Run("mouse 0.6");
		Assert.True(Part("engine_i4/valve_cover").IsUnmounted());
		World.Use("engine_i4/spark_plug", "wait 1");
		Host.Run("look engine_i4/spark_plug");
		Host.Run("mouse 0.6");
		Assert.True(Part("engine_i4/spark_plug").IsUnmounted());
		Assert.False(Part("engine_i4/cylinder_head").IsUnmounted());
		Host.Run("key I");
		Assert.Contains("GUI/Inventory/Scroll/List/Valve cover _cat0/PartName: Valve cover", Host.Screen());
	}

	[Fact]
	public void PutAPartOnFromTheInventory()
	{
		Garage(new int[0]);
		World.EngineBay();
		Host.Run("axis Vertical 1 1"); // from above: the ignition coil hides the valve cover from the side
		World.Use("engine_i4/valve_cover", "wait 1");
		Host.Run("look engine_i4/valve_cover");
		Host.Run("mouse 1.2");
		Assert.True(Part("engine_i4/valve_cover").IsUnmounted());
		// Alpha2 switches to putting on. A hold on the empty place opens the mount list, and
		// picking the cover there puts it back and empties the inventory.
		Host.Run("key Alpha2");
		World.Use("engine_i4/valve_cover", "wait 1");
		Host.Run("mouse 0.6");
		Assert.Contains("GUI/InventoryMount/Scroll/List/Valve cover _cat0", Host.Screen());
		Host.Run("click Valve cover _cat0");
		Host.Run("wait 1");
		Host.Run("mouse 1");
		Assert.False(Part("engine_i4/valve_cover").IsUnmounted());
		Assert.Equal(0, Inventory.Get().ItemsInSlotsCount());
	}

	[Fact]
	public void ToolsReportThePartsTheyCheckWithTheirCondition()
	{
		Garage(new[] { 20 });
		World.EngineBay();
		Host.Run("key Alpha3");
		// no skill 21: the compression tester stays away
		Host.Run("key F2");
		Host.Run("wait 11");
		Assert.DoesNotContain("ExamineReport", Host.Screen());
		Host.Run("key F1");
		Host.Run("wait 11");
		string screen = Host.Screen();
		Assert.Contains("PartName: Ignition coil", screen);
		Assert.Contains("kondycjatext: ", screen);
		Assert.DoesNotContain("PartName: Valve cover", screen);
	}

	[Fact]
	public void BodyPanelComesOffAndGoesBackOnAsAnotherVariant()
	{
		Garage(new int[0]);
		// A second hood, id 1050 at condition 0.8, goes into the body inventory before the stock
		// hood is taken off.
		InventoryBody.Get().AddToSlot(1050, 0.8f, true);
		Host.Run("look Car/_Model/hood");
		Host.Run("mouse 0.8");
		Host.Run("wait 1.5");
		Host.Run("look Car/_Model/fender_front_right");
		Host.Run("key Alpha2");
		Host.Run("look Car/_Model/hood");
		Host.Run("mouse 0.8");
		Assert.Contains("InventoryMount/Scroll/List/Rino Piccolo Hood _catbody", Host.Screen());
		Host.Run("click Rino Piccolo Sport hood _catbody");
		Host.Run("wait 1.5");
		// The hood's entry now holds id 1050 and the hood_sport model. The stock hood taken off
		// first sits in body slot 0 as id 1000.
		carPart hood = CarLoaderPlaces.Get().carLoaders[0].GetPartInfo("hood");
		Assert.False(hood.unmounted);
		Assert.Equal(1050, hood.tunedID);
		Assert.Equal("hood_sport", hood.handle.name);
		Assert.Equal(1000, InventoryBody.Get().GetSlotID(0));
	}

	[Fact]
	public void PartExaminedByHandShowsItsCondition()
	{
		Garage(new int[0]);
		World.EngineBay();
		Host.Run("key Alpha3");
		World.Use("engine_i4/oil_filler_cap", "wait 1");
		Host.Run("look engine_i4/oil_filler_cap");
		// Looking at the cap is not enough. Its condition shows only after a 0.6 s hold in examine
		// mode, at 100% for this car.
		Assert.DoesNotContain("Inspector/Condition", Host.Screen());
		Host.Run("mouse 0.6");
		Assert.Contains("GUI/PartsPanel/Inspector/Condition: 100%", Host.Screen());
	}

	/// <summary>The right seat taken off into the body inventory, and its place's mount list open.</summary>
	static void SeatMountList()
	{
		Garage(new int[0]);
		// The front right door is opened first to reach the seat. Alpha2 and a hold on the now
		// empty place then open its mount list.
		World.Use("Car/_Model/door_front_right", "wait 1.5");
		Host.Run("look Car/seat_standard");
		Host.Run("mouse 0.8");
		Host.Run("wait 1.5");
		Host.Run("key Alpha2");
		Host.Run("look Car/seat_standard");
		Host.Run("mouse 0.8");
	}

	[Fact]
	public void MountListShowsOnlyTheKindOfThePlace()
	{
		SeatMountList();
		// The seat's list holds the seat. In the engine bay, the valve cover's list shows the
		// cover and no _catbody item, even though the seat is still in the body inventory.
		Assert.Contains("InventoryMount/Scroll/List/Seat _catbody", Host.Screen());
		Host.Run("key Escape");
		Host.Run("key Alpha1");
		World.EngineBay();
		Host.Run("axis Vertical 1 1"); // from above: the ignition coil hides the valve cover from the side
		World.Use("engine_i4/valve_cover", "wait 1");
		Host.Run("look engine_i4/valve_cover");
		Host.Run("mouse 1.2");
		Host.Run("key Alpha2");
		World.Use("engine_i4/valve_cover", "wait 1");
		Host.Run("mouse 0.6");
		string screen = Host.Screen();
		Assert.Contains("InventoryMount/Scroll/List/Valve cover _cat0", screen);
		Assert.DoesNotContain("_catbody", screen);
	}

	[Fact]
	public void SeatGoesBackOn()
	{
		SeatMountList();
		Host.Run("click Seat _catbody");
		Host.Run("wait 1.5");
		// Picking the seat puts it back under seatRight and leaves the body inventory empty.
		carPart seat = CarLoaderPlaces.Get().carLoaders[0].GetPartInfo("seatRight");
		Assert.Equal("seat_standard", seat.handle.name);
		Assert.False(seat.unmounted);
		Assert.Equal(0, InventoryBody.Get().ItemsInSlotsCount());
	}

	[Fact]
	public void InventoryShowsTheHoveredItemAndSells()
	{
		// The slots hold 12 at full condition, 13 at 0.05 and 32 at 0.5. Sell junk removes the air
		// filter but keeps the oil filter, which is then sold with a click and Yes.
		Garage(new int[0], (12, 1f), (13, 0.05f), (32, 0.5f));
		Host.Run("key I");
		Host.Run("hover Oil filter _cat0");
		Assert.Contains("GUI/Inventory/Item: Oil filter", Host.Screen());
		Assert.Equal("oil_filter", GameObject.Find("GUI/Inventory/Picture").GetComponent<UITexture>().mainTexture.name);
		Host.Run("click SellJunk");
		Assert.DoesNotContain("Air filter", Host.Screen());
		Assert.Equal(0, GlobalData.xp); // the licence check, as for a sale from a row
		Host.Run("click Oil filter _cat0");
		Host.Run("click YesButton");
		Assert.DoesNotContain("Oil filter", Host.Screen());
		Host.Run("mouse 0.6");
		Assert.Equal(0, Inventory.Get().ItemsInSlotsCount());
	}

	[Fact]
	public void BuyingOnTheTabletMeetsTheLicenceCheck()
	{
		Garage(new[] { 3 });
		Host.Run("key T");
		Host.Run("wait 1");
		// With skill 3 the shop lists brake pads at 40 $. After the purchase, slot 0 holds id 33.
		Assert.Contains("Brake pads _cat1/PartName: Brake pads 40 $", Host.Screen());
		Host.Run("click Brake pads _cat1");
		Host.Run("click YesButton");
		Assert.Equal(0, GlobalData.xp);
		Assert.True(GlobalData.money <= 0);
		Assert.Equal(33, Inventory.Get().GetSlotID(0));
	}

	[Fact]
	public void RepairChanceFollowsTheSkills()
	{
		// Skills 10 and 12 give a 70 % chance. The oil filter at 0.3 is listed and the air filter
		// is not.
		Garage(new[] { 10, 12 }, (12, 0.3f), (13, 1f));
		Host.Run("look Wall/Repair");
		Host.Run("mouse 0");
		string screen = Host.Screen();
		Assert.Contains("GUI/InventoryRepair/Chance: 70 %", screen);
		Assert.Contains("InventoryRepair/Scroll/List/Oil filter _cat0", screen);
		Assert.DoesNotContain("Air filter", screen);
		Host.Run("click Oil filter _cat0");
		Assert.DoesNotContain("Oil filter _cat0", Host.Screen());
		// repaired: the filter is kept, as new
		Assert.Equal(12, Inventory.Get().GetSlotID(0));
		Assert.Equal(1f, Inventory.Get().GetSlotCondition(0));
	}

	[Fact]
	public void SearchFiltersTheInventoryAndTheShop()
	{
		Garage(new[] { 3 }, (12, 1f), (32, 1f));
		Host.Run("key I");
		// The inventory search matches part names. The tablet shop search also matches the
		// category suffix, so _cat0 keeps the spark plug and drops the brake pads.
		Host.Run("type GUI/Inventory/Search brake");
		string screen = Host.Screen();
		Assert.Contains("Brake disc", screen);
		Assert.DoesNotContain("Oil filter", screen);
		Host.Run("key Escape");
		Host.Run("key T");
		Host.Run("wait 1");
		Host.Run("type Tools/Tablet/Shop/Search _cat0");
		screen = Host.Screen();
		Assert.Contains("Spark plug", screen);
		Assert.DoesNotContain("Brake pads", screen);
		// closed and opened again while it is still going down: it stays up
		Host.Run("key Escape");
		// The 0.3 s wait falls inside the closing motion. After 1 s the filtered list is still
		// shown.
		Host.Run("wait 0.3");
		Host.Run("key T");
		Host.Run("wait 1");
		Assert.Contains("Spark plug", Host.Screen());
	}
}
