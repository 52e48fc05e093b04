using UnityEngine;

/// <summary>
/// Coins are pooled with their sections, so enabling or disabling one always restores the idle,
/// collectable state.
/// </summary>
public class coinInfo : MonoBehaviour {

	public int value = 1;
	public Animation coinAnim;
	public Collider trigger;

	public void collectCoin() {
		trigger.enabled = false;
		coinAnim.CrossFade ("collect");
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
