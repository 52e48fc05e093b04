using UnityEngine;

/// <summary>
/// The little ghost ("Spookje"). Laser hits wear down its health; at zero it vanishes in a puff of
/// smoke and counts as a killed ghost. Enabling it brings it back with full health.
/// </summary>
public class ghostHit : MonoBehaviour {

	public int health = 100;
	public GameObject ghost_obj;
	public Animator ghost_hit;
	public Collider col;

	public void hitGhost(int damage) {
		health -= damage;
		// Each hit replays the hit state from frame 0, so rapid hits restart it.
		ghost_hit.Play("hit", -1, 0f);
		if (health <= 0) {
			destroyGhost();
		} else {
			shakeManager.Shake(0.1f, 0.05f);
		}
	}

	void destroyGhost() {
		// The collider goes first, so a gone ghost takes no more hits and hurts no one.
		col.enabled = false;
		shakeManager.Shake(0.15f, 0.05f);
		gameController.ggc.sc.playSound(37);
		gameController.ggc.pc.smokePuf(transform.position);
		gameController.ggc.increaseScore(250, transform, "score");
		gameController.ggc.destroyEnemy("ghost");
		ghost_obj.SetActive(false);
	}

	void OnEnable() {
		col.enabled = true;
		ghost_obj.SetActive(true);
		health = 100;
	}
}
