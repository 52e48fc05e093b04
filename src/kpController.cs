using UnityEngine;

/// <summary>
/// Katapult enemy ("Katapult"). When the robot reaches its trigger it throws its stone ("Steen",
/// which the robot must avoid or crash into). Laser hits wear down its health and at zero it blows
/// up. Enabling it brings it back loaded and with full health.
/// </summary>
public class kpController : MonoBehaviour {

	public int health = 100;
	public GameObject kpObj;
	public Animation kpAnim;
	public Animator kp_hit;
	public Collider col;
	public GameObject steen;
	public Animation steenAnim;
	public bool thrown;

	/// <summary>
	/// Throws once per life; a destroyed katapult throws nothing.
	/// </summary>
	public void switchKatapult() {
		if (!thrown && health > 0) {
			thrown = true;
			kpAnim["shoot"].time = 0f;
			kpAnim.Play("shoot");
			steen.SetActive(true);
			steenAnim["shoot"].time = 0f;
			steenAnim.Play("shoot");
			shakeManager.Shake(0.1f, 0.1f);
		}
	}

	public void hitKatapult(int damage) {
		health -= damage;
		kp_hit.Play("hit");
		if (health <= 0) {
			shakeManager.Shake(0.15f, 0.05f);
			destroyKatapult();
		} else {
			shakeManager.Shake(0.1f, 0.05f);
		}
	}

	void destroyKatapult() {
		// The collider sits on this object, not on kpObj, so it is turned off to stop a wrecked
		// katapult taking hits or blocking the robot.
		col.enabled = false;
		gameController.ggc.pc.spawnExplosion(transform.position);
		kpObj.SetActive(false);
		gameController.ggc.sc.playSound(40);
		// 250 points per destroyed katapult, as for turrets and ufos.
		gameController.ggc.increaseScore(250, transform, "score");
		gameController.ggc.destroyEnemy("katapult");
	}

	void OnEnable() {
		health = 100;
		thrown = false;
		col.enabled = true;
		kpObj.SetActive(true);
		steen.SetActive(false);
		kpAnim.Play("idle");
	}
}
