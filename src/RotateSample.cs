/*
 * Uses iTween to rotate this object a quarter turn about x at a linear rate, repeating in a loop.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	
	void Start(){
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "linear", "loopType", "loop", "delay", .4));
	}
}
