using UnityEngine;
using System.Collections;

/// <summary>
/// The TNT counterpart of switchInfo. A row of switches lights up one at a time every 0.5 s.
/// Hitting the one marked correct sets off the TNT, which blows the blockade off the track; any
/// other hit is a dud and the blockade stays.
/// </summary>
public class tntSwitch : MonoBehaviour {
	public int correct_trigger;				//id of the trigger that sets off the tnt
	public SpriteRenderer[] switches;		//gameobjects of switches
	public Animator[] switchAnim;			//animator for switches
	public Sprite[] switchStates;			//sprites for switch
	public Collider[] triggers;				//colliders for switches
	public GameObject container;			//blockade, disabled when the tnt goes off
	public GameObject[] tnt;				//tnt charges, each blown up in turn
	public ParticleSystem[] smoke;

	//reset tnt switches on switch enable
	void OnEnable () {
		resetSwitch ();
	}
	void OnDisable () {
		resetSwitch ();
		// resetSwitch ends by scheduling the next cycle, so this cancel must come after it.
		CancelInvoke ("cycleSwitches");
		StopAllCoroutines ();
	}
	//reset switch
	public void resetSwitch () {
		CancelInvoke ("cycleSwitches");
		// Range with ints excludes 3, so the correct trigger is 0, 1 or 2, as in switchInfo.
		this.correct_trigger = Random.Range (0, 3);
		this.container.SetActive (true);
		for (int i = 0; i < this.tnt.Length; i++) {
			this.tnt [i].SetActive (true);
		}
		for (int i = 0; i < this.triggers.Length; i++) {
			this.triggers [i].enabled = true;
		}
		this.cycleSwitches ();
	}

	public int cs, old_cs;
	//loop for switches, enable/disable next switch
	public void cycleSwitches () {
		CancelInvoke ("cycleSwitches");
		if (gameController.ggc.char_obj.gameActive)
			this.switchAnim [this.old_cs].Play ("hide");
		if (this.cs == this.correct_trigger) {
			this.switches [this.cs].sprite = this.switchStates [1];
		} else {
			this.switches [this.cs].sprite = this.switchStates [0];
		}
		if (gameController.ggc.char_obj.gameActive)
			this.switchAnim [this.cs].Play ("show");
		this.nextSwitch ();
	}

	public void nextSwitch () {
		// cs is the switch shown next and old_cs the one to hide. cs wraps to 0 after the last switch.
		this.old_cs = this.cs;
		this.cs++;
		if (this.cs >= this.switches.Length)
			cs = 0;
		Invoke ("cycleSwitches", 0.5f);
	}

	//a switch has been hit
	public IEnumerator hitTrigger (int nmb) {
		// Stops the cycle so the lit state stays frozen.
		CancelInvoke ("cycleSwitches");
		if (nmb == this.correct_trigger) {
			// Every trigger is disabled, so only one hit counts until resetSwitch.
			for (int i = 0; i < this.switches.Length; i++) {
				this.switches [i].sprite = switchStates [1];
				this.switchAnim [i].Play ("show_end");
				this.triggers [i].enabled = false;
			}
			shakeManager.Shake (0.25f, 0.1f);
			gameController.ggc.sc.playSound (14);
			this.smoke [0].Play ();
			// The charges go off 0.1 s apart, and the blockade is gone once the last one has.
			for (int i = 0; i < this.tnt.Length; i++) {
				this.tnt [i].SetActive (false);
				gameController.ggc.pc.spawnExplosion (this.tnt [i].transform.position);
				gameController.ggc.sc.playSound (40);
				shakeManager.Shake (0.2f, 0.2f);
				yield return new WaitForSeconds (0.1f);
			}
			this.container.SetActive (false);
		} else {
			shakeManager.Shake (0.25f, 0.1f);
			gameController.ggc.sc.playSound (18);
			for (int i = 0; i < this.switches.Length; i++) {
				this.switches [i].sprite = switchStates [0];
				this.switchAnim [i].CrossFade ("show_end", 0.1f);
				this.triggers [i].enabled = false;
			}
			this.smoke [1].Play ();
		}
	}
}
