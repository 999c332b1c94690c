/*
 * Play Games ids: the ten achievements (in eACHIEVEMENTS_STATE order) and the leaderboard.
 */
using UnityEngine;

public static class GSConfig
{
	/// <summary>
	/// ACH_n belongs to the eACHIEVEMENTS_STATE value n; for example, ACH_6 belongs to Swim. None,
	/// at zero, has no id.
	/// </summary>
	public const string ACH_1 = "ach_unlock_2nd_cat";
	public const string ACH_2 = "ach_unlock_all_cats";
	public const string ACH_3 = "ach_decorate_any_cat";
	public const string ACH_4 = "ach_collect_500_coins";
	public const string ACH_5 = "ach_all_levels_3_stars";
	public const string ACH_6 = "ach_swim";
	public const string ACH_7 = "ach_tv_15";
	public const string ACH_8 = "ach_rotating_wheel_10";
	public const string ACH_9 = "ach_hit_by_car_5";
	public const string ACH_10 = "ach_continuous_3_days";
	/// <summary>
	/// The single leaderboard id stands apart from the achievement numbering.
	/// </summary>
	public const string LeaderBoardID = "leaderboard_high_score";
}
