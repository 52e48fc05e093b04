/*
 * Passes hits from this collider object on to the spinInfo that owns the health.
 */
using UnityEngine;

public class spinHit : MonoBehaviour{

	public spinInfo parent;

	public void hitSpin(int damage){
		parent.hitSpin(damage);
	}
}
