using UnityEngine;

/// <summary>
/// Bat enemy. Laser hits wear down its health; at zero it bursts and counts as a killed bat.
/// Enabling it brings it back with full health.
/// </summary>
public class batHit : MonoBehaviour {

	public int health = 100;
	public GameObject bat_obj;
	public Animator bat_hit;
	public Collider col;

	public void hitBat(int damage) {
		health -= damage;
		// Each hit replays the hit state from frame 0, so rapid hits restart it.
		bat_hit.Play("hit", -1, 0f);
		if (health <= 0) {
			destroyBat();
		} else {
			shakeManager.Shake(0.1f, 0.05f);
		}
	}

	void destroyBat() {
		// The collider goes first, so a dead bat takes no more hits and hurts no one.
		col.enabled = false;
		shakeManager.Shake(0.15f, 0.05f);
		gameController.ggc.sc.playSound(37);
		gameController.ggc.pc.spawnExplosion(transform.position);
		gameController.ggc.increaseScore(250, transform, "score");
		gameController.ggc.destroyEnemy("bat");
		bat_obj.SetActive(false);
	}

	void OnEnable() {
		col.enabled = true;
		bat_obj.SetActive(true);
		health = 100;
	}
}
