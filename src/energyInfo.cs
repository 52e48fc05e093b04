using UnityEngine;

/// <summary>
/// Energy pickup. value is the share of energy it gives the robot: 0.25 for the large one, 0.1 for
/// the small one (charController adds it and labels it "+25%" or "+10%"). Like coinInfo it is
/// pooled with its section, so enabling it restores the idle, collectable state.
/// </summary>
public class energyInfo : MonoBehaviour {

	public float value = 0.1f;
	public Animation energyAnim;
	public Collider trigger;

	public void collectEnergy() {
		// Turning off the trigger stops the same pickup being collected twice while its animation
		// runs.
		trigger.enabled = false;
		energyAnim.CrossFade ("collect");
	}

	void OnEnable() {
		trigger.enabled = true;
		energyAnim.Play ("idle");
	}
}
