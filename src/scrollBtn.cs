/*
 * Holds a scroll id and a scrollMover reference; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrollBtn : MonoBehaviour {
	public int scroll_id;
	public scrollMover sm;

	void Start () {
	}
	
	void Update () {
	}
}
