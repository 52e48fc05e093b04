/*
 * Drives a statue in the boss fight that wakes when a bomb hits it. Enabling it resets it to a
 * frozen idle pose with its laser off. A bomb entering its trigger starts enableStatue, but only
 * while boss_fase is above 4 and the boss step is not moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class standbeeldInfo : MonoBehaviour {

	public string type = "swing";
	public Animation animations;
	public hhBoss bm;
	public GameObject laser;
	public bool active;

    public void resetAnim(){

    	laser.SetActive(false);
    	active = false;
    	animations["idle"].time = 0f;
		// Speed 0 holds the idle clip on its first frame.
		animations["idle"].speed = 0f;
		animations.Play("idle");
	}

	public void OnTriggerEnter(Collider other){

		if(other.gameObject.tag == "bomb" && bm.boss_fase > 4 && bm.currentStep != "moving"){
			StartCoroutine(enableStatue());
		}
	}

	IEnumerator enableStatue() {
    
		if(!active){
	        // The integer Range excludes 3, so rm is 0, 1 or 2. Only 0 picks slide and the rest
	        // pick fly, so slide comes up one time in three.
	        int rm = UnityEngine.Random.Range(0, 3);

			animations["spawn"].time = 0f;
			animations["spawn"].speed = 1f;
			animations.Play("spawn");
			laser.SetActive(true);
			gameController.ggc.sc.playSound(SoundId.rock);
			shakeManager.Shake(0.025f, 0.1f);

			yield return new WaitForSeconds(0.5f);

			if(rm == 0){
				type = "slide";
			}else if(rm == 0){
				type = "fly";
			}else{
				type = "fly";
			}

			animations[type].time = 0f;
			animations[type].speed = 1f;
			animations.CrossFade(type);

			active = true;
		}
	 }

	public void OnEnable() {
	    resetAnim();
	}
}
