/*
 * A spike tyre hazard pushed toward negative z by impulses in FixedUpdate while push is set, until
 * its z velocity reaches maxSpeed. It is hidden once its local z passes -50. Every enable resets
 * health to 125, stops the tyre and returns it to its start position or to the local origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class spikeTyre : MonoBehaviour {
	public GameObject tyreObj;
	public float pushPower  = 1;
	public float maxSpeed  = -20;
	public Rigidbody rb;
	public Transform tyre;
	public bool push = false;
	public Vector3 startPos;
	public string type = "default";

	void Awake () {
		// Awake runs before OnEnable, so resetTyre already has this position on the first enable.
		startPos = tyre.localPosition;
	}

	public void pushTyre(){
		push = true;
	}

	public void resetPushTyre(){
		push = false;
		tyreObj.SetActive(true);
		tyreObj.GetComponent<tyreHealth>().health = 125;
		rb.velocity = new Vector3(0,0,0);

		if(type == "default"){
			tyre.localPosition = startPos;
		} else {
			tyre.localPosition = new Vector3(0,0,0);
		}

		push = true;
	}

	public void OnEnable() {
		resetTyre();
	}

	public void resetTyre () {
		push = false;
		tyreObj.SetActive(true);
		tyreObj.GetComponent<tyreHealth>().health = 125;
		rb.velocity = new Vector3(0,0,0);

		if(type == "default"){
			tyre.localPosition = startPos;
		} else {
			tyre.localPosition = new Vector3(0,0,0);
		}
	}

	void FixedUpdate () {
		if(push){
			if(rb.velocity.z>maxSpeed){
				// With forward along +z and pushPower 1, this adds an impulse of (0,0,-2).
				rb.AddForce(-pushPower*tyre.transform.forward+new Vector3(0,0,-pushPower),ForceMode.Impulse);
			}

			if(tyre.localPosition.z < -50){
				killTyre();
			}
		}
	}

	public void destroySpike(){
		gameController.ggc.sc.playSound(40);
		gameController.ggc.destroyEnemy("spike");
		gameController.ggc.increaseScore(250,tyre,"score");
		gameController.ggc.pc.spawnExplosion(tyre.position);
		tyreObj.SetActive(false);
	}

	public void killTyre () {
		tyreObj.SetActive(false);
		push = false;
	}

	public void stopSpike(){
		// push stays on, so later FixedUpdate steps resume pushing toward negative z.
		rb.velocity = new Vector3(0,0,10);
		shakeManager.Shake(0.1f, 0.1f);
	}
}
