/*
 * resetTarget runs on each enable. It shows the container and target, freezes the body in place
 * without gravity, puts the pickup back at pickup_pos and starts the rotator's swing.
 * releasePickup stops the swing, hides the container and drops the body straight down, then hides
 * the target 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class targetTrigger : MonoBehaviour
{
  public Animation targetAnim;
  public Animation rotator;
  public GameObject targetObj;
  public Rigidbody rb;
  public Transform pickup_obj;
  public Vector3 pickup_pos;
  public GameObject containerObj;
  public void resetTarget()
  {
    this.containerObj.SetActive(true);
    this.targetObj.SetActive(true);
    this.rb.constraints = RigidbodyConstraints.FreezePosition;
    this.rb.useGravity = false;
    this.pickup_obj.localPosition = this.pickup_pos;
    this.targetObj.GetComponent<targetHit>().resetObject();
    this.rotator.Play("swing");
  }

  public IEnumerator releasePickup()
  {
    this.rotator.Stop();
    this.containerObj.SetActive(false);
    this.rb.useGravity = true;
    this.rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
    yield return new WaitForSeconds(0.5f);
    this.targetObj.SetActive(false);
  }

  private void OnEnable()
  {
    resetTarget();
  }
}
