using System;

/// <summary>
/// One entry of GlobalData.CarsData: the car's config file name (Datacars/&lt;file&gt;.txt) and the
/// name shown to the player.
/// </summary>
[Serializable]
public class _carsData
{
	public string file;
	public string name;
}
