/*
 * Fires a cannon on a repeating timer, cycling through a pool of bullet objects. startShooting
 * fires the first shot. While the game is active, each shot schedules the next with Invoke and
 * starts a delayed effects coroutine; otherwise it stops. resetKogel, run on enable, cancels the
 * timer, restores both triggers and hides the bullets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class kanon : MonoBehaviour {

	public Animation anim;
	public GameObject[] kogels;
	public GameObject[] ballen;
	public int kid;
	public float shootTimer = 2f;
	public ParticleSystem sp;
	public Collider[] trigger;

	public void shootKogel(){

		anim["shoot"].time = 0f;
		anim["shoot"].speed = 1.5f;
		anim.Play("shoot");

		kogels[kid].SetActive(true);
		ballen[kid].SetActive(true);
		kogels[kid].GetComponent<Animation>()["shoot"].time = 0f;
		kogels[kid].GetComponent<Animation>()["shoot"].speed = 1.5f;
		kogels[kid].GetComponent<Animation>().Play("shoot");
		// Cycles the pool index: with three bullets, kid goes 0, 1, 2, then back to 0.
		kid ++;

		if(kid >= kogels.Length){
			kid = 0;
		}

		if(gameController.ggc.char_obj.gameActive && this.gameObject.activeSelf){

			tryNewKogel();
			StartCoroutine(showEffects());
		}else{

			stopShooting();
			StopAllCoroutines();
		}
	}

	public IEnumerator showEffects() {
    
		if(gameController.ggc.char_obj.gameActive){

			// Effects trail the shot by 0.4 seconds; the sound and shake play only if the game was
			// active when the coroutine started.
			yield return new WaitForSeconds(0.4f);
			sp.Play();
			gameController.ggc.sc.playSound(SoundId.cannon);
			shakeManager.Shake(0.025f, 0.1f);
				 
		}else{
			stopShooting();
			StopAllCoroutines();
		}
	 }


	public void startShooting(){
		shootKogel();
		trigger[0].enabled = false;
	}

	public void stopShooting(){
		CancelInvoke("shootKogel");
		trigger[1].enabled = false;
		trigger[0].enabled = true;
	}

	public void tryNewKogel(){

		if(gameController.ggc.char_obj.gameActive){
			// Invoke looks the method up by name, so renaming shootKogel breaks the firing loop.
			Invoke("shootKogel",shootTimer);
		}else{

			stopShooting();
			StopAllCoroutines();
		}
	}

	public void resetKogel(){

		CancelInvoke("shootKogel");
		trigger[0].enabled = true;
		trigger[1].enabled = true;

		kid = 0;

		for(int a = 0; a < kogels.Length; a++){
			kogels[a].SetActive(false);
		}
	}

	void OnEnable() {
	    resetKogel();
	}
}
