/*
 * Lists the button actions the game hands to ExternalInterfaceHandler, with None as zero.
 */
using UnityEngine;

public enum eBUTTON_CALL_STATE
{
	None,
	FirstTimeSignIn,
	SignIn,
	SignOut,
	Rateit,
	ShowAchievement,
	ShowLeaderboard,
	Share,
	FBConnect,
	Share_Content,
	FBShare,
	MoreGames,
	PromoCode,
	FeedBack,
	FBLike,
	ShowGPlus,
	HideGPlus,
	ShowAds,
	Exit,
	SubmitScore,
	SubmitAchievement,
	RemoveAds,
	UnlockAllLevels,
	UnlockAllCats,
	UnlockAllLevels_Cats,
	CoinPack1,
	CoinPack2,
	CoinPack3,
	CoinPack4,
	CoinPack5,
	CoinPack6,
	UnlockCats_Native,
	UnlockLevels_Native,
	Rate_Native,
	Share_Native
}
