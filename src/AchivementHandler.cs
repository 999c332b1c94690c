/*
 * Submits game achievements by passing an eACHIEVEMENTS_STATE value to ExternalInterfaceHandler
 * under eBUTTON_CALL_STATE.SubmitAchievement. Some methods submit every time they are called.
 * Others first read a PlayerPrefs counter or the saved unlocked-cat string, and submit only once a
 * threshold is met, so callers can invoke them after any progress update. Awake sets the shared
 * Instance, and Start keeps the object alive across scene loads.
 */
using UnityEngine;

public class AchivementHandler : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake; other scripts reach the handler through this without holding a reference.
	/// </summary>
	public static AchivementHandler Instance;

	void Awake ()
	{
		Instance = this;
	}


	// Use this for initialization
	void Start ()
	{

		DontDestroyOnLoad (gameObject);


	}

	public void Unlock2ndCat ()
	{

		// The saved string holds one character per cat, and index 1 is the second cat; "1" there
		// means unlocked. Substring needs at least two characters in the saved string.
		if (PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails).Substring (1, 1) == "1") {

			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.Unlock2ndCat, eADS_STATE.None);

		}

	}

	public void UnlockAllCats ()
	{
		// This is an exact match against ten "1" characters, so a string of any other length or
		// content does not submit.
		if (PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails) == "1111111111") {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.UnlockAllCats, eADS_STATE.None);

		}

	}

	public void DecorateAnyCat ()
	{

		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.DecorateAnyCat, eADS_STATE.None);

	}

	public void Collect500Coins ()
	{
		// Counter thresholds are checked with >=, so calls made after passing a threshold still
		// submit.
		if (PlayerPrefs.GetInt ("Cat_CoinsAchievements") >= 500) {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.Collect500CoinsInGames, eADS_STATE.None);

		}


	}
	// when 3 star
	public void LevelsWith3Star ()
	{
		// The saved stars total must reach 120 before the three-star achievement is sent.
		if (PlayerPrefs.GetInt (StaticVariables._sStarsInGame) >= 120) {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.AllLevelsWith3Star, eADS_STATE.None);

		}


	}

	public void SwimOnce ()
	{
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.Swim, eADS_STATE.None);

	}

	public void TvSet ()
	{
		// The TV counter needs 15, the wheel counter 10 and the car counter 5.
		if (PlayerPrefs.GetInt ("Cat_TVAchievements") >= 15) {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.Tv_15, eADS_STATE.None);

		}

	}

	public void RotatingWheel ()
	{
		if (PlayerPrefs.GetInt ("Cat_WheelAchievements") >= 10) {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.RotatingWheel_10, eADS_STATE.None);

		}


	}

	public void HitByCar ()
	{
		if (PlayerPrefs.GetInt ("Cat_CarAchievements") >= 5) {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.HitByCar_5, eADS_STATE.None);

		}

	}

	public void Continuous3Days ()
	{

		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, eACHIEVEMENTS_STATE.Continuos3Days, eADS_STATE.None);

	}


}
