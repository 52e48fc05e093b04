/*
 * Passes damage taken on this object to its parent turret.
 */
using UnityEngine;

public class turretCollider : MonoBehaviour {
  public turretController parent;

  public void hitTurret(int damage)
  {
    this.parent.hitTurret(damage);
  }
}
