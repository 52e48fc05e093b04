/*
 * A collectible robot part: collectPart turns off the trigger, plays the collect animation and
 * passes the robot name and piece number to pg.collectPart as a coroutine. Every enable runs
 * resetPart, which shows the item if the part is uncollected, or the alternative object with the
 * trigger off once it is collected.
 */
using UnityEngine;

public class robotPartInfo : MonoBehaviour {
	public Animation partAnim;
	public Collider trigger;
	public int robot_piece;
    public GameObject item;
    public GameObject alternative;
	public string robot = "Toy";
	public void collectPart(){
        trigger.enabled = false;
        partAnim.CrossFade("collect");
        StartCoroutine(gameController.ggc.pg.collectPart(robot, robot_piece));
    }

	public void resetPart () {
		if (!gameController.ggc.pg.partCollected(robot, robot_piece)){
			trigger.enabled = true;
			partAnim.Play("idle");
			item.SetActive(true);
			alternative.SetActive(false);
		}else{
            // The comparison is case-sensitive, so only the exact robot name "toy" with piece 1
            // stays collectible after collection.
            if(robot == "toy" && robot_piece == 1)
            {
                trigger.enabled = true; partAnim.Play("idle");
                item.SetActive(true);
                alternative.SetActive(false);
            }
            else
            {
                trigger.enabled = false;
                item.SetActive(false);
                alternative.SetActive(true);
            }
		}
	}

	void OnEnable () {
		resetPart();
	}
}
