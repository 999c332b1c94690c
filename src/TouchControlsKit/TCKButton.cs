/*
 * On-screen touch button: a press tells TCKInput that the button named identifier went down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TouchControlsKit
{
	public class TCKButton : MonoBehaviour, IPointerDownHandler
	{
		public string identifier;

		public void OnPointerDown (PointerEventData eventData)
		{
			TCKInput.SetButtonDown (identifier);
		}
	}
}
