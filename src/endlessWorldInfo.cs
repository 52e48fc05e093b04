using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A world card on the endless-mode screen, refreshed each time the screen opens. World 0 is the
/// mixed run (firstWorld), open as soon as endless mode is; every other world is open once the
/// same world is unlocked in world mode. The card shows the world's endless highscore.
/// </summary>
public class endlessWorldInfo : MonoBehaviour
{
	public int world_nmb;
	public string world_title;
	public bool firstWorld;
	public bool locked = true;
	public int highscore;
	public GameObject locked_content;
	public GameObject unlocked_content;
	public Text world_title_txt;
	public Text world_score_txt;

	/// <summary>
	/// Reads the same "rdr_world_locked_N" key as worldInfo; a missing key reads as 0, which means
	/// locked unless firstWorld. The highscore is the one goManager saves for this world at the end
	/// of an endless run, "rdr_endless_world_N_hs" with N the world id handed to playEndless.
	/// </summary>
	public void loadWorldInfo ()
	{
		int val = PlayerPrefs.GetInt ("rdr_world_locked_" + world_nmb);
		if (val == 1 || firstWorld) {
			unlocked_content.SetActive (true);
			locked_content.SetActive (false);
			locked = false;
		} else {
			unlocked_content.SetActive (false);
			locked_content.SetActive (true);
			locked = true;
		}
		world_title_txt.text = world_title;
		highscore = PlayerPrefs.GetInt ("rdr_endless_world_" + world_nmb + "_hs");
		world_score_txt.text = "HIGHSCORE: " + highscore.ToString ("n0");
	}
}
