/*
 * Works like targetCol, except that a hit releases the parent targetTrigger's pickup instead of
 * reporting to the game controller, and only objects[1] is hidden, after 0.2 s. hideTarget is a
 * coroutine, so callers must start it with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

//Meterology target, enable/disable hit, score and target
public class targetHit : MonoBehaviour
{
  public GameObject[] objects;
  public Animation anim;
  public BoxCollider col;
  public targetTrigger parent;
  public void resetObject()
  {
    this.col.enabled = true;
    this.anim.Play("default");
    this.objects[0].SetActive(true);
    this.objects[1].SetActive(false);
  }
  //hit trigger
  public IEnumerator hideTarget()
  {
    StartCoroutine(this.parent.releasePickup ());
    this.col.enabled = false;
    this.objects[1].SetActive(true);
    this.objects[0].SetActive(false);
    this.anim.Play("hit");
    yield return new WaitForSeconds(0.2f);
    this.objects[1].SetActive(false);
  }
}
