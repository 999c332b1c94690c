/*
 * Phases of a touch on a touch control, passed with the "always" events.
 */
using UnityEngine;

namespace TouchControlsKit
{
	public enum TCKTouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}
}
