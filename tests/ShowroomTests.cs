/*
 * Walks from the main menu into the showroom list, opens one car there and returns to the menu.
 * The loaded scene and the car loader's state are checked at each step.
 */
using UnityEngine;
using Xunit;

public class ShowroomTests
{
	[Fact]
	public void FromTheMenuOpenACarAndGoBack()
	{
		World.Fresh();
		// Clears any pending showroom car before the menu loads.
		GlobalData.loadShowroom = string.Empty;
		Host.Run("wait 14");
		Assert.StartsWith("clicked", Host.Run("click UI/Main/Showroom"));
		Host.Run("wait 1");
		string list = Host.Screen();
		Assert.Contains("ShowroomButton(Clone)/Label: Rino Piccolo", list);
		Assert.Contains("ShowroomButton(Clone)/Label: Royale GTR", list);
		// Per the asserts, this clone leads to the Katagiri Katsumoto.
		Host.Run("click UI/Showroom/Grid/ShowroomButton(Clone)#3");
		Host.Run("wait 4");
		Assert.Equal("ShowRoom", Application.loadedLevelName);
		Assert.Contains("GUI/CarName: Katagiri Katsumoto", Host.Screen());
		CarLoader car = ((ShowroomScript)Object.FindObjectOfType(typeof(ShowroomScript))).carLoader;
		Assert.True(car.IsCarLoaded());
		Assert.Equal("car_KatagiriKatsumoto", car.carToLoad);
		Host.Run("click GUI/Quit");
		Host.Run("wait 4");
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
