/*
 * Manages one world's reusable endless-mode pieces (sectors, regular and special backgrounds,
 * floor tiles) by toggling them active and moving them along local z. spawnSector picks a free
 * random sector and then adds a background and a floor that match the sector's floor type. Spawned
 * sectors and backgrounds go into ring queues, each with a write index and a clean index. Once the
 * background queue first wraps, each further spawn hides the oldest queued sector and background.
 * resetLevels clears all flags and indices before a new run.
 */
using UnityEngine;

public class elController : MonoBehaviour {

	/// <summary>
	/// Each *_active array runs parallel to its object array, holding 1 while that piece is in use
	/// and 0 when it is free.
	/// </summary>
	public GameObject[] backgrounds;
	public int[] backgrounds_active;

	public GameObject[] sectors;
	public int[] sectors_active;

	public Collider trigger;
	public endlessController parent;
	public int wid;

	/// <summary>
	/// Ring buffer of spawned sector indices: sq_spot is the next slot to write and sq_clean is the
	/// oldest slot still waiting to be hidden.
	/// </summary>
	public int[] sectors_queue;
	public int sq_spot = 0;
	public int sq_clean;

	public GameObject[] vloeren;
	public Mesh[] vloeren_meshes;
	public int vid;

	public GameObject[] special_bg;
	public int[] sbg_active;
	public int sbgid;

	/// <summary>
	/// Entries below 100 index backgrounds, and entries of 100 or more index special_bg after
	/// subtracting 100, so special background 6 is stored as 106.
	/// </summary>
	public int[] background_queue;
	public int bq_spot;
	public int bq_clean;

	/// <summary>
	/// Set true only when the background queue wraps; until then neither queue is cleaned.
	/// </summary>
	public bool startCleaning;

	public void resetLevels() {
		vid = 0;
		for (int i = 0; i < vloeren.Length; i++) {
			vloeren [i].SetActive (false);
		}

		sq_spot = 0;
		sq_clean = 0;
		for (int i = 0; i < sectors.Length; i++) {
			sectors [i].SetActive (false);
			sectors_active[i] = 0;
		}

		bq_spot = 0;
		bq_clean = 0;
		for (int i = 0; i < backgrounds.Length; i++) {
			backgrounds [i].SetActive (false);
			backgrounds_active [i] = 0;
		}

		for (int i = 0; i < special_bg.Length; i++) {
			special_bg [i].SetActive (false);
			sbg_active [i] = 0;
		}
		startCleaning = false;
	}

	public void spawnSector(int skill_range, float spawnPoint) {
		// A skill range of 50 or more makes every sector a candidate; below that only the first
		// skill_range sectors can be drawn, so 10 gives ids 0 to 9.
		if (skill_range >= 50) {
			skill_range = sectors.Length;
		}

		int id = Random.Range (0, skill_range);

		// An already active sector is not reused, and the call repeats with a new random id.
		if (sectors_active [id] == 1) {
			tryNewSector (skill_range, spawnPoint);
		} else {
			// Sectors and regular backgrounds not flagged active are hidden here; special
			// backgrounds are hidden only by cleanBackGrounds or resetLevels.
			for (int i = 0; i < sectors.Length; i++) {
				if (sectors_active [i] != 1) {
					sectors [i].SetActive (false);
				}
			}

			for (int i = 0; i < backgrounds.Length; i++) {
				if (backgrounds_active [i] != 1) {
					backgrounds [i].SetActive (false);
				}
			}



			if (skill_range >= sectors.Length) {
				skill_range = sectors.Length;
			}

			sectors [id].SetActive (false);
			sectors [id].GetComponent<sectorController> ().resetSector ();
			// Only z is changed, so the sector keeps its scene x and y.
			Vector3 pos = sectors [id].GetComponent<Transform> ().localPosition;
			pos.z = spawnPoint;
			sectors [id].GetComponent<Transform> ().localPosition = pos;
			sectors_active [id] = 1;

			sectors [id].SetActive (true);

			// Background and floor are chosen from the sector's floor type and placed at the same
			// z; spawnBackGround may switch on startCleaning, which cleanSectors below depends on.
			spawnBackGround (sectors[id].GetComponent<sectorController>().vloerType, spawnPoint);
			spawnVloer (sectors[id].GetComponent<sectorController>().vloerType, spawnPoint);



			sectors_queue [sq_spot] = id;
			sq_spot += 1;
			if (sq_spot >= sectors_queue.Length) {
				sq_spot = 0;
			}

			// Example with both queues of length 3: the third spawn wraps the background queue,
			// sets startCleaning and hides the first background, then this call hides the first
			// sector, leaving two of each.
			cleanSectors ();

			this.trigger.enabled = true;
		}
	}

	public void tryNewSector(int last_skill_range, float spawnPoint) {
		spawnSector (last_skill_range, spawnPoint);
	}

	/// <summary>
	/// Hides the oldest queued sector, frees it for drawing and moves sq_clean around the ring; it
	/// does nothing before startCleaning is set.
	/// </summary>
	public void cleanSectors() {
		if (startCleaning) {
			sectors [sectors_queue [sq_clean]].SetActive (false);
			sectors_active [sectors_queue [sq_clean]] = 0;
			sq_clean += 1;
			if (sq_clean >= sectors_queue.Length) {
				sq_clean = 0;
			}
		}
	}


