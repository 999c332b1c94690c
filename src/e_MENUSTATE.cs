/*
 * Lists menu screens; None is zero, so a fresh field starts at None.
 */
using UnityEngine;

public enum e_MENUSTATE
{
	None,
	Menu,
	Settings,
	Store,
	DailyBonus,
	Exit,
	LevelSelection,
	WorldSelection,
	CatSelection,
	Offers
}
