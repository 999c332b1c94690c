/*
 * Spins the object about its own Y axis at _fRotateSpeed degrees per second.
 */
using UnityEngine;

public class RotateGameobject : MonoBehaviour {
	public float _fRotateSpeed = 1f;
	void Update () {
	
		transform.Rotate (0, _fRotateSpeed * Time.deltaTime, 0);
	}
}
