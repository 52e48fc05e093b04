using UnityEngine;

public class tyreHealth : MonoBehaviour {
  public int health = 125;
  public spikeTyre parent;
  public Animator spikeHit;

	/// <summary>
	/// Health starts at 125 by default. Each surviving hit stops the spike. With 50 damage per hit,
	/// the third hit (125 − 150) destroys it.
	/// </summary>
	public void hitTyre (int damage) {
    this.health -= damage;
		if (this.health <= 0) {
    this.spikeHit.Play("hit");
    shakeManager.Shake(0.15f, 0.05f);
      this.parent.destroySpike();
		} else {
    shakeManager.Shake(0.1f, 0.05f);
      this.spikeHit.Play("hit");
      this.parent.stopSpike();
    }
	}
}
