/*
 * Drives endless mode: it resets the three world level sets, chooses the start platform and
 * lighting, and then spawns sectors 50 units apart along z through the current world's
 * elController. The difficulty band widens with sectors_passed, which passSector raises at most
 * once every five seconds and also turns into score. In world 0, wid switches every two sectors
 * among the unlocked worlds.
 */
using UnityEngine;
using System.Collections;

public class endlessController : MonoBehaviour {

	public int lastLevel;
	public int currentLevel;

	public int wid;
	public int world;
	public float spawnPoint = -8.85f;
	public int worlds_select;

	public int skill_range;

	public int sectors_passed;
	public bool sector_cooldown;
	public gameController gc;

	public GameObject hangarLevels;
	public GameObject forestLevels;
	public GameObject hauntedLevels;

	public GameObject[] startPlatform;
	public static int currentSector = 0;

	public Transform sectorCollider;

	/// <summary>
	/// Static reference to the most recently enabled instance.
	/// </summary>
	public static endlessController elc;

	public GameObject[] ambient;

	public int max_world = 1;

	public void OnEnable() {
		elc = this;
		if (gameController.ggc.om.performance_mode) {
			enableAmbient ();
		} else {
			disableAmbient ();
		}
	}

	public void enableAmbient() {
		for (int i = 0; i < ambient.Length; i++) {
			ambient [i].SetActive (true);
		}
	}

	public void disableAmbient() {
		for (int i = 0; i < ambient.Length; i++) {
			ambient [i].SetActive (false);
		}
	}

	public void startEndlessMode(int id) {
		for (int i = 0; i < startPlatform.Length; i++) {
			startPlatform [i].SetActive (false);
		}

		// HANGAR TYPE
		if (id == 0 || id == 1) {
			startPlatform [0].SetActive (true);
			StartCoroutine (gameController.ggc.changeLights ("hangar", 0.1f));
		} else if (id == 2) {
			startPlatform [1].SetActive (true);
			StartCoroutine (gameController.ggc.changeLights ("forest", 0.1f));
		} else if (id == 3) {
			startPlatform [2].SetActive (true);
			StartCoroutine (gameController.ggc.changeLights ("haunted_house", 0.1f));
		}

		hangarLevels.GetComponent<elController> ().resetLevels ();
		forestLevels.GetComponent<elController> ().resetLevels ();
		hauntedLevels.GetComponent<elController> ().resetLevels ();

		world = id;
		wid = id;
		// The checks run in order, so max_world ends as one more than the highest unlocked
		// container among 1 to 3; if none is unlocked it keeps its previous value.
		if (!gameController.ggc.ll.worldContainers [1].locked) {
			max_world = 2;
		} 
		if (!gameController.ggc.ll.worldContainers [2].locked) {
			max_world = 3;
		}
		if (!gameController.ggc.ll.worldContainers [3].locked) {
			max_world = 4;
		}
		worlds_select = 0;

		currentLevel = 0;

		spawnPoint = 0f;

		sector_cooldown = false;

		skill_range = 0;

		sectors_passed = 0;

		Vector3 newpos = sectorCollider.localPosition;
		newpos.z = -25;
		sectorCollider.localPosition = newpos;

		// Three sectors are placed ahead of time at z 0, 50 and 100, since each call advances
		// spawnPoint by 50.
		spawnNextLevel ();
		spawnNextLevel ();
		spawnNextLevel ();
	}

	public void spawnNextLevel() {
		// SKILL RANGE
		if (sectors_passed < 5) {
			skill_range = 10;
		} else if (sectors_passed < 6) {
			skill_range = 12;
		} else if (sectors_passed < 8) {
			skill_range = 13;
		} else if (sectors_passed < 10) {
			skill_range = 15;
		} else if (sectors_passed < 20) {
			skill_range = 20;
		} else if (sectors_passed < 25) {
			skill_range = 25;
		} else if (sectors_passed < 30) {
			skill_range = 35;
		} else if (sectors_passed < 35) {
			skill_range = 40;
		} else if (sectors_passed < 40) {
			skill_range = 45;
		} else {
			// A value of 50 or more tells elController.spawnSector to draw from all sectors.
			skill_range = 50;
		}

		if (wid == 0 || wid == 1) {
			hangarLevels.GetComponent<elController> ().spawnSector (skill_range, this.spawnPoint);
		} else if (wid == 2) {
			forestLevels.GetComponent<elController> ().spawnSector (skill_range, this.spawnPoint);
		} else if (wid == 3) {
			hauntedLevels.GetComponent<elController> ().spawnSector (skill_range, this.spawnPoint);
		}

		// In world 0 each chosen world serves two consecutive sectors: worlds_select reaches 2 on
		// the second call, and wid is then redrawn from 1 to max_world minus 1, for example 1 to 3
		// when max_world is 4.
		if (world == 0) {
			worlds_select += 1;

			if (worlds_select > 1) {
				wid = Random.Range (1, max_world);
				worlds_select = 0;
			}

		} else {
			wid = world;
		}
		this.spawnPoint += 50f;
	}

	public void killCurrentLevel(int lvl) {
		
	}

	public void passSector(Transform pos) {
		// The cooldown stops one sector crossing from being counted repeatedly;
		// resetSectorCooldown clears it five seconds later.
		if (!sector_cooldown) {
			sectors_passed += 1;
			// The reward grows with each sector, so the third pass scores 75.
			gameController.ggc.increaseBackgroundScore (25 * sectors_passed, pos, "Sector Passed!\n+" + (25 * sectors_passed).ToString ());
			if (sectors_passed == 2) {
				// remove locked platforms
				startPlatform [0].SetActive (false);
				startPlatform [1].SetActive (false);
				startPlatform [2].SetActive (false);
			}
			sector_cooldown = true;
			StartCoroutine (resetSectorCooldown ());
		}
	}

	public IEnumerator resetSectorCooldown () {
		yield return new WaitForSeconds (5f);
		sector_cooldown = false;
	}

	/// <summary>
	/// Hides and clears all three world level sets without spawning new ones.
	/// </summary>
	public void hideSectors() {
		hangarLevels.GetComponent<elController> ().resetLevels ();
		forestLevels.GetComponent<elController> ().resetLevels ();
		hauntedLevels.GetComponent<elController> ().resetLevels ();
	}
}
