/*
 * Declares a serializable enumeration of eighteen modes; the values are implicit, so inserting or
 * reordering members shifts every later member's integer value.
 */
using System;

[System.Serializable]
public enum gameMode {
	Garage,
	PartUnMount,
	PartMount,
	Computer,
	ComputerChiptune,
	Interior,
	PartSelect,
	PartSelectMount,
	GarageQuickMenu,
	None,
	HoldMode,
	OrderForm,
	ExamineCondition,
	PathTest,
	ChipTune,
	GarageAssemble,
	PaintShop,
	PhotoMode,
}
