/*
 * Reusable projectile that moves at speed units per second toward a fixed target point, then plays
 * its hit particle there and deactivates when it arrives or collides with anything.
 */
using UnityEngine;

public class enemyLaserController : MonoBehaviour {

	public Vector3 target;
	public bool moveBullet;
	public float speed = 4f;
	public GameObject hitParticle;
	public string type = "default";

	// Update is called once per frame
	void Update () {
		if (moveBullet) {
			float step = speed * Time.deltaTime; // calculate distance to move
			// MoveTowards never overshoots and lands exactly on the target once it is within one
			// step, so the equality check below ends the flight.
			transform.position = Vector3.MoveTowards (transform.position, target, step);
			if (type == "default") {
				GetComponent<Transform> ().LookAt (target);
			}
			if (transform.position == target) {
				hitParticle.GetComponent<Transform> ().position = transform.position;
				hitParticle.GetComponent<ParticleSystem> ().Play ();
				destroyBullet ();
			}
		}
	}

	public void spawnLaser(Transform spawnPoint, Transform target_pos) {
		gameObject.SetActive (true);
		GetComponent<Transform> ().LookAt (target_pos);
		GetComponent<Transform> ().position = spawnPoint.position;
		target = target_pos.position;
		moveBullet = true;
		gameController.ggc.sc.playSound (0);
	}

	public void spawnSpike(Transform spawnPoint) {
		gameObject.SetActive (true);
		Vector3 target = spawnPoint.position;
		// A spike flies 60 units down z from its spawn point without turning, because only the
		// default type looks at its target.
		target.z -= 60;
		type = "spike";
		GetComponent<Transform> ().position = spawnPoint.position;
		this.target = target;
		moveBullet = true;
	}

	public void destroyBullet() {
		moveBullet = false;
		gameObject.SetActive (false);
	}

	void OnCollisionEnter(Collision collision) {
		hitParticle.GetComponent<Transform> ().position = transform.position;
		hitParticle.GetComponent<ParticleSystem> ().Play ();
		destroyBullet ();
	}
}
