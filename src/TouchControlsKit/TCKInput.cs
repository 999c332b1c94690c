/*
 * Touch control input: GetButtonDown is true during the frame in which the named button was pressed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TouchControlsKit
{
	public static class TCKInput
	{
		private static Dictionary<string, int> pressedFrames = new Dictionary<string, int> ();

		internal static void SetButtonDown (string name)
		{
			pressedFrames [name] = Time.frameCount;
		}

		public static bool GetButtonDown (string name)
		{
			int frame;
			return pressedFrames.TryGetValue (name, out frame) && frame == Time.frameCount;
		}
	}
}
