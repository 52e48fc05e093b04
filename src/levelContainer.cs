/*
 * Shows the world and level chosen by the game and sets up per-level values before play. loadWorld
 * and loadLevel both turn off every world container and show one, with all worlds from 2 up
 * sharing container 0. loadLevel then picks the level container, moves the finish block, resets
 * every level, tunes the fireflies for world 2, copies the camera speed and applies tutorial
 * overrides or boss resets. flyLevels steps through a list of containers for a quick preview. wlc
 * points at the most recently enabled instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 

public class levelContainer : MonoBehaviour {

	public int currentLevel;
	public int currentWorld;
	public int container_id;
	public GameObject[] worldContainers;
	public GameObject[] levelContainer_obj;
	public Transform finishBlock;
	public tutController tut;
	static public levelContainer wlc;
	public Transform fireflies_pos;
	public ParticleSystem fireflies;
	public hangarBoss boss1;
	public forestBossController boss2;
	public hhBoss boss3;
	public GameObject[] ambientArray;
	public int[] fly_id;


	public void OnEnable() {
	    wlc = this;
	}

	public void loadWorld(int wid){
		
		currentWorld = wid;

		for(int a = 0; a < worldContainers.Length; a++){
			worldContainers[a].SetActive(false);
		}

		// World ids 2 and above all reuse container 0, so wid 3 shows worldContainers[0].
		if(currentWorld >= 2){
			worldContainers[0].SetActive(true);
		}else{
			worldContainers[wid].SetActive(true);
		}

	}

	public void hideLevels(){
		for(int a = 0; a < worldContainers.Length; a++){
			worldContainers[a].SetActive(false);
		}
	}

	public void enableAmbient(){
		for(int a = 0; a < ambientArray.Length; a++){
			ambientArray[a].SetActive(true);
		}
	}

	public void disableAmbient(){
		for(int a = 0; a < ambientArray.Length; a++){
			ambientArray[a].SetActive(false);
		}
	}

	public void loadLevel(int lid){

		for(int a = 0; a < worldContainers.Length; a++){
			worldContainers[a].SetActive(false);
		}

		if(currentWorld >= 2){
			worldContainers[0].SetActive(true);
		}else{
			worldContainers[currentWorld].SetActive(true);
		}

		currentLevel = lid;

		// Worlds 0 and 1 map level ids straight to containers. Later worlds look up level_nmb, so
		// a level_nmb of 5 selects container 4; the float is truncated after subtracting 1.
		if(currentWorld < 2){
			container_id = lid;
		}else{
			container_id = (int)(gameController.ggc.ll.levelInfoContainers[lid].level_nmb - 1f);
		}

		Vector3 fpos = finishBlock.position;
		// The finish block keeps its x and y and takes its z from the chosen level's finish_pos.
		fpos.z = levelContainer_obj[container_id].GetComponent<levelController>().finish_pos;
		finishBlock.position = fpos;

		// Every container is hidden and recounted here, before the branches below reactivate one
		// and apply overrides.
		for(int a = 0; a < levelContainer_obj.Length; a++){
			levelContainer_obj[a].SetActive(false);
			levelContainer_obj[a].GetComponent<levelController>().resetLevel();
		}

		if(currentWorld == 2){

			ParticleSystem.ShapeModule sm = fireflies.shape;
			// The emitter depth grows with the level length: a finish at z 164 gives a shape depth
			// of 214.
			sm.scale = new Vector3(75, 15, 50 + finishBlock.position.z);

			ParticleSystem.EmissionModule em = fireflies.emission;

			Vector3 ffpos = fireflies_pos.localPosition;

			// These are exact comparisons. Each 50 units of finish distance moves the fireflies 15
			// further and adds 25 particles per second. Any other finish z keeps the previous
			// position and rate.
			if(finishBlock.position.z == 114){

				ffpos.z = 75f;

				em.rateOverTime = 100f;
		
			}else if(finishBlock.position.z == 164){

				ffpos.z = 90f;

				em.rateOverTime = 125f;
		
			}else if(finishBlock.position.z == 214){

				ffpos.z = 105f;

				em.rateOverTime = 150f;
		
			}else if(finishBlock.position.z == 264){

				ffpos.z = 120f;

				em.rateOverTime = 175f;
		
			}else if(finishBlock.position.z == 314){

				ffpos.z = 135f;

				em.rateOverTime = 200f;
		
			}

			fireflies_pos.localPosition = ffpos;
		}

		gameController.ggc.camSpeed = levelContainer_obj[container_id].GetComponent<levelController>().camSpeed;

		// The first four world 0 levels are tutorials. They load a tutorial step and set counts
		// and time limits after resetLevel ran above, so these values replace the counted ones.
		if(currentLevel == 0 && currentWorld == 0){
			levelContainer_obj[container_id].SetActive(true);
			tut.loadTutorial(1);

			levelContainer_obj[container_id].GetComponent<levelController>().max_coins = 40;
			gameController.ggc.time_limit = 40;

			StartCoroutine(gameController.ggc.startCamAnim("tut"));

		}else if(currentLevel == 1 && currentWorld == 0){
			levelContainer_obj[container_id].SetActive(true);
			tut.loadTutorial(4);

			gameController.ggc.time_limit = 20;
			StartCoroutine(gameController.ggc.startCamAnim("tut"));
			levelContainer_obj[container_id].GetComponent<levelController>().max_coins = 14;
			gameController.ggc.time_limit = 20;



		}else if(currentLevel == 2 && currentWorld == 0){
			levelContainer_obj[container_id].SetActive(true);
			tut.loadTutorial(5);

			StartCoroutine(gameController.ggc.startCamAnim("tut"));
			
			levelContainer_obj[container_id].GetComponent<levelController>().max_coins = 5;
			levelContainer_obj[container_id].GetComponent<levelController>().max_crates = 12;
			levelContainer_obj[container_id].GetComponent<levelController>().max_targets = 18;
			levelContainer_obj[container_id].GetComponent<levelController>().targets_disabled = 3;
			gameController.ggc.time_limit = 22;

		}else if(currentLevel == 3 && currentWorld == 0){
			levelContainer_obj[container_id].SetActive(true);
			tut.loadTutorial(6);

			StartCoroutine(gameController.ggc.startCamAnim("tut"));
			
			levelContainer_obj[container_id].GetComponent<levelController>().max_coins = 5;
			levelContainer_obj[container_id].GetComponent<levelController>().max_crates = 3;

			gameController.ggc.time_limit = 17;

		}else{

			for(int a = 0; a < levelContainer_obj.Length; a++){
				levelContainer_obj[a].SetActive(false);
			}

			levelContainer_obj[container_id].SetActive(true);

			levelContainer_obj[container_id].GetComponent<levelController>().resetLevel();
			
			// Levels 28, 53 and 78 each reset their world's boss before the camera animation
			// starts.
			if(currentLevel == 28){
				boss1.resetBoss();

			}else if(currentLevel == 53){
				boss2.resetBoss();
			}else if(currentLevel == 78){
				boss3.resetBoss();
			}

			StartCoroutine(gameController.ggc.startCamAnim("default"));
		}

	}

	public void startFlyLevels(){
		StartCoroutine(flyLevels());
		print("change");
	}
	
	/// <summary>
	/// Shows each container listed in fly_id for half a second and picks lights by index: up to 28
	/// is hangar, up to 53 is forest, and anything above is haunted_house, so 40 lights as forest.
	/// </summary>
	public IEnumerator flyLevels(){

		for(int a = 0; a < fly_id.Length; a++){

			for(int c = 0; c < levelContainer_obj.Length; c++){
				levelContainer_obj[c].SetActive(false);
			}

			levelContainer_obj[fly_id[a]].SetActive(true);

			if(fly_id[a] <= 28){
				gameController.ggc.changeLights("hangar", 0.1f);
			}else if(fly_id[a] <= 53){
				gameController.ggc.changeLights("forest", 0.1f);
			}else{
				gameController.ggc.changeLights("haunted_house", 0.1f);
			}

			yield return new WaitForSeconds(0.5f);
		}
	
	}

}
