/*
 * finishLevel moves this object 50 units along world z, then asks the endless controller to spawn
 * the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class setTarget : MonoBehaviour {
	public Transform endTarget;
	public endlessController elc;
	public void finishLevel(){
		Vector3 startPos = transform.position;
		startPos.z+=50;
		transform.position = startPos;
		elc.spawnNextLevel();
	}
}
