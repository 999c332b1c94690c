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
	FRAME_AND_PAINTING_COUNT,
	BOUNCING_COUNT,
	CAT_TOY_COUNT,
	ACCURACY_COUNT,
	COIN_LEFTOVER_COUNT,
	COLLIDE,
	BOUNCING,
}
