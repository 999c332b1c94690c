/*
 * The gameplay mini map: one marker per level object, kept at the object's x/z offset from the
 * cat; a marker goes away when its object is used up or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapHandler : MonoBehaviour
{
	public static MapHandler Instance;
	public GameObject _markerTemplate;
	public float _fMapScale = 5.0f;
	private List<GameObject> _objects = new List<GameObject> ();
	private List<GameObject> _markers = new List<GameObject> ();

	void Awake ()
	{
		Instance = this;
	}

	void OnEnable ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	void OnDisable ()
	{
		if (Instance) {
			Instance = null;
		}
	}

	public void InitializeMapDatas (GameObject[] _mapObjects)
	{
		foreach (GameObject _obj in _mapObjects) {
			GameObject _marker = Instantiate (_markerTemplate);
			_marker.transform.SetParent (transform, false);
			_marker.SetActive (true);
			_objects.Add (_obj);
			_markers.Add (_marker);
		}
	}

	public void CheckForDestroyedObjects (GameObject _obj)
	{
		int i = _objects.IndexOf (_obj);
		if (i >= 0) {
			RemoveMarker (i);
		}
	}

	void RemoveMarker (int i)
	{
		Destroy (_markers [i]);
		_markers.RemoveAt (i);
		_objects.RemoveAt (i);
	}

	void Update ()
	{
		for (int i = _markers.Count - 1; i >= 0; i--) {
			// Objects destroyed while the map was hidden lose their marker here.
			if (!_objects [i]) {
				RemoveMarker (i);
				continue;
			}
			Vector3 _offset = _objects [i].transform.position - CatController.Instance.transform.position;
			_markers [i].transform.localPosition = new Vector3 (_offset.x * _fMapScale, _offset.z * _fMapScale, 0.0f);
		}
	}
}
