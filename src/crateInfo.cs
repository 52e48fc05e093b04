using UnityEngine;

/// <summary>
/// Breakable crate. It takes laser hits until its health is gone, then breaks, may release a pickup
/// and counts as a destroyed crate for the level goals, missions and achievements.
/// </summary>
public class crateInfo : MonoBehaviour
{
	/// <summary>
	/// Restored to 75 whenever the crate is enabled.
	/// </summary>
	public int health = 75;
	public GameObject pickup;
	public Animation crateAnim;
	public GameObject crate_base;
	public GameObject crate_destroyed;
	public Animator crate_hit;
	public Collider trigger;
	public ParticleSystem smoke;
	public GameObject shadow;

	public void hitCrate (int damage)
	{
		// Any hit with total damage of 75 or more destroys it. Each hit replays the hit state from
		// the start, so rapid hits restart it.
		health -= damage;
		crate_hit.Play ("hit", -1, 0f);
		crateAnim ["hit"].time = 0f;
		crateAnim.Play ("hit");
		if (health <= 0) {
			shakeManager.Shake (0.025f, 0.1f);
			destroyCrate ();
		} else {
			shakeManager.Shake (0.1f, 0.1f);
		}
	}

	void destroyCrate ()
	{
		// The trigger is disabled first, so no further hits land on a destroyed crate.
		trigger.enabled = false;
		smoke.Play ();
		if (pickup != null) {
			pickup.SetActive (true);
		}
		crate_base.SetActive (false);
		crate_destroyed.SetActive (true);
		shadow.SetActive (false);
		gameController.ggc.sc.playSound (33);
		gameController.ggc.increaseScore (175, transform, "score");
		gameController.ggc.destroyCrate ();
		crateAnim ["destroy"].time = 0f;
		crateAnim.Play ("destroy");
	}

	/// <summary>
	/// Re-enabled crates always come back whole, with full health and the pickup hidden inside.
	/// </summary>
	void OnEnable ()
	{
		if (pickup != null) {
			pickup.SetActive (false);
		}
		shadow.SetActive (true);
		crate_destroyed.SetActive (false);
		crate_base.SetActive (true);
		trigger.enabled = true;
		health = 75;
	}
}
