using System.Collections;
using UnityEngine;

/// <summary>
/// Falling tree ("laat boom vallen": let the tree fall). The robot running into its trigger (tag
/// "vallende_boom") topples it across the track; the shake and dust come when it hits the ground.
/// </summary>
public class boomVal : MonoBehaviour {

	public Animation boomAnim;
	public Transform impact_pos;
	public bool gevallen;

	/// <summary>
	/// The gevallen guard makes a second touch of the trigger do nothing until the tree is reset.
	/// </summary>
	public IEnumerator laatBoomVallen() {
		if (!gevallen) {
			gevallen = true;
			boomAnim["fall"].time = 0f;
			boomAnim["fall"].speed = 1f;
			boomAnim.Play("fall");

			// The impact comes half a second in, when the fall animation reaches the ground.
			yield return new WaitForSeconds(0.5f);

			shakeManager.Shake(0.2f, 0.2f);
			gameController.ggc.pc.spawnRockExplode(impact_pos.position);
		}
	}

	/// <summary>
	/// Enabling the section stands the tree up again: speed 0 holds it on the first frame of its
	/// fall.
	/// </summary>
	void OnEnable() {
		gevallen = false;
		boomAnim["fall"].time = 0f;
		boomAnim["fall"].speed = 0f;
		boomAnim.Play("fall");
	}
}
