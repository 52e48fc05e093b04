/*
 * Tracks a breakable object's health and plays hit effects on each hit. At zero it swaps to the
 * destroyed model, reveals any pickup and awards 175 points. Enabling the object resets it to full
 * health.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class vaasInfo : MonoBehaviour
{
	public int health = 75;
	public GameObject pickup;
	public Animation vaasAnim;
	public GameObject vaas_base;
	public GameObject vaas_destroyed;
	public Animator vaas_hit;
	public CapsuleCollider trigger;
	public ParticleSystem smoke;
	public GameObject shadow;

	public void resetVaas ()
	{
		if (pickup != null) {
			pickup.SetActive (false);
		}
		shadow.SetActive (true);
		vaas_destroyed.SetActive (false);
		vaas_base.SetActive (true);
		trigger.enabled = true;
		health = 75;
	}

	public void hitVaas (int damage)
	{
		// From 75 health, hits of 25 leave 50, then 25, then 0, so the third hit destroys it with
		// a smaller shake than a plain hit.
		health -= damage;
		vaas_hit.Play ("hit", -1, 0f);
		vaasAnim ["hit"].time = 0f;
		vaasAnim.Play ("hit");
		if (health <= 0) {
			shakeManager.Shake (0.025f, 0.1f);
			destroyVaas ();
		} else {
			shakeManager.Shake (0.1f, 0.1f);
		}
	}

	public void destroyVaas ()
	{
		trigger.enabled = false;
		smoke.Play ();
		if (pickup != null) {
			pickup.SetActive (true);
		}
		vaas_base.SetActive (false);
		vaas_destroyed.SetActive (true);
		shadow.SetActive (false);
		gameController.ggc.sc.playSound (33);
		gameController.ggc.increaseScore (175, transform, "score");
		gameController.ggc.destroyCrate ();
		vaasAnim ["destroy"].time = 0f;
		vaasAnim.Play ("destroy");
	}

	private void OnEnable ()
	{
		resetVaas ();
	}
}
