/*
 * What an Inspector and a scene file do in Unity: small helpers the scene builders use to create
 * objects, UI and placeholder art. They hold no game rule.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
	// A GameObject under parent (null: a root), active or not.
	public static GameObject Obj (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent, false);
		if (!active)
			go.SetActive (false);
		return go;
	}

	// A child object carrying one component.
	public static T Child<T> (Transform parent, string name, bool active = true) where T : Component
	{
		return Obj (name, parent, active).AddComponent<T> ();
	}

	// A button named by the string it sends: Image + Button + ButtonClickAnimation.
	public static GameObject Button (Transform parent, string name, UnityAction onClick, bool active = true)
	{
		GameObject go = Obj (name, parent, active);
		go.AddComponent<Image> ().sprite = Sprite (name);
		go.AddComponent<Button> ().onClick.AddListener (onClick);
		go.AddComponent<ButtonClickAnimation> ();
		return go;
	}

	public static Text Text (Transform parent, string name, string text = "")
	{
		Text t = Child<Text> (parent, name);
		t.text = text;
		return t;
	}

	public static Image Image (Transform parent, string name, bool active = true)
	{
		Image i = Child<Image> (parent, name, active);
		i.sprite = Sprite (name);
		return i;
	}

	// Blank placeholders for art and sound.
	public static Sprite Sprite (string name)
	{
		return new Sprite { name = name };
	}

	public static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	public static Sprite[] Sprites (string name, int count)
	{
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++)
			s [i] = Sprite (name + (i + 1));
		return s;
	}

	public static GameObject[] Objs (string name, Transform parent, int count, bool active = true)
	{
		GameObject[] o = new GameObject[count];
		for (int i = 0; i < count; i++)
			o [i] = Obj (name + (i + 1), parent, active);
		return o;
	}
}
