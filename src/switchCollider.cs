/*
 * Forwards a hit to the matching controller's hitTrigger coroutine with this collider's nmb; type
 * picks the switchInfo or tntSwitch target, and any other type does nothing.
 */
using UnityEngine;

public class switchCollider : MonoBehaviour {
  public int nmb;
  public switchInfo controller;
  public tntSwitch controller_tnt;
  public string type = "default";

  public void hitTrigger()
  {
    if (type == "default")
    {
      StartCoroutine(this.controller.hitTrigger(this.nmb));
    }else if (type == "tnt")
    {
      StartCoroutine(this.controller_tnt.hitTrigger(this.nmb));
    }
  }
}
