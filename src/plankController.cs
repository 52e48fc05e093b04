/*
 * Breaks a plank when breekPlank is called: the pieces are hidden at once with one rock explosion,
 * and 0.05 seconds later three more explosions and a sound follow.
 */
using System.Collections;
using UnityEngine;

public class plankController : MonoBehaviour
{
	public void breekPlank()
	{
		base.StartCoroutine(this.hitPlank());
	}

	private IEnumerator hitPlank()
	{
		// Two pieces are unparented with their world positions kept before hiding.
		this.plank1.SetParent(null, true);
		this.plank2.SetParent(null, true);
		this.plank1.gameObject.SetActive(false);
		this.plank2.gameObject.SetActive(false);
		this.plank3.gameObject.SetActive(false);
		this.gc.pc.spawnRockExplode(this.splash1.position);
		yield return new WaitForSeconds(0.05f);
		this.gc.pc.spawnRockExplode(this.splash2.position);
		this.gc.pc.spawnRockExplode(this.splash3.position);
		this.gc.pc.spawnRockExplode(this.splash4.position);
		this.gc.sc.playSound(34);
	}

	public gameController gc;

	public Transform plank1;

	public Transform plank2;

	public Transform plank3;

	public Transform splash1;

	public Transform splash2;

	public Transform splash3;

	public Transform splash4;
}
