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
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);
	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2> (T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase
	{
		internal List<Delegate> listeners = new List<Delegate> ();

		public void RemoveAllListeners () { listeners.Clear (); }
		public int GetPersistentEventCount () { return 0; }
		public int listenerCount { get { return listeners.Count; } }

		internal UnityEventBase Copy ()
		{
			UnityEventBase e = (UnityEventBase)Activator.CreateInstance (GetType ());
			e.listeners.AddRange (listeners);
			return e;
		}
		protected void Add (Delegate d) { listeners.Add (d); }
		protected void Remove (Delegate d) { listeners.Remove (d); }
		protected IEnumerable<T> Each<T> () { return listeners.OfType<T> ().ToList (); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { Add (call); }
		public void RemoveListener (UnityAction call) { Remove (call); }
		public void Invoke () { foreach (UnityAction a in Each<UnityAction> ()) a (); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call) { Add (call); }
		public void RemoveListener (UnityAction<T0> call) { Remove (call); }
		public void Invoke (T0 a0) { foreach (UnityAction<T0> a in Each<UnityAction<T0>> ()) a (a0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener (UnityAction<T0, T1> call) { Add (call); }
		public void RemoveListener (UnityAction<T0, T1> call) { Remove (call); }
		public void Invoke (T0 a0, T1 a1) { foreach (UnityAction<T0, T1> a in Each<UnityAction<T0, T1>> ()) a (a0, a1); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener (UnityAction<T0, T1, T2> call) { Add (call); }
		public void RemoveListener (UnityAction<T0, T1, T2> call) { Remove (call); }
		public void Invoke (T0 a0, T1 a1, T2 a2) { foreach (UnityAction<T0, T1, T2> a in Each<UnityAction<T0, T1, T2>> ()) a (a0, a1, a2); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;
	}

	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }
		public BaseEventData () { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }

		public Vector2 position, pressPosition, delta;
		public int pointerId, clickCount;
		public InputButton button;
		public GameObject pointerPress, pointerDrag;

		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }
		public PointerEventData () { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter (PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		public Sprite sprite, overrideSprite;
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public float fillAmount = 1;
		public bool preserveAspect, fillClockwise = true;
		public Material material;
		public void SetNativeSize () { }
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public bool IsInteractable () { return interactable; }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}
