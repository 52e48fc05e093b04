/*
 * Passes damage from hits on this object to the linked ufoController.
 */
using UnityEngine;
public class ufoCollider : MonoBehaviour
{
    public ufoController parent;
    public void hitUfo(int damage)
    {
        this.parent.hitUfo(damage);
    }
}
