/*
 * On start, iTween moves the object linearly to x = -330 over 40 seconds, then jumps back and
 * repeats forever.
 */
using UnityEngine;

public class MoonMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
        iTween.MoveTo(gameObject, iTween.Hash("x", -330, "easeType", "linear", "loopType", "loop", "time", 40));
    }
}