	/// <summary>
	/// Floor tiles are reused round-robin through vid whether or not they are showing, so the tile
	/// placed vloeren.Length calls ago moves to the new spot.
	/// </summary>
	public void spawnVloer(string type, float spawnPoint) {
		vloeren [vid].SetActive (true);
		// The mesh collider is always switched off first and re-enabled only with the chosen mesh;
		// the box collider is handled only when wid is 0.
		if (wid == 0) {
			vloeren [vid].GetComponent<BoxCollider> ().enabled = false;
		}
		vloeren [vid].GetComponent<MeshCollider> ().enabled = false;
		// Each hole or water type gets its own floor mesh and a matching mesh collider; gat_bottom
		// and gat_muur share mesh 1.
		if (type == "gat_midden") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [2];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [2];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else if (type == "gat_groot") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [4];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [4];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else if (type == "gat_bottom") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [1];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [1];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else if (type == "gat_top") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [3];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [3];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else if (type == "water_klein") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [6];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [6];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else if (type == "water") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [5];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [5];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else if (type == "gat_muur") {
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [1];
			vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [1];
			vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
		} else {
			// Any other type gets the plain mesh 0, which collides through the box collider when
			// wid is 0 and through a mesh collider otherwise.
			vloeren [vid].GetComponent<MeshFilter> ().mesh = vloeren_meshes [0];
			if (wid == 0) {
				vloeren [vid].GetComponent<BoxCollider> ().enabled = true;
			} else {
				vloeren [vid].GetComponent<MeshCollider> ().sharedMesh = vloeren_meshes [0];
				vloeren [vid].GetComponent<MeshCollider> ().enabled = true;
			}
		}

		Vector3 pos = vloeren [vid].GetComponent<Transform> ().localPosition;
		pos.z = spawnPoint;
		vloeren [vid].GetComponent<Transform> ().localPosition = pos;
		vid += 1;
		if (vid >= vloeren.Length) {
			vid = 0;
		}
	}

	public void spawnBackGround(string type, float spawnPoint) {
		int id = 0;
		// water_klein and gat_muur draw a special background from 0 to 3 and water draws one from
		// 5 to 8 (upper bounds are exclusive); every other type draws a regular background, and a
		// piece already in use causes another random draw.
		if (type == "water_klein") {
			id = Random.Range (0, 4);
			if (sbg_active [id] != 1) {
				special_bg [id].SetActive (true);
				Vector3 pos = special_bg [id].GetComponent<Transform> ().localPosition;
				pos.z = spawnPoint;
				special_bg [id].GetComponent<Transform> ().localPosition = pos;
				sbg_active [id] = 1;

				// The 100 offset marks the entry as a special background for cleanBackGrounds.
				background_queue [bq_spot] = 100 + id;
				bq_spot += 1;
				if (bq_spot >= background_queue.Length) {
					startCleaning = true;
					bq_spot = 0;
				}

				cleanBackGrounds ();
			} else {
				spawnBackGround (type, spawnPoint);
			}
		} else if (type == "water") {
			id = Random.Range (5, 9);
			if (sbg_active [id] != 1) {
				special_bg [id].SetActive (true);
				Vector3 pos = special_bg [id].GetComponent<Transform> ().localPosition;
				pos.z = spawnPoint;
				special_bg [id].GetComponent<Transform> ().localPosition = pos;
				sbg_active [id] = 1;

				background_queue [bq_spot] = 100 + id;
				bq_spot += 1;
				if (bq_spot >= background_queue.Length) {
					startCleaning = true;
					bq_spot = 0;
				}

				cleanBackGrounds ();
			} else {
				spawnBackGround (type, spawnPoint);
			}
		} else if (type == "gat_muur") {
			id = Random.Range (0, 4);
			if (sbg_active [id] != 1) {
				special_bg [id].SetActive (true);
				Vector3 pos = special_bg [id].GetComponent<Transform> ().localPosition;
				pos.z = spawnPoint;
				special_bg [id].GetComponent<Transform> ().localPosition = pos;
				sbg_active [id] = 1;

				background_queue [bq_spot] = 100 + id;
				bq_spot += 1;
				if (bq_spot >= background_queue.Length) {
					startCleaning = true;
					bq_spot = 0;
				}

				cleanBackGrounds ();
			} else {
				spawnBackGround (type, spawnPoint);
			}
		} else {
			id = Random.Range(0, backgrounds.Length);
			if (backgrounds_active [id] != 1) {
				backgrounds [id].SetActive (true);
				Vector3 pos = backgrounds [id].GetComponent<Transform> ().localPosition;
				pos.z = spawnPoint;
				backgrounds [id].GetComponent<Transform> ().localPosition = pos;
				backgrounds_active [id] = 1;

				background_queue [bq_spot] = id;
				bq_spot += 1;
				if (bq_spot >= background_queue.Length) {
					startCleaning = true;
					bq_spot = 0;
				}

				cleanBackGrounds ();
			} else {
				spawnBackGround(type, spawnPoint);
			}
		}
	}

	public void cleanUp() {
		if (startCleaning) {
			cleanBackGrounds ();
			cleanSectors ();
			print ("clean stuff");
		}
	}

	public void cleanBackGrounds() {
		if (startCleaning) {
			// Decodes the entry written by spawnBackGround and frees that piece so it can be drawn
			// again.
			if (background_queue [bq_clean] < 100) {
				backgrounds [background_queue [bq_clean]].SetActive (false);
				backgrounds_active [background_queue [bq_clean]] = 0;
			} else {
				special_bg [background_queue [bq_clean] - 100].SetActive (false);
				sbg_active [background_queue [bq_clean] - 100] = 0;
			}


			bq_clean += 1;
			if (bq_clean >= background_queue.Length) {
				bq_clean = 0;
			}
		}
	}
}
