/*
 * Tags scene objects by kind, numbered from zero in declared order, so inserting a member shifts
 * every later value that Unity has stored as a number.
 */
using UnityEngine;

public enum e_OBJECT_TYPE
{
	none,
	MilkBowl,
	FoodBowl,
	FlowerPot,
	ScratchPole,
	TrayFallDown,
	Books,
	TV,
	Computer,
	Chair,
	Speakers,
	Pot,
	Vessels,
	Bottles,
	Light,
	Pillows,
	BathTub,
	Remote,
	SwimmingPool,
	Ball,
	Bricks,
	RotatingWheel,
	OutSide_MudPot,
	SwimmingTube,
	OutSide_FlowerPot,
	Outside_Pot,
	Bag,
	CreamBox,
	ChipsPack,
	WineGlass,
	BiCycles,
	Barricade,
	PoliceCone,
	MailBox,
	WAshingMachine
}
