/*
 * Loads cars through CarLoader in a fresh world and checks the result. Each test resets the world
 * with World.Fresh, creates a loader on a new GameObject, and starts loading in one of two ways:
 * it runs the LoadCar or LoadCarFromFile coroutine, or it sets loadOnStart so that the loader
 * starts by itself. It then advances the host a set number of frames before asserting.
 */
using UnityEngine;
using Xunit;

/// <summary>A car built by CarLoader from its config, model scene and prefabs, and its save.</summary>
public class CarTests
{
	static CarLoader NewLoader(string name)
	{
		CarLoader loader = (CarLoader)new GameObject(name).AddComponent(typeof(CarLoader));
		loader.addInteractiveObject = true;
		return loader;
	}

	static CarLoader LoadCar(string file)
	{
		CarLoader loader = NewLoader("#CarSetup1");
		loader.StartCoroutine(loader.LoadCar(file));
		// Five frames is the time the tests give the load coroutine before any assertion reads the
		// car.
		Host.Run("frames 5");
		return loader;
	}

	[Fact]
	public void LoadedCarHasItsNameAndPanels()
	{
		World.Fresh();
		CarLoader loader = LoadCar("car_RinoPiccolo");

		Assert.True(loader.IsCarLoaded());
		Assert.Equal("Rino Piccolo", loader.GetName());
		foreach (carPart part in loader.GetParts()) Assert.True(part.handle);
	}

	[Fact]
	public void CarLoadedOnStartIsPlacedOnceItExists()
	{
		World.Fresh();
		GameObject place = new GameObject("Place");
		place.transform.position = new Vector3(5, 0, 0);
		CarLoader loader = NewLoader("Loader");
		loader.carToLoad = "car_RinoPiccolo";
		loader.loadOnStart = true;
		loader.groundPosition = place.transform;
		Host.Run("frames 5");

		Assert.Equal(5f, loader.GetRootPosition().x);
		// The root is expected at the place's height plus the wheel radius less 0.1; with the
		// place at y 0 and a wheel radius r, y must be r - 0.1, to 4 decimals.
		Assert.Equal(loader.GetWheelRadius() - 0.1f, loader.GetRootPosition().y, 4);
	}

	[Fact]
	public void SaveAndReloadKeepMissingPanelsAndParts()
	{
		World.Fresh();
		CarLoader loader = LoadCar("car_BoltHellcat");
		loader.TakeOffCarPartFromSave(5);
		loader.FindPart("oil_filter").HideBySavegame();
		loader.FindPart("brake_disc").SetCondition(0.25f);
		loader.SaveCarToFile();

		CarLoader other = NewLoader("#CarSetup1");
		// Both loaders are named #CarSetup1, the same name passed here to LoadCarFromFile, so this
		// loader reads back what the first one saved.
		other.StartCoroutine(other.LoadCarFromFile("#CarSetup1"));
		Host.Run("frames 8");

		Assert.True(other.IsLoadedFromFile());
		Assert.True(other.GetCarPart(5).unmounted);
		Assert.Equal(24, other.GetCarPart(5).handle.layer);
		Assert.False(other.GetCarPart(0).unmounted);
		Assert.True(other.FindPart("oil_filter").IsUnmounted());
		Assert.Equal(0.25f, other.FindPart("brake_disc").GetCondition());
	}
}
