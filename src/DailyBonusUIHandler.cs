/*
 * Runs the daily-bonus popup. It highlights the button for the current streak day and writes the
 * reward text. On claim it adds coins to the saved total, marks the bonus claimed, and closes
 * through MenuPopUpEffects and MenuPageHandler. Rewards are 100, 250, 500 and 750 coins, then 1000
 * from day 5 onward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyBonusUIHandler : MonoBehaviour
{

	public Image[] _TodayButton;

	public Text _ClaimBonusTimer;
	DateTime _today;
	DateTime _NextClaimDay;

	// Use this for initialization
	void Start ()
	{

		_today = System.DateTime.Today;
		_NextClaimDay = System.DateTime.Today.AddHours (24);
		setDataBasedOnSelected ();

	}
	
	// Update is called once per frame
	void Update ()
	{

	}



	public void setDataBasedOnSelected ()
	{

		int selectedDay = PlayerPrefs.GetInt (DailyBonusScript._dailyBonusDaysCount);
		// For display the streak is clamped to 5, then made zero-based, so a streak of 7
		// highlights index 4; _TodayButton needs at least five entries.
		if (selectedDay > 5)
			selectedDay = 5;
		for (int t = 0; t < _TodayButton.Length; t++) {
			_TodayButton [t].enabled = false;
			// Each button's first child is its highlight marker; all are cleared before one is
			// turned on.
			_TodayButton [t].transform.GetChild (0).gameObject.SetActive (false);
		}

		selectedDay -= 1;
		if (selectedDay < 0) {
			selectedDay = 0;
		}

		if (DailyBonusScript.isDailyBonusAvailable && PlayerPrefs.GetInt (DailyBonusScript._dailyBonusClaimed) == 0) {
			_TodayButton [selectedDay].enabled = true;
			_TodayButton [selectedDay].transform.GetChild (0).gameObject.SetActive (true);

		} else {
			_TodayButton [selectedDay].enabled = true;
			_TodayButton [selectedDay].transform.GetChild (0).gameObject.SetActive (true);
		}



		if (_ClaimBonusTimer) {
			int _totalBonusCoin = 0;
			switch (selectedDay + 1) {
			case 1:
				{
					_totalBonusCoin += 100;
				}
				break;
			case 2:
				{
					_totalBonusCoin += 250;
				}
				break;
			case 3:
				{
					_totalBonusCoin += 500;
					// Showing day 3 submits the three-day achievement when the achievement handler
					// exists.
					if (AchivementHandler.Instance) {
						AchivementHandler.Instance.Continuous3Days ();
					}
				}
				break;
			case 4:
				{
					_totalBonusCoin += 750;
				}
				break;
			case 5:
				{
					_totalBonusCoin += 1000;
				}
				break;
			case 6:
				{
					_totalBonusCoin += 1000;
				}
				break;
			}
			_ClaimBonusTimer.text = "Congratulations! You got " + _totalBonusCoin + " coins for free today.";
		}
	}

	public void OnClaimClick ()
	{
		StaticVariables.mMenuState = e_MENUSTATE.None;

		// Coins are credited 0.65 s later; mMenuState stays None until the popup closes.
		Invoke ("CheckDailyBonus", 0.65f);
	}

	void CheckDailyBonus ()
	{
		
		int _totalCoins = PlayerPrefs.GetInt (StaticVariables._sTotalCoins);
		int selectedDay = PlayerPrefs.GetInt (DailyBonusScript._dailyBonusDaysCount);
		// Here the streak is clamped to 6, while the display clamps to 5; both paths pay 1000.
		// Example: a streak of 9 becomes case 6, worth +1000.
		if (selectedDay > 6) {
			selectedDay = 6;
		}
		switch (selectedDay) {
		case 1:
			{
				_totalCoins += 100;
			}
			break;
		case 2:
			{
				_totalCoins += 250;
			}
			break;
		case 3:
			{
				_totalCoins += 500;
			}
			break;
		case 4:
			{
				_totalCoins += 750;
			}
			break;
		case 5:
			{
				_totalCoins += 1000;
			}
			break;
		case 6:
			{
				_totalCoins += 1000;
			}
			break;
		}

		PlayerPrefs.SetInt (StaticVariables._sTotalCoins, _totalCoins);
		// With the claimed flag set, the next same-day launch reports no bonus, and a next-day
		// launch extends the streak.
		PlayerPrefs.SetInt (DailyBonusScript._dailyBonusClaimed, 1);
		OnCloseClick ();


	}

	public void OnCloseClick ()
	{
		// A MenuPopUpEffects component must be on the same object.
		StartCoroutine (gameObject.GetComponent<MenuPopUpEffects> ().OnExitAnimation ());

		StaticVariables.mMenuState = e_MENUSTATE.Menu;
		MenuPageHandler.Instance.onDailyBonusClaim ();
	}
}
