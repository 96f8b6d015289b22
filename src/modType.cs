/*
 * Declares a serializable enumeration of three kinds, with values fixed explicitly at zero through
 * two.
 */
using System;

[System.Serializable]
public enum modType {
	garageposters = 0,
	carModel = 1,
	mapMode = 2,
};
