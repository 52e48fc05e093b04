using UnityEngine;

public class triggerReset : MonoBehaviour {
  public GameObject[]		triggers;								//array of triggers to disable on trigger enter

	void OnTriggerEnter (Collider other) {
    //trigger is hit by player
    if (other.gameObject.tag == "Player")
		{
			this.resetObjects ();
		}
	}
  //reset all trigger both switch and target
  public void resetObjects()
  {
    // Objects with a triggerCollider reset through it. Others are toggled off and on so their
    // OnEnable reset runs.
    for (int i = 0; i < triggers.Length; i++)
    {
      if (triggers[i].GetComponent<triggerCollider>() != null)
        triggers[i].GetComponent<triggerCollider>().resetTrigger();
      else
      {
        triggers[i].SetActive(false);
        triggers[i].SetActive(true);
      }
    }
  }
}
