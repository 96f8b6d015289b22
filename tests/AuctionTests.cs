/*
 * Tests that start a fresh world and save profile, enter the garage and click the auction sign,
 * then drive the auction room with text commands (click, wait, frames). They check the outcome
 * through the loaded level name, the screen dump's "Path: text" lines and values saved by ES2.
 */
using UnityEngine;
using Xunit;

public class AuctionTests
{
	// In the garage: the auction sign on the wall, clicked.
	static string GoToAuction()
	{
		Saves.Enter("garaz");
		return World.Use("Wall/Auction", "wait 2");
	}

	[Fact]
	public void WinACarSendItToTheParkingAndLeave()
	{
		World.Fresh();
		Saves.Profile(100000, 10000, 8);
		GoToAuction();
		Host.Run("wait 6");
		Assert.Equal("AuctionRoom", Application.loadedLevelName);
		string first = Host.Screen();
		Assert.Contains("GUI/StartingBid: ", first);
		Assert.Contains("Cars left", first);
		// Skip the first car: the next one comes.
		Assert.StartsWith("clicked", Host.Run("click GUI/NextCar"));
		Host.Run("wait 8");
		// Money above the current bid but short of the next one: no bid.
		GlobalData.money = int.Parse(Host.Screen().Split("GUI/CurrentBid: ")[1].Split('$')[0]) + 100;
		Host.Run("frames 1");
		Assert.StartsWith("refused", Host.Run("click GUI/Bid"));
		// Money is reset here so the saved total checked below is exactly 100000 minus the winning
		// bid.
		GlobalData.money = 100000;
		// Bid until the other bidder gives up and the car is sold to the player.
		for (int i = 0; i < 100 && !Host.Screen().Contains("SOLD"); i++)
		{
			// Each pass bids and waits half a second. The loop ends once SOLD shows or after 100
			// passes.
			Host.Run("click GUI/Bid");
			Host.Run("wait 0.5");
		}
		string sold = Host.Screen();
		Assert.Contains("GUI/Destination/Question", sold);
		int bid = int.Parse(sold.Split("GUI/CurrentBid: ")[1].Split('$')[0]);
		Host.Run("click GUI/Destination/Parking");
		Host.Run("wait 1");
		Assert.True(Saves.Exists("parking0"));
		Assert.Equal(100000 - bid, ES2.Load<int>("profile0/global?tag=money"));
		Assert.Equal(1, ES2.Load<int>("profile0/global?tag=Stats_CarsOwned"));
		Host.Run("click GUI/Quit");
		Host.Run("wait 4");
		Assert.Equal("garaz", Application.loadedLevelName);
		Assert.Contains("GUI/Stats/Money: " + (100000 - bid) + " $", Host.Screen());
	}

	[Fact]
	public void RefusedWithoutTheParkingOrAFreePlace()
	{
		World.Fresh();
		Saves.Profile(100000, 10000);
		Assert.Contains("question: You need the parking lot first.", GoToAuction());
		Assert.Equal("garaz", Application.loadedLevelName);

		World.Fresh();
		Saves.Profile(100000, 10000, 8);
		// Twelve parking places plus three car setups are filled so no free place remains.
		for (int i = 0; i < 12; i++) Saves.Car("parking" + i, "car_RinoPiccolo", 10);
		for (int i = 0; i < 3; i++) Saves.Car("#CarSetup" + (i + 1), "car_RinoPiccolo", i);
		Assert.Contains("question: No free place in the garage or on the parking lot.", GoToAuction());
		Host.Run("wait 3");
		Assert.Equal("garaz", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutTheDlcsNoDlcCarComesUp()
	{
		World.Fresh();
		Saves.Profile(100000, 10000, 8);
		GoToAuction();
		string[] dlc = { "Kaszlak", "Sakura GT20", "Delray Custom", "Salem Spectre Fastback", "Bolthorn Grand Mojave", "Castor Earthquake" };
		// Skip each car as soon as the bidding opens, until the last one.
		var names = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 150; i++)
		{
			Host.Run("click GUI/NextCar");
			Host.Run("wait 1");
			string screen = Host.Screen();
			// The added newline makes the last line end like the others, so a name matches only as
			// a whole line.
			foreach (string name in dlc) Assert.DoesNotContain("GUI/CarName: " + name + "\n", screen + "\n");
			string car = screen.Split("GUI/CarName: ")[1].Split('\n')[0];
			// A car stays on screen over several passes, so only a change of name is recorded.
			if (names.Count == 0 || names[names.Count - 1] != car) names.Add(car);
		}
		Assert.Contains("Cars left: 0", Host.Screen());
		Assert.True(names.Count >= 5, string.Join(", ", names));
	}
}
