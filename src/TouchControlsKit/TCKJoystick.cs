/*
 * On-screen joystick: a press and drag set the Horizontal and Vertical axes from the finger's
 * offset to where it went down, divided by radius and kept inside the unit circle; release zeroes them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TouchControlsKit
{
	public class TCKJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
	{
		public static TCKJoystick Instance;
		public float radius = 100f;
		private Axis horizontalAxis = new Axis ("Horizontal");
		private Axis verticalAxis = new Axis ("Vertical");

		public float mf_HorizontalVal { get { return horizontalAxis.value; } }
		public float mf_VerticalVal { get { return verticalAxis.value; } }

		void Awake ()
		{
			Instance = this;
		}

		// A hidden joystick lets go, so the cat does not keep walking when the controls come back.
		void OnDisable ()
		{
			SetAxes (Vector2.zero);
		}

		public void OnPointerDown (PointerEventData eventData)
		{
			OnDrag (eventData);
		}

		public void OnDrag (PointerEventData eventData)
		{
			SetAxes (Vector2.ClampMagnitude ((eventData.position - eventData.pressPosition) / radius, 1f));
		}

		public void OnPointerUp (PointerEventData eventData)
		{
			SetAxes (Vector2.zero);
		}

		void SetAxes (Vector2 _val)
		{
			horizontalAxis.SetValue (_val.x);
			verticalAxis.SetValue (_val.y);
		}
	}
}
