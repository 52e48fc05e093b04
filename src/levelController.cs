/*
 * Holds the totals and timing for one level and recounts them from its child groups. resetLevel
 * reads only direct children named Coins, Crates, Enemies, Targets, Bats_5 and Bats_10. An absent
 * group leaves its total unchanged, except enemies, which start from zero and add up across
 * groups.
 */
using UnityEngine;

public class levelController : MonoBehaviour {

	public Transform endTarget;
	public int max_coins;
	public int extra_coins;
	public int max_crates;
	public int extra_crates;
	public int max_enemies;
	public int max_targets;
	public int targets_disabled;
	public float camSpeed = 2f;
	public int time_limit = 30;
	public float finish_pos = 72.1f;

	public void resetLevel(){

		max_enemies = 0;

		foreach (Transform child in transform) {

			if(child.name == "Coins"){
				max_coins = child.transform.childCount + extra_coins;
				if(gameController.ggc.currentLevel == 0){
					max_coins = 43;
				}
			}else if(child.name == "Crates"){
				max_crates = child.transform.childCount + extra_crates;
			}else if(child.name == "Enemies"){
				max_enemies += child.transform.childCount;
			}else if(child.name == "Targets"){
				// Each target counts seven, less the disabled ones: four targets with three
				// disabled give 25.
				max_targets = child.transform.childCount*7- targets_disabled;
			}else if(child.name == "Bats_5"){
				// Bat groups count each child as five or ten enemies.
				max_enemies += child.transform.childCount*5;
			}else if(child.name == "Bats_10"){
				max_enemies += child.transform.childCount*10;
			}


		}
	}

	public void getLevelInfo(){
		print("Level " + this.gameObject.name + " - Coins: " + max_coins + " - Time: " + time_limit + " - Crates:" + max_crates);
	}
}
