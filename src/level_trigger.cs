/*
 * Keeps a levelContainer reference; its trigger handler has no body, so entering the collider does
 * nothing here.
 */
using UnityEngine;

public class level_trigger : MonoBehaviour {

	public levelContainer lc;

	void OnTriggerEnter(Collider other) {
	}

}
