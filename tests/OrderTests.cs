using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Customer orders: the phone, accepting, the order info (O), handing the car back, saving.</summary>
public class OrderTests
{
	// A new game (2000 $, 0 XP) in the garage, the tutorial skipped; orders come from now on.
	static void Garage()
	{
		World.Fresh();
		World.SkipIntro();
		Host.Run("type Input Tom");
		Host.Run("click UI/Main/NewGame");
		// The garage needs 4 s to load after New Game.
		Host.Run("wait 4");
		Host.Run("click GUI/Tutorial/Skip");
	}

	static void Phone()
	{
		// One frame lets the phone fill its order list.
		World.Use("Wall/Phone", "frames 1");
	}

	static void OrderInfo()
	{
		// O opens the order info only while the customer car is looked at. One frame fills it.
		Host.Run("look Car/_Model/hood");
		Host.Run("key O");
		Host.Run("frames 1");
	}

	static CarLoader Customer()
	{
		foreach (CarLoader l in Object.FindObjectsOfType(typeof(CarLoader)))
			if (l.GetCustomerCar() && l.carToLoad != "") return l;
		return null;
	}

	// The first order accepted: its car at place 2.
	static CarLoader Accepted()
	{
		Garage();
		// The first order arrives within 3 s, and an accepted car takes up to 5 s to arrive.
		Host.Run("wait 3");
		Phone();
		Host.Run("click OrderItem0/YesButton");
		Host.Run("wait 5");
		return Customer();
	}

	// The parts that the accepted order damaged, as saved in its job file.
	static List<PartScript> OrderParts(CarLoader car)
	{
		// The saved partPath values are indexes into this component list. The order of PartScripts
		// under the car must stay as it was when the job was saved.
		Component[] parts = car.GetRoot().GetComponentsInChildren(typeof(PartScript));
		var list = new List<PartScript>();
		// "jobcar0" is the first accepted job. Each of its n entries holds a list of part indexes.
		int n = ES2.Load<int>("profile0/jobs?tag=jobcar0jobPartsCount");
		for (int j = 0; j < n; j++)
			foreach (int i in ES2.LoadList<int>("profile0/jobs?tag=jobcar0jobparts" + j + "partPath"))
				list.Add((PartScript)parts[i]);
		return list;
	}

	[Fact]
	public void OrdersArriveOnThePhoneUpToFour()
	{
		Garage();
		Host.Run("wait 100");
		Phone();
		string screen = Host.Screen();
		// After 100 s there are four orders, and 40 s more adds no fifth, so four is the limit.
		Assert.Contains("GUI/Stats/Jobs: 4", screen);
		Assert.Contains("OrderItem0/carName: Rino Piccolo", screen);
		Assert.Contains("OrderItem0/desc: - The engine has lost power.", screen);
		// The fourth order needs 3000 XP, above a new game's 0.
		Assert.Contains("OrderItem3/label_xpinfo: Needs 3000 XP", screen);
		Assert.DoesNotContain("OrderItem4", screen);
		Host.Run("wait 40");
		Assert.Equal(4, GlobalData.jobs);
	}

	[Fact]
	public void DeclineAnOrderAndOrdersAboveTheXpCannotBeAccepted()
	{
		Garage();
		Host.Run("wait 65");
		Phone();
		Assert.Contains("OrderItem2/label_xpinfo: Needs 1500 XP", Host.Screen());
		// A new game has 0 XP, so an order that needs 1500 XP is refused.
		Assert.StartsWith("refused", Host.Run("click OrderItem2/YesButton"));
		// Declining order 0 of three leaves 2. The list moves up, so the old second order becomes
		// item 0.
		Host.Run("click OrderItem0/NoButton");
		string screen = Host.Screen();
		Assert.Contains("GUI/Stats/Jobs: 2", screen);
		Assert.Contains("OrderItem0/carName: Royale Bianco", screen);
		Assert.DoesNotContain("OrderItem2", screen);
	}

	[Fact]
	public void AcceptedCarArrivesDamagedAtPlaceTwoWhichMustBeFree()
	{
		Garage();
		Host.Run("wait 35");
		Phone();
		Host.Run("click OrderItem0/YesButton");
		Host.Run("wait 5");
		CarLoader car = Customer();
		// An accepted car arrives at place 2 (z 3.3), and that place is then marked occupied.
		Assert.Equal(2, car.GetPlaceNo());
		Assert.Equal(3.3f, car.GetRootPosition().z, 3);
		Assert.True(CarLoaderPlaces.Get().GetOccupied(2));
		List<PartScript> damaged = OrderParts(car);
		Assert.NotEmpty(damaged);
		// Every part that the order damaged arrives below 30 % condition.
		foreach (PartScript p in damaged) Assert.True(p.GetCondition() < 0.3f);

		Phone();
		Host.Run("click OrderItem0/YesButton");
		// A second order cannot be accepted while place 2 is taken. It stays pending, so one job
		// is still listed.
		Assert.Contains("Move the car away from the arrival place first.", Host.Screen());
		Assert.Equal(1, GlobalData.jobs);
	}

