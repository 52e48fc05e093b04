using UnityEngine;

/// <summary>
/// Barrel on the track. Running into it hurts the robot (charController, tag "vat"); shooting it
/// wears it down until it blows up, which counts as a destroyed crate like the crates and vases.
/// </summary>
public class vatCollider : MonoBehaviour {

	/// <summary>
	/// Restored to 75 whenever the barrel is enabled.
	/// </summary>
	public int health = 75;
	public GameObject vat_obj;
	public Animator vat_hit;
	public Collider col;
	public GameObject shadow;

	public void hitVat(int damage) {
		health -= damage;
		vat_hit.Play("hit", -1, 0f);
		if (health <= 0) {
			shakeManager.Shake(0.2f, 0.2f);
			destroyVat();
		} else {
			shakeManager.Shake(0.1f, 0.05f);
		}
	}

	void destroyVat() {
		// The collider goes first, so no further hits or crashes land on a destroyed barrel.
		col.enabled = false;
		vat_obj.SetActive(false);
		shadow.SetActive(false);
		gameController.ggc.pc.spawnExplosion(transform.position);
		gameController.ggc.sc.playSound(40);
		gameController.ggc.increaseScore(175, transform, "score");
		gameController.ggc.destroyCrate();
	}

	void OnEnable() {
		col.enabled = true;
		vat_obj.SetActive(true);
		shadow.SetActive(true);
		health = 75;
	}
}
