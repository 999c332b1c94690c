/*
 * Stand-in for the Unity engine: UnityEvent/UnityAction, the UI components (Text, Image, Button)
 * and the EventSystems pointer interfaces with PointerEventData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	/// <summary>
	/// Unity's event and UI types are reduced here to plain fields and listener lists; nothing
	/// raycasts or invokes Button.onClick by itself.
	/// </summary>
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> listeners = new List<Delegate> ();

		internal UnityEventBase Copy ()
		{
			UnityEventBase e = (UnityEventBase)Activator.CreateInstance (GetType ());
			e.listeners.AddRange (listeners);
			return e;
		}
		protected void Add (Delegate d) { listeners.Add (d); }
		protected IEnumerable<T> Each<T> () { return listeners.OfType<T> ().ToList (); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { Add (call); }
		public void Invoke () { foreach (UnityAction a in Each<UnityAction> ()) a (); }
	}

	/// <summary>
	/// In this stub the one-, two- and three-argument events have no AddListener or Invoke, unlike
	/// Unity's generic UnityEvent classes.
	/// </summary>
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase { }

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase { }

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase { }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour { }

	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position, pressPosition;

		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public bool IsInteractable () { return interactable; }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}
