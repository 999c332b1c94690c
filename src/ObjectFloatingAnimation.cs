/*
 * Makes an object sway without end by tilting it back and forth around its local x and z axes.
 */
using UnityEngine;

public class ObjectFloatingAnimation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		FloatingAnimation ();
	}
	
	void FloatingAnimation ()
	{
		// The integer overload excludes 10, so each object tilts by 5 to 9 degrees. For example, 7
		// swings the object to (7, y, -7) and back every 2 seconds.
		float randomVal = Random.Range (5, 10);

		iTween.RotateTo (gameObject, iTween.Hash ("x", randomVal, "z", -randomVal, "time", 2f, "looptype", iTween.LoopType.pingPong, "islocal", true, "easetype", iTween.EaseType.linear));

	}
}
