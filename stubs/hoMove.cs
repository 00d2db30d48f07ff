// Stand-in for the hoMove waypoint mover: a small working replacement written from its callers.
// It moves its object forward at speed until Stop() is called.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public float speed;
	bool stopped;

	public void Stop() { stopped = true; }

	void Update() {
		if (!stopped) transform.position += transform.rotation * Vector3.forward * (speed * Time.deltaTime);
	}
}
