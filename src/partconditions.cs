/*
 * Declares two serializable enumerations: direction, with seven members, and faults, with fifteen
 * members grouped by name prefix.
 */
using System;

[System.Serializable]
public enum direction {
	front,
	up,
	right,
	left,
	back,
	down,
	/// <summary>
	/// As the last member, none has the integer value six.
	/// </summary>
	none
};

[System.Serializable]
public enum faults {
	engineGeneral,
	enginePower,
	engineNoise,
	engineOil,
	engineFilters,
	engineTiming,
	engineDontStart,
	suspGeneral,
	suspControl,
	suspKnocking,
	brakesGeneral,
	exhaustGeneral,
	gearboxGeneral,
	gearboxUnit,
	gearboxClutch
};
