/*
 * Deflecting a laser plays the shield particles and a short shake.
 */
using UnityEngine;

public class shieldInfo : MonoBehaviour {

	public ParticleSystem particles;

	public void deflectLaser(){

		particles.Play();
		shakeManager.Shake(0.1f, 0.1f);

	}
}
