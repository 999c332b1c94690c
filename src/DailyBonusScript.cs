/*
 * On Awake, compares today's date with the date saved in PlayerPrefs to maintain a daily streak
 * count and a claimed flag. It then sets the static isDailyBonusAvailable flag for the UI. On
 * first run the streak starts at 1, unclaimed.
 */
using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour
{

	public static string _dailyBonusDate = "CheckDailyBonus";
	public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
	public static string _dailyBonusClaimed = "IsDailyBonusClaimed";

	// Use this for initialization
	void Awake ()
	{
		if (!PlayerPrefs.HasKey (_dailyBonusDate)) {
			isDailyBonusAvailable = true;
			PlayerPrefs.SetString (_dailyBonusDate, DateTime.Today.ToString ());
			PlayerPrefs.SetInt (_dailyBonusDaysCount, 1);
			PlayerPrefs.SetInt (_dailyBonusClaimed, 0);
		} else {

			DateTime todayDate = DateTime.Today;
			DateTime lastBonusDate = DateTime.Parse (PlayerPrefs.GetString (_dailyBonusDate));

			TimeSpan _diff = todayDate - lastBonusDate;
			int dayCount = PlayerPrefs.GetInt (_dailyBonusDaysCount);
			// Exactly one day later with the last bonus claimed extends the streak. The same day,
			// or an earlier date, keeps availability tied to the claim flag. Any other gap resets
			// the streak to 1, including two or more days, or the next day while unclaimed.
			if (_diff.TotalDays == 1 && PlayerPrefs.GetInt (_dailyBonusClaimed) == 1) {
				dayCount++;
				isDailyBonusAvailable = true;
				PlayerPrefs.SetInt (_dailyBonusClaimed, 0);
			} else if (_diff.TotalDays <= 0) {
				if (PlayerPrefs.GetInt (_dailyBonusClaimed) == 0) {
					isDailyBonusAvailable = true;
				} else {
					isDailyBonusAvailable = false;
				}
			} else {
				PlayerPrefs.SetInt (_dailyBonusClaimed, 0);
				dayCount = 1;
				isDailyBonusAvailable = true;
			}
			// The saved date is overwritten on every launch, so later gaps are measured from the
			// last launch, not the last claim.
			PlayerPrefs.SetString (_dailyBonusDate, todayDate.ToString ());
			PlayerPrefs.SetInt (_dailyBonusDaysCount, dayCount);
		}
	}

	public static bool isDailyBonusAvailable;
}
