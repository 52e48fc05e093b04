/*
 * Runs one spider enemy. Enabling it restores 125 health and restarts its animation, each hit
 * subtracts damage and plays a hit reaction, and reaching zero destroys it for 350 points.
 */
using UnityEngine;

public class spinInfo : MonoBehaviour {

	public int health = 125;
	public GameObject spin_obj;
	public GameObject slijm_obj;
	public GameObject druppel_obj;
	public float speed = 1f;
	public string type = "swing";
	public Animator spinHit;
	public Animation animations;
	public float delay;
	public Transform exp_pos;


	public void resetAnim(){
		
		spin_obj.SetActive(true);
		CancelInvoke("resumeFly");
		animations[type].time = delay;
		animations[type].speed = speed;
		animations.Play(type);
		health = 125;

		// The idle type shows both slime and drop, spit shows only the drop, and every other type
		// hides both.
		if(type == "idle"){
			slijm_obj.SetActive(true);
			druppel_obj.SetActive(true);
		}else if(type == "spit"){
			slijm_obj.SetActive(false);
			druppel_obj.SetActive(true);
		}else{
			slijm_obj.SetActive(false);
			druppel_obj.SetActive(false);
		}
	}

	void OnEnable() {
	    resetAnim();
	}

	public void hitSpin(int damage){

		health -= damage;
		// Restarts the hit state from its beginning on any layer, so rapid hits each replay it.
		spinHit.Play("hit", -1, 0f);
		shakeManager.Shake(0.05f, 0.05f);

		// With 50 damage per hit, health goes 75, 25, then -25, and that third hit destroys the
		// spider.
		if(health <= 0){
			destroySpin();
		}
	}

	public void destroySpin(){

		shakeManager.Shake(0.2f, 0.2f);
		gameController.ggc.sc.playSound(SoundId.metal_boom);
		gameController.ggc.pc.spawnExplosion(exp_pos.position);
		gameController.ggc.increaseScore(350, exp_pos, "score");
		gameController.ggc.destroyEnemy("spider");
		spin_obj.SetActive(false);
		druppel_obj.SetActive(false);
	}
}
