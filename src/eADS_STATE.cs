/*
 * Lists the places an ad can be asked for, with None (no ad) as zero.
 */
using UnityEngine;

public enum eADS_STATE
{
	None,
	GamePlay,
	LevelComplete,
	Menu,
	LevelFailed,
	StartAdLoading
}
