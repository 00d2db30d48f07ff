/*
 * Uses iTween to move this object one unit toward negative x and back, endlessly.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {
	
	void Start () {
		iTween.MoveBy(gameObject, iTween.Hash("x", -1, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
