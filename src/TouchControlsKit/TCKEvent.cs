/*
 * Serializable UnityEvent types for Inspector binding: plain actions, touch-phase actions,
 * two-float axes, and axes with phase.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TouchControlsKit
{	
	[System.Serializable] public class ActionEvent : UnityEvent {}
	
	[System.Serializable] public class AlwaysActionEvent : UnityEvent<TCKTouchPhase> {}
	
	[System.Serializable] public class AxesEvent : UnityEvent<float, float> {}

	[System.Serializable] public class AlwaysAxesEvent : UnityEvent<float, float, TCKTouchPhase> {}	
}
