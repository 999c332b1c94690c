using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour
{

	public static string _dailyBonusStrin = "CheckDailyBonus";
	public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
	public static string _dailyBonusClaimed = "IsDailyBonusClaimed";

	// Use this for initialization
	void Awake ()
	{
		if (!PlayerPrefs.HasKey (_dailyBonusStrin)) {
			isDailyBonusAvaliable = true;
			PlayerPrefs.SetString (_dailyBonusStrin, DateTime.Today.ToString ());
			PlayerPrefs.SetInt (_dailyBonusDaysCount, 1);
			PlayerPrefs.SetInt (_dailyBonusClaimed, 0);
		} else {

			DateTime todayDate = DateTime.Today;
			DateTime yesterDate = DateTime.Parse (PlayerPrefs.GetString (_dailyBonusStrin));

			TimeSpan _diff = todayDate - yesterDate;
			int dayCount = PlayerPrefs.GetInt (_dailyBonusDaysCount);
			if (_diff.TotalDays == 1 && PlayerPrefs.GetInt (_dailyBonusClaimed) == 1) {
				dayCount++;
				isDailyBonusAvaliable = true;
				PlayerPrefs.SetInt (_dailyBonusClaimed, 0);
			} else if (_diff.TotalDays <= 0) {
				if (PlayerPrefs.GetInt (_dailyBonusClaimed) == 0) {
					isDailyBonusAvaliable = true;
				} else {
					isDailyBonusAvaliable = false;
				}
			} else {
				PlayerPrefs.SetInt (_dailyBonusClaimed, 0);
				dayCount = 1;
				isDailyBonusAvaliable = true;
			}
			PlayerPrefs.SetString (_dailyBonusStrin, todayDate.ToString ());
			PlayerPrefs.SetInt (_dailyBonusDaysCount, dayCount);
		}
	}

	public static bool isDailyBonusAvaliable;
}
