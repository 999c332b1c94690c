/*
 * Lists the cat's animation states, with None as zero and the default.
 */
using UnityEngine;

public enum e_CAT_ANIMATION_TYPE
{
	None,
	Idle,
	Walk_Front,
	Walk_Back,
	Run,
	Attack,
	Eat,
	Sit,
	Jump,
	ScratchPole,
	ScratchPoleStand,
	Sad,
	Happy,
	Bath,
	Smell,
	CAT_ANIM_WOUNDED,
	CATANIM_SWIM_TYPE,
	CATANIM_WSING_TYPE,
	CATANIM_FRIDGE_TYPE,
}
