/*
 * Lists the achievements, with None as zero; the rest follow the order of GSConfig.ACH_1 to ACH_10.
 */
using UnityEngine;

public enum eACHIEVEMENTS_STATE
{
	None,
	Unlock2ndCat,
	UnlockAllCats,
	DecorateAnyCat,
	Collect500CoinsInGames,
	AllLevelsWith3Star,
	Swim,
	Tv_15,
	RotatingWheel_10,
	HitByCar_5,
	Continuos3Days
}