	[Fact]
	public void OrderInfoShowsTasksPartsAndMoneyAndMarksAPart()
	{
		CarLoader car = Accepted();
		OrderInfo();
		string screen = Host.Screen();
		Assert.Contains("OrderInfo/OrderItem/carName: Rino Piccolo", screen);
		Assert.Contains("JobParts/OrderJobPart(Clone)/desc: The engine has lost power.", screen);
		Assert.Contains("PartItems/0_Head gasket/PartName: Head gasket", screen);
		// Nothing is renewed yet, so the income is 0 $.
		Assert.Contains("OrderItem/incomeprice: 0 $", screen);

		PartScript gasket = OrderParts(car)[0];
		Host.Run("click PartItems/0_Head gasket/PartMark");
		Assert.True(gasket.markImportantPart);

		// Once the gasket is renewed its entry is listed as 2_, with 80 $ spent and 160 $ income.
		gasket.SetCondition(1f);
		Host.Run("key Escape");
		OrderInfo();
		screen = Host.Screen();
		Assert.Contains("PartItems/2_Head gasket", screen);
		Assert.Contains("OrderItem/spendprice: 80 $", screen);
		Assert.Contains("OrderItem/incomeprice: 160 $", screen);
	}

	[Fact]
	public void FinishedOrderPaysAndGivesXp()
	{
		CarLoader car = Accepted();
		foreach (PartScript p in OrderParts(car)) p.SetCondition(1f);
		OrderInfo();
		Host.Run("click GUI/OrderInfo/OrderItem/YesButton");
		// 2000 at the start plus the 160 income gives 2160. The finished job also gives 100 XP and
		// frees place 2.
		Assert.Equal(2160, GlobalData.money);
		Assert.Equal(100, GlobalData.xp);
		Assert.Equal(1, GlobalData.Stats_JobsCompletted);
		Assert.Null(Customer());
		Assert.False(CarLoaderPlaces.Get().GetOccupied(2));

		// the car handed back leaves the arrival place free for the next order's car
		Host.Run("wait 30");
		Phone();
		Host.Run("click OrderItem0/YesButton");
		Host.Run("wait 5");
		Assert.Equal(2, Customer().GetPlaceNo());
	}

	[Fact]
	public void UnfinishedOrderAsksFirstAndPaysWithoutBonusOrXp()
	{
		CarLoader car = Accepted();
		OrderInfo();
		Host.Run("click GUI/OrderInfo/OrderItem/YesButton");
		Assert.Contains("question: Not every task is done.", Host.Screen());
		Assert.NotNull(Customer());
		Host.Run("click AskWindow(Clone)/YesButton");
		// Money stays at the starting 2000 and no XP is given, yet the car still leaves.
		Assert.Equal(2000, GlobalData.money);
		Assert.Equal(0, GlobalData.xp);
		Assert.Equal(0, GlobalData.Stats_JobsCompletted);
		Assert.Null(Customer());
	}

	[Fact]
	public void CarIsRefusedWhenNotAssembledWithoutBodyOrInWorseShape()
	{
		CarLoader car = Accepted();
		// the task's parts renewed do not make up for another part (a brake disc at 42 %) ruined
		foreach (PartScript p in OrderParts(car)) p.SetCondition(1f);
		((PartScript)car.GetRoot().GetComponentsInChildren(typeof(PartScript))[0]).SetCondition(0f);
		OrderInfo();
		Host.Run("click GUI/OrderInfo/OrderItem/YesButton");
		Assert.Contains("The car is in worse shape than it came in.", Host.Screen());
		Assert.Equal(2000, GlobalData.money);
		// Two Escapes close the message and then the order info.
		Host.Run("key Escape");
		Host.Run("key Escape");

		// Nothing is put back between these steps, so each message shown is the one reported over
		// the problems made before it.
		car.TakeOffCarPartFromSave(5);
		OrderInfo();
		Host.Run("click GUI/OrderInfo/OrderItem/YesButton");
		Assert.Contains("The car has no body.", Host.Screen());
		Host.Run("key Escape");
		Host.Run("key Escape");

		car.FindPart("oil_filter").HideBySavegame();
		OrderInfo();
		Host.Run("click GUI/OrderInfo/OrderItem/YesButton");
		Assert.Contains("The car is not assembled.", Host.Screen());
		Assert.Contains("Missing: Oil filter", Host.Screen());
		Assert.NotNull(Customer());
	}

	[Fact]
	public void ABodyJobLeavesNoOtherPartOutOfTheWorseShapeCheck()
	{
		Saves.Garage(2000, 5000, -1);
		Host.Run("wait 3");
		Phone();
		// Each decline is followed by 6 s for the next order. After four of them, order 0 is a
		// body job.
		for (int i = 0; i < 4; i++) { Host.Run("click OrderItem0/NoButton"); Host.Run("wait 6"); }
		Assert.Contains("OrderItem0/desc: - The body needs work.", Host.Screen());
		Host.Run("click OrderItem0/YesButton");
		Host.Run("wait 5");
		CarLoader car = Customer();
		// the part whose child index is a damaged panel's number is no part of the body job
		int panel = ES2.LoadList<int>("profile0/jobs?tag=jobcar0jobparts0partPath")[0];
		((PartScript)car.GetRoot().GetComponentsInChildren(typeof(PartScript))[panel]).SetCondition(0f);
		OrderInfo();
		Host.Run("click GUI/OrderInfo/OrderItem/YesButton");
		Assert.Contains("The car is in worse shape than it came in.", Host.Screen());
	}

	[Fact]
	public void PendingAndAcceptedOrdersSurviveSavingAndLoading()
	{
		CarLoader car = Accepted();
		// After 31 s a second order is pending. Both it and the accepted order must come back
		// after the save and reload.
		Host.Run("wait 31");
		GlobalData.Get().SaveGame();
		Saves.Enter("garaz");
		Phone();
		Assert.Contains("OrderItem0/carName: Royale Bianco", Host.Screen());
		Host.Run("key Escape");
		OrderInfo();
		Assert.Contains("PartItems/0_Head gasket/PartName: Head gasket", Host.Screen());
	}
}
