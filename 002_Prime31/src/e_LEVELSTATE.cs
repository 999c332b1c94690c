/*
 * Lists level goal kinds, counting up from None at zero in declared order.
 */
using UnityEngine;

public enum e_LEVELSTATE
{
	None,
	Eat_Food,
	ScratchPole,
	WashingMachine,
	Score,
	HitTarget,
	FindEnemy,
	CollectCoins,
	EATFOOD_WITHOUTCAUGHTDOG,
	SwimmingPool,
	RotatingWheel, 
	FEED_CAT,
	OPEN_FRIDGE,
}
