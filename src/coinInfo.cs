/*
 * Coin behaviour: collecting it disables its trigger and cross-fades to the collect animation,
 * while enabling or disabling the object restores the trigger and the idle animation.
 */
using UnityEngine;

public partial class coinInfo : MonoBehaviour {

	public int value = 1;
	public Animation coinAnim;
	public Collider trigger;

	public void collectCoin() {
		trigger.enabled = false;
		coinAnim.CrossFade ("collect");
		this.anim.enabled = false;
		this.orb.SetActive(false);
		this.activateCoin();
		this.emit.Emit(10);
	}

	public void resetCoin() {
		trigger.enabled = true;
		coinAnim.Play ("idle");
	}

	void OnEnable() {
		resetCoin ();
	}

	void OnDisable() {
		resetCoin ();
		trigger.enabled = true;
	}
}
