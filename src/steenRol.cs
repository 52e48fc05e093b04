using UnityEngine;

/// <summary>
/// Rolling stone ("laat steen rollen": let the stone roll). The robot running into its trigger
/// (tag "steenRol") sets the stone rolling down at the track; cannonballs that reach the stone
/// break on it (kanonsKogel).
/// </summary>
public class steenRol : MonoBehaviour {

	public Animation steenAnim;
	public bool rolling;

	/// <summary>
	/// The rolling guard makes further touches do nothing until the stone is reset. The trigger
	/// itself stays on, since cannonballs still need to meet it.
	/// </summary>
	public void laatSteenRollen() {
		if (!rolling) {
			rolling = true;
			steenAnim["roll"].time = 0f;
			steenAnim["roll"].speed = 1f;
			steenAnim.Play("roll");
			gameController.ggc.sc.playSound(SoundId.rock);
			shakeManager.Shake(0.025f, 0.1f);
		}
	}

	/// <summary>
	/// Enabling the section puts the stone back at the top: speed 0 holds it on the first frame of
	/// its roll.
	/// </summary>
	void OnEnable() {
		rolling = false;
		steenAnim["roll"].time = 0f;
		steenAnim["roll"].speed = 0f;
		steenAnim.Play("roll");
	}
}
