/*
 * Stands in for the waypoint mover hoMove: once started (on Start, or by StartMove) it
 * moves its object from waypoint to waypoint at speed, facing where it goes, round and round, until
 * Stop; Pause holds it where it is and Resume goes on.
 */
using UnityEngine;

public class hoMove : MonoBehaviour {
	public Transform[] waypoints;
	public float speed = 5f;

	bool moving, paused;
	int next;

	void Start() {
		StartMove();
	}

	public void StartMove() {
		moving = true;
		paused = false;
		next = 0;
	}

	public void Stop() { moving = false; }
	public void Pause() { paused = true; }
	public void Resume() { paused = false; }

	void Update() {
		if (!moving || paused)
			return;
		Vector3 target = waypoints[next].position;
		if (target != transform.position)
			transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
			next = (next + 1) % waypoints.Length;
	}
}
