/*
 * Groups option lists whose explicit numbers are kept as written rather than counted from zero, so
 * code matching these values must use the stated numbers.
 */
namespace Prime31
{
	public enum GPGSnapshotConflictPolicy
	{
		/// <summary>
		/// Numbering starts at 2, so zero names no member.
		/// </summary>
		LastKnownGood = 2,
		MostRecentlyModified = 3
	}


	public enum GPGQuestState
	{
		Upcoming,
		Open,
		Accepted,
		Completed,
		Expired,
		Failed
	}


	public enum GPGQuestMilestoneState
	{
		NotCompleted,
		CompletedNotClaimed,
		Claimed
	}


	public enum GPGToastPlacement
	{
		Top,
		Bottom,
		Center
	}


	public enum GPGLeaderboardTimeScope
	{
		Unknown = -1,
		/// <summary>
		/// Later members count on from Today, so ThisWeek is 2 and AllTime is 3.
		/// </summary>
		Today = 1,
		ThisWeek,
		AllTime
	}


	public enum GPGRoomUpdateStatus
	{
		/// <summary>
		/// Values are not in numeric order; each keeps its written number, for example
		/// STATUS_INTERNAL_ERROR is 1.
		/// </summary>
		STATUS_OK = 0,
		STATUS_CLIENT_RECONNECT_REQUIRED = 2,
		STATUS_REAL_TIME_CONNECTION_FAILED = 7000,
		STATUS_MULTIPLAYER_DISABLED = 6003,
		STATUS_INTERNAL_ERROR = 1,
		STATUS_IOS_DOESNT_HAVE_THIS = 666
	}
}
