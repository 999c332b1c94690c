/*
 * Lists top-level play states, with None as zero so unset fields read None.
 */
using UnityEngine;

public enum e_GAME_STATE
{
	None,
	GamePlay,
	Pause,
	CameraEffects,
	ExitLevel,
	ShareContent,
	LevelComplete,
	LevelFailed,
	SkipLevel,
	ExtraTime,
	Missions,
	DogCameraEffects,
	Share,
	Rate,
	ExitGame,
	Instruction,
	FeedingCat,
	GAME_STATE_OBJFALL
}
