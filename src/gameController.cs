/*
 * Runs the core of a game built around running and shooting. It keeps the score, the combo, the
 * per-level and per-run counters, and a timer. It loads world levels and an endless mode by
 * additively loading scenes behind a progress bar, flies the camera in, and blends the lighting
 * between worlds. It pays out the end-of-level bonuses and checks mission and achievement progress
 * through pg and SendMessage calls to mh. The string gameType ("world" or "endless") switches how
 * Update, scoring and goal UI behave. A session runs loadLevel or setupEndlessMode to reset state,
 * the fly-in or endless setup then starts the character and timer, pickups and kills update the
 * counters, and checkBonusScore or finishLevel ends the run.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameController : MonoBehaviour {
	public int currentWorld;
	public int currentLevel;
	/// <summary>
	/// Level time limit in seconds. loadLevel replaces it with the level's time_needed only for
	/// level indices above 3; earlier levels keep whatever value it already holds. Each whole
	/// second under the limit is worth 50 points at the finish.
	/// </summary>
	public int time_limit = 30;
	public int score;
	/// <summary>
	/// Three flags, one per star of a world level. collectStar sets index value-1 to 1, and both
	/// loaders clear all three. The flags are passed to the game-over screen.
	/// </summary>
	public int[] stars_collected;
	public float camSpeed = 2;
	public int stars;
	public Text scoreText;

	public charController char_obj;
	public tutController tut;
	public particleController pc;
	public shakeManager cs;
	public progressController pg;
	public loadManager lm;
	public goManager go;
	public navManager nm;
	public levelLoader ll;
	public optionsManager om;
	public cbSystemManager cbs;
	public statsManager sm;
	public giftManager gm;

	public Animator scoreAnim;
	public Animator[] starAnimator;
	public ParticleSystem[] finishParticles;

	/// <summary>
	/// Ring index into floatingText. It is advanced before use, so the first popup after a reset
	/// uses slot 1, and it wraps to 0 at the array length.
	/// </summary>
	public int fi;
	public moveText[] floatingText;

	public float shots_fired;
	public float shots_hit;
	public int time_played;
	public int coins_level;
	public int crates_level;
	public int enemies_level;
	public int targets_level;
	/// <summary>
	/// Counts consecutive "shot" score events. Each one adds combo*5 before the combo grows;
	/// killCombo and the loaders reset it to 0.
	/// </summary>
	public float combo;
	public bool worldLoaded = true;

	/// <summary>
	/// Ring index into backgroundFloatingText, advanced and wrapped in the same way as fi.
	/// </summary>
	public int fl_bg;
	public moveText[] backgroundFloatingText; 
	public GameObject backgroundConfetti;

	public string gameType = "world";
	public string camType = "default";

	public bool flawless = true;

	public Animator camAnim;

	public Image healthbar;
	public GameObject mh;
	public soundManager sc;
    public string currentLight = "hangar";
    public Color[] new_colors;
    public Color[] hangar_colors;
    public Color[] forest_colors;
    public Color[] hh_colors;
    public int resWidth = 1920; 
	public int resHeight = 1080; 

	public GameObject tutPopup;
	public GameObject tutText;
	public GameObject tuttext_energy;
	public GameObject tuttext_triggers;
	public GameObject tuttext_shooting;
	public GameObject tuttext_intro;
	public Text tutStep_text;

	/// <summary>
	/// Static handle to the instance, set again in both OnEnable and Awake. Other scripts can reach
	/// the controller without holding a reference.
	/// </summary>
	public static gameController ggc;

	public Camera[] cameras;
	/// <summary>
	/// Index of the enabled camera in cameras. Index 0 is the only view that keeps the UI camera
	/// on, and takeScreenShot renders through this camera.
	/// </summary>
	public int cid;

	public bool levelCompleted;
	public int level_accuracy;
	public int level_energy_left;
	public Transform particleContainer;
	public Transform[] particles_pos;
	public Transform endlessScorePos;
	public GameObject endlessStats;

	public GameObject[] ui_goals;
	public Image[] ui_goals_icons;
	public Text[] ui_goals_labels;
	/// <summary>
	/// Latched to true the first time a world level runs past time_limit, so the goal's "fail"
	/// animation plays once per level. loadLevel clears it.
	/// </summary>
	public bool go_time_failed = false;
	public ParticleSystem sneeuw;
	public GameObject uiCam;
	public bool paused;

	public GameObject bossFight_Title;
	public GameObject energyLost_title;
	public Light main_light;

	public Transform cam_mover;
	public Transform startPos;
	public bool camActive;
	/// <summary>
	/// Handle to the running fly-in coroutine. restartGame needs it to stop the fly-in.
	/// </summary>
	public Coroutine camMove;

	public Text el_score_label;
	public Animator el_score_anim;
	public int elb;
	public GameObject[] el_bonus_obj;
	public Text[] el_bonus_labels;

	public bool cam_shown;
	public endlessController elc;
	public GameObject stars_ui;
	public GameObject meters_ui;
	public float meters_run;
	/// <summary>
	/// Distance run since damagePos, in the same units as meters_run. The damage-distance missions
	/// measure from here.
	/// </summary>
	public float meters_run_damage;
	/// <summary>
	/// Offset subtracted from the run distances before they are compared with pg.max_status in the
	/// distance missions. setupEndlessMode resets it to 0.
	/// </summary>
	public float meters_runs_mission;
	public float damagePos;
	public Text meters_label;

	public bool endlessLoaded;

	public Image loading_bar;
	public Text loading_percentage;
	public Text loading_mode;
	public Text loading_dsc;
	public Text loadtips;
	public Text pausetips;

	public string[] playtips;
	public bool loading_endless;

	public int currentTimer;
	/// <summary>
	/// startTime and pauseTime feed the running time: timeTaken = Time.time - startTime -
	/// pauseTime, computed each frame in Update while timerRunning.
	/// </summary>
	public float startTime;
	public float pauseTime;
	public float timeTaken;
	public bool timerRunning;
	public float miliseconds;
	public Text timerText;
    public GameObject uiCam_ss;
    /// <summary>
    /// Robot index used by cycleRobots, which wraps it from 4 back to 0.
    /// </summary>
    public int rid;
	/// <summary>
	/// The *_ds counters count for the whole run and are used for lifetime achievement checks and
	/// endless bonuses. The *_level counters count per world level and are used for goals and
	/// finish bonuses.
	/// </summary>
	public int crates_ds;
	public int targets_ds;
	public int gameCoins;
	public int energy_pickup;
	public int enemies_ds;

	public void OnEnable() {
		// Re-registers the static handle whenever the component is enabled again.
		ggc = this;
	}

	public void Awake() {
		ggc = this;
		// Caps the frame rate at 60. The scene load below is additive so the scene holding this
		// controller stays loaded.
		Application.targetFrameRate = 60;

		//Load the minimal scene when the game gets started
		SceneManager.LoadSceneAsync(lm.current_scene,LoadSceneMode.Additive);
	}

	//change score and floating text
	public void increaseScore(int amount, Transform pos, string message){
		// Only shot scores take part in the combo. Example: amount 10 with combo 3 gives 10 + 15 =
		// 25 points, and the combo then becomes 4.
		if (message == "shot") {
			amount = amount + ((int)combo * 5);
			combo += 1;
		} 
		score = score + amount;
		scoreText.text = score.ToString("n0");

		// Random.Range with int bounds excludes the upper bound, so this picks "pop1" or "pop2"
		// with equal odds.
		if (Random.Range (0, 2) == 1) {
			scoreAnim.Play ("pop1");
		} else {
			scoreAnim.Play ("pop2");
		}

		fi += 1;
		if (fi >= floatingText.Length) {
			fi = 0;
		}

		// During play, "score" and "shot" messages are replaced by the signed amount (for example
		// "+1,250") and the amount is passed along. Any other message is shown as given with 0.
		// After completion, the bonus texts from checkBonusScore use the slower popup.
		if (!levelCompleted) {

			if (message == "score" || message == "shot") {
				message = "+" + amount.ToString ("n0");
				floatingText [fi].popText (pos, message, amount);
			} else {
				floatingText [fi].popText (pos, message, 0);
			}

		} else {
			floatingText [fi].popTextSlow (pos, message);
		}
	}

	/// <summary>
	/// Adds points without touching the combo. It shows them in a separate side-text pool, shakes
	/// the camera, and moves the confetti burst to pos before playing it.
	/// </summary>
	public void increaseBackgroundScore(int amount, Transform pos, string message){
		//increase current score
		score = score + amount;
		scoreText.text = score.ToString("n0");

		//play score pop up
		if (Random.Range (0, 2) == 1) {
			scoreAnim.Play ("pop1");
		} else {
			scoreAnim.Play ("pop2");
		}

		//Play floating text
		fl_bg += 1;
		if (fl_bg >= backgroundFloatingText.Length) {
			fl_bg = 0;
		}
		backgroundFloatingText [fl_bg].popTextSide (pos, message);
		// Static call, so it shakes whichever camera the shake manager controls; it does not use
		// the cs field.
		shakeManager.Shake (0.2f, 0.2f);
		//Play on crate confetti
		backgroundConfetti.GetComponent<Transform> ().position = pos.position;
		backgroundConfetti.GetComponent<ParticleSystem> ().Play ();

	}

	public void killCombo(){
		// The next shot score gets no combo bonus, because combo*5 is 0.
		combo = 0;
	}

	// The distance at which far objects fade and hide, from its base distance: without
	// performance mode (the lighter graphics, at 2/3 resolution) they are drawn at 2/3 of it.
	public float setDrawRange(float range){
		if (om.performance_mode) {
			return range;
		}
		return range * 0.6667f;
	}
	//Ingame useability
	public void switchCamera(){
        // Cycles through cameras, turning them all off before turning the chosen one on, so
        // exactly one camera renders.
        cid += 1;
		if (cid >= cameras.Length) {
			cid = 0;
		}

		for (int i = 0; i < cameras.Length; i++) {
			cameras [i].enabled = false;
		}
		// The UI camera is shown, and its "show" animation played, only when the first camera is
		// selected.
		if (cid == 0) {
			uiCam.SetActive (true);
			uiCam.GetComponent<Animator> ().Play ("show");
		} else {
			uiCam.SetActive (false);
		}
		cameras [cid].enabled = true;
	}

	public void pauseCam(){
		// Toggles between full speed and a full stop. Time.time is scaled time, so the timer value
		// computed in Update does not advance while paused.
		if (paused == false) {
			Time.timeScale = 0;
			paused = true;
		} else {
			Time.timeScale = 1;
			paused = false;
		}
	}

	//Load world or specifc level
	public void loadWorld(int wid) {
		// World ids 0 to 3 each pick a leaderboard. Any other id keeps the initial "lb_tut".
		currentWorld = wid;
		string sn = "lb_tut";
		if (wid == 0) {
			sn = "lb_tut";
		} else if (wid == 1) {
			sn = "lb_hangar";
		} else if (wid == 2) {
			sn = "lb_forest";
		} else if (wid == 3) {
			sn = "lb_haunted_house";
		}
		mh.SendMessage ("setLeaderBoard", sn);

		// Ids 0 and 1 use the hangar lighting, 2 uses forest, and anything above 2 uses haunted
		// house. changeLights returns at once if that lighting is already active.
		if (wid <= 1) {
			StartCoroutine (changeLights ("hangar", 0.5f));
		} else if (wid <= 2) {
			StartCoroutine (changeLights ("forest", 0.5f));
		} else {
			StartCoroutine (changeLights ("haunted_house", 0.5f));
		}
	}

	/// <summary>
	/// Prepares and starts world level lid. It resets the camera, goal UI and counters, loads the
	/// world's scene if another scene is current, then hands the level to levelContainer.wlc. It
	/// must run as a coroutine because of the scene wait.
	/// </summary>
	public IEnumerator loadLevel(int lid) {
		if (cbSystemManager.iphonex ) {
			camAnim.Play ("camDefault_x", -1, 0.0f);
		} else {
			camAnim.Play ("camDefault", -1, 0.0f);
		}
		cam_shown = false;
		meters_run = 0;
		meters_run_damage = 0;
		// Clears the recharge timer so a new level does not inherit a recharge in progress.
		char_obj.rm.recharge_time = 0;

		gameType = "world";
		mh.SendMessage ("setGameType", gameType);
		// World 0 shows the tutorial popup and text. Other worlds hide every tutorial element so
		// none are left over from the tutorial.
		if (currentWorld != 0) {
			tutPopup.SetActive (false);
			tutText.SetActive (false);
			tuttext_energy.SetActive (false);
			tuttext_intro.SetActive (false);
			tuttext_shooting.SetActive (false);
			tuttext_triggers.SetActive (false);
		} else {
			tutPopup.SetActive (true);
			tutText.SetActive (true);
		}
		stars_ui.SetActive (true);
		meters_ui.SetActive (false);
		currentLevel = lid;

		// Level label for analytics. Example: world index 1 with level_nmb 4 gives "2-4".
		mh.SendMessage ("setLevel", (currentWorld + 1) + "-" + ll.levelInfoContainers [currentLevel].level_nmb);

		// Levels whose level_nmb is 25 show goal slots 0, 4, 5 and 7 and hide the coin, crate and
		// flawless slots.
		if (ll.levelInfoContainers [currentLevel].level_nmb == 25) {
			ui_goals [5].SetActive (true);
			ui_goals [0].SetActive (true);
			ui_goals [4].SetActive (true);
			ui_goals [7].SetActive (true);
			ui_goals_labels [0].text = "00:00:00";

			ui_goals [1].SetActive (false);
			ui_goals [2].SetActive (false);
			ui_goals [3].SetActive (false);
			ui_goals [6].SetActive (false);
		} else {
			ui_goals [5].SetActive (true);
			ui_goals [0].SetActive (true);
			ui_goals_labels [0].text = "00:00:00";

			ui_goals [4].SetActive (false);
			ui_goals [7].SetActive (false);
			ui_goals [3].SetActive (false);
			ui_goals [6].SetActive (true);

			ui_goals [1].SetActive (true);
			//coins_needed
			if (ll.levelInfoContainers [currentLevel].coins_needed > 0) {
				ui_goals_icons [0].sprite = nm.icon_sprites [0];
				ui_goals_labels [1].text = "0 / " + ll.levelInfoContainers [currentLevel].coins_needed;

			} else if (ll.levelInfoContainers [currentLevel].targets_needed > 0) {
				ui_goals_labels [1].text = "0 / " + ll.levelInfoContainers [currentLevel].targets_needed;
				ui_goals_icons [0].sprite = nm.icon_sprites [1];

			} else {
				ui_goals [3].SetActive (true);
				ui_goals [1].SetActive (false);
			}
			//crates    
			if (ll.levelInfoContainers [currentLevel].crates_needed > 0) {
				ui_goals [2].SetActive (true);
				ui_goals [3].SetActive (false);
				ui_goals_labels [2].text = "0 / " + ll.levelInfoContainers [currentLevel].crates_needed;
				ui_goals_icons [1].sprite = nm.icon_sprites [2];

			} else if (ll.levelInfoContainers [currentLevel].enemies_needed > 0) {
				ui_goals [2].SetActive (true);
				ui_goals [3].SetActive (false);
				ui_goals_labels [2].text = "0 / " + ll.levelInfoContainers [currentLevel].enemies_needed;
				ui_goals_icons [1].sprite = nm.icon_sprites [3];

			} else {
				ui_goals [2].SetActive (false);
				ui_goals [3].SetActive (true);
			}

		}
		//scoreawd
		score = 0;
		stars = 0;
		stars_collected [0] = 0;
		stars_collected [1] = 0;
		stars_collected [2] = 0;
		scoreText.text = score.ToString ();

		shots_fired = 0;
		shots_hit = 0;

		levelCompleted = false;
		flawless = true;
		combo = 0;

		coins_level = 0;
		gameCoins = 0;
		crates_level = 0;
		enemies_level = 0;
		targets_level = 0;
		crates_ds = 0;
		enemies_ds = 0;
		energy_pickup = 0;
		targets_ds = 0;
		go_time_failed = false;

		time_played = 0;

		// Only levels past index 3 take their own limit; earlier ones keep the current time_limit.
		if (currentLevel > 3) {
			time_limit = ll.levelInfoContainers [currentLevel].time_needed;
		}

		// Sends the character to its load target before any scene swap, so it starts from a known
		// position.
		char_obj.moveTarget = char_obj.load_target;

		bool loading = false;
		// A scene load happens only when a different scene is current; replaying within the same
		// world skips the loading screen. Tips start rotating every 3 seconds.
		if (lm.current_scene != lm.world_scenes[currentWorld]) {
			InvokeRepeating ("cycleTips", 0.0f, 3.0f);
			loading_mode.text = "LOADING WORLD MODE...";
			loading_bar.fillAmount = 0.0f;
			loading_percentage.text = "0%";
			loading = true;


			// The half-second pause lets the loading UI appear before the old scene is unloaded.
			yield return new WaitForSeconds (0.5f);
			SceneManager.UnloadSceneAsync (lm.current_scene);

			AsyncOperation op = SceneManager.LoadSceneAsync (lm.world_scenes [currentWorld], LoadSceneMode.Additive);
            while (op.progress < 1)
            {
                // The bar runs 0.1 ahead of the reported progress. Example: progress 0.45 shows a
                // bar at 0.55 and "55%". The step text comes from the first threshold the progress
                // fits under; above 0.8 the last text stays.
                loading_bar.fillAmount = op.progress + 0.1f;
                loading_percentage.text = string.Empty + Mathf.Round(loading_bar.fillAmount * 100) + "%";

                if (op.progress <= .2f)
                {
                    loading_dsc.text = ".setting up levels";
                }
                else if (op.progress <= .3f)
                {
                    loading_dsc.text = ".placing obstacles";
                }
                else if (op.progress <= .4f)
                {
                    loading_dsc.text = ".placing coins";
                }
                else if (op.progress <= .6f)
                {
                    loading_dsc.text = ".placing energy pickups";
                }
                else if (op.progress <= .8f)
                {
                    loading_dsc.text = ".placing stars";
                }
                // Waits a frame between polls, so the bar updates while the scene streams in.
                yield return 0;
            }
            // The two mode flags are kept opposite, and current_scene is updated so the next call
            // can tell whether a reload is needed.
            worldLoaded = true;
			endlessLoaded = false;
			lm.current_scene = lm.world_scenes[currentWorld];
			yield return new WaitForSeconds (0.25f);

			
		}
		// Runs on both paths; it stops tip cycling that only the loading path started.
		CancelInvoke ("cycleTips");
		if (loading) {

			StartCoroutine (lm.hideLoadingUI ());
			loading = false;
		}

		// Boss references are read from the static level container only after any scene load has
		// finished.
		ll.boss1 = levelContainer.wlc.boss1;
		ll.boss2 = levelContainer.wlc.boss2;
		ll.boss3 = levelContainer.wlc.boss3;
		mh.SendMessage ("startLevel");

        // Frees the three character render textures before the character is reset and the level is
        // built.
        cleanRenderTextures();
        char_obj.resetChar ();
		levelContainer.wlc.loadWorld (currentWorld);
		levelContainer.wlc.loadLevel (lid);
	}
		
	//camera functions
	public IEnumerator startCamAnim(string type){
		// Level indices 28, 53 and 78 (the ones completeBoss gives boss achievements for) get a
		// fixed intro. Other levels place cam_mover at the level end's z and fly back to startPos
		// over camSpeed seconds.
		if (currentLevel != 28 && currentLevel != 53 && currentLevel != 78) {
			Vector3 pos = cam_mover.position;
			pos.z = levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().endTarget.position.z;
			cam_mover.position = pos;
			camMove = StartCoroutine (SmoothMove (cam_mover.position, startPos.position, camSpeed));
			// SmoothMove reads camType when the fly-in ends: "default" starts play, and any other
			// value shows the tutorial start button instead.
			camType = type;
		} else {
			Vector3 pos = cam_mover.position;
			pos.z = -8;
			cam_mover.position = pos;

			if (cbSystemManager.iphonex) {
				camAnim.Play ("showBossIntro_x");
			} else {
				camAnim.Play ("showBossIntro");
			}
			bossFight_Title.SetActive (true);

			// The boss path has no fly-in. After the 2-second title it starts the character and
			// timer itself, and hides the current mission if missions remain.
			yield return new WaitForSeconds (2.0f);
			char_obj.startGame ();
			startTimer ();

			if (pg.currentMission < pg.mission_progress.Length) {
				StartCoroutine (pg.hideCurrentMission (0.0f));
			}

			bossFight_Title.SetActive (false);

		}
	}

	public IEnumerator SmoothMove(Vector3 startpos, Vector3 endpos, float seconds){
		// camActive keeps a second fly-in from starting while one is running. restartGame clears
		// it when it stops the coroutine.
		if (!camActive) {
			float t = 0;
			camActive = true;
			// The short delay comes before pause is enabled and recording may start, both through
			// mh.
			yield return new WaitForSeconds (0.25f);
			mh.SendMessage ("enablePause");
			if (om.allow_recording) {
				mh.SendMessage ("startRecording");
			}

			while (t <= 1.0f) {
				// t grows by the frame time divided by the duration. Example: 2 seconds at 60 fps
				// adds about 0.0083 per frame, so the move takes about 120 frames. SmoothStep
				// eases both ends of the move.
				t += Time.deltaTime / seconds;
				cam_mover.position = Vector3.Lerp (startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
				// When the move completes, play begins on one of two paths chosen by camType. The
				// flag is then cleared so the next level can fly in.
				if (t >= 1) {
					if (camType == "default") {
						char_obj.startGame ();
						startTimer ();
					} else {
						levelContainer.wlc.tut.showStartBtn ();
					}
					if (pg.currentMission < pg.mission_progress.Length) {
						StartCoroutine (pg.hideCurrentMission (0.0f));
					}
					camActive = false;
					yield return 0;


				}
				yield return 0;
			}
		}
	}

    public IEnumerator changeLights(string world, float seconds) {
        // The forest starts snow even when its lighting is already current and nothing else
        // changes.
        if (world == "forest")
        {
            sneeuw.Play();
        }
		// Blends from the current light, ambient and fog colours to the target world's palette
		// over the given seconds. The start colours are captured first so each frame lerps from
		// fixed ends.
		if(currentLight != world){ 
			currentLight = world;
			float t = 0;
		 	Color currentLightColor = main_light.color;
			Color currentSkyColor = RenderSettings.ambientSkyColor;
			Color currentEqColor = RenderSettings.ambientEquatorColor;
			Color currentGroundColor = RenderSettings.ambientGroundColor;
			Color currentFogColor = RenderSettings.fogColor;

			// new_colors is filled in a fixed order: 0 light, 1 ambient sky, 2 equator, 3 ground,
			// 4 fog. An unknown world name leaves the previous palette in it.
			if (world == "hangar") {
				for (int a = 0; a < new_colors.Length; a++) {
					new_colors [a] = hangar_colors [a];
				}
                sneeuw.Stop();
            } else if (world == "forest") {
				for (int a = 0; a < new_colors.Length; a++) {
					new_colors [a] = forest_colors [a];
				}
                sneeuw.Play();
            } else if (world == "haunted_house") {
				for (int a = 0; a < new_colors.Length; a++) {
					new_colors [a] = hh_colors [a];
				}
                sneeuw.Stop();
            }

 			while (t <= 1.0f) {
                // Same easing as the camera move: t reaches 1 after the given seconds of scaled
                // time.
                t += Time.deltaTime / seconds;
			
				main_light.color = Color.Lerp(currentLightColor, new_colors[0], Mathf.SmoothStep(0f, 1f, t));
				RenderSettings.ambientSkyColor = Color.Lerp(currentSkyColor, new_colors[1], Mathf.SmoothStep(0f, 1f, t));
				RenderSettings.ambientEquatorColor = Color.Lerp(currentEqColor, new_colors[2], Mathf.SmoothStep(0f, 1f, t));
				RenderSettings.ambientGroundColor = Color.Lerp(currentGroundColor, new_colors[3], Mathf.SmoothStep(0f, 1f, t));
				RenderSettings.fogColor = Color.Lerp(currentFogColor, new_colors[4], Mathf.SmoothStep(0f, 1f, t));

				yield return null;

            }
            // Sets the exact target colours once the loop ends.
            main_light.color = new_colors[0];
            RenderSettings.ambientSkyColor = new_colors[1];
            RenderSettings.ambientEquatorColor = new_colors[2];
            RenderSettings.ambientGroundColor = new_colors[3];
            RenderSettings.fogColor = new_colors[4];
        }
	}

	public void startTimer() {
		// Clears any paused time and restarts the clock from now. Update derives timeTaken from
		// these values.
		pauseTime = 0;
		startTime = Time.time;
		timeTaken = 0;
		timerRunning = true;
	}
	public void stopTimer() {
		// Leaves timeTaken at its last value, so the finish code reads the final time.
		timerRunning = false;
	}
	public void increaseTime() {
		// Counts one more second played and schedules startTimer one second later. completeBoss
		// and checkBonusScore cancel that pending call.
		time_played += 1;
		Invoke ("startTimer", 1);
	}

	//Level Completion functions
	public void completeBoss(int nmb) {
		CancelInvoke ("startTimer");
		levelCompleted = true;
		char_obj.finishBoss ();
		StartCoroutine (go.showGameOver (score, currentLevel, 0, stars, stars_collected[0], stars_collected[1], stars_collected[2], "COMPLETED!"));
		pg.saveProgress ();

		// Each of the three boss level indices maps to its own achievement id.
		if (currentLevel == 28) {
			mh.SendMessage ("submitAchievement", "cb_ach_hangar_boss");
		} else if( currentLevel == 53) {
			mh.SendMessage ("submitAchievement", "cb_ach_forest_boss");
		} else if (currentLevel == 78) {
			mh.SendMessage ("submitAchievement", "cb_ach_hh_boss");
		}
	}

	public IEnumerator completeTutorialLevel(float finish) {
		// Moves the finish effects to the finish z and fires every finish particle with a sound
		// and a shake, one every 0.1 seconds.
		Vector3 pos = particleContainer.position;
		pos.z = finish;
		particleContainer.position = pos;
        int i = 0;
		while (i < finishParticles.Length) {
            finishParticles [i].Play ();
			sc.playSound (25);
			shakeManager.Shake (0.2f, 0.1f);
			yield return new WaitForSeconds (0.1f);
            i++;
		}
	}

    /// <summary>
    /// Ends a world level and pays out its bonuses one at a time, each with its own particle slot,
    /// sound, shake and half-second wait. Then it shows game over and saves. levelCompleted guards
    /// it, so a second call does nothing; the flawless checked below is this parameter, not the
    /// field.
    /// </summary>
    public IEnumerator checkBonusScore(float energy, bool flawless, float finish){
		if (!levelCompleted) {
			//calculate bonusses
			float accuracy = (shots_hit / shots_fired) * 1000;
			float energy_bonus = energy * 1000;

			//Stop Timer
			CancelInvoke ("startTimer");
			levelCompleted = true;

			level_accuracy = (int)((shots_hit / shots_fired) * 100);
			// Keeps the stored accuracy from going below 0.
			if (level_accuracy <= 0) {
				level_accuracy = 0;
			}
			level_energy_left = (int)(energy * 100);

            //Move particle position
            Vector3 pos = particleContainer.position;
            pos.z = finish ;
            particleContainer.position = pos;
            // Index of the last bonus slot used. It starts at -1 and each awarded bonus takes the
            // next particle and position, so up to eight slots can be used.
            int pid = -1;
			//Show daily mission complete
			if (currentLevel == 3 && pg.currentMission == 0) {
				StartCoroutine (pg.showMissionComplete (0.0f));
			}
			//accuracy status check
			if (pg.currentMission == 6 || pg.currentMission == 13 || pg.currentMission == 26 || pg.currentMission == 34 || pg.currentMission == 42 || pg.currentMission == 73 || pg.currentMission == 78) {
				// The accuracy missions need more than 10 shots and at least pg.max_status
				// percent. The achievement needs accuracy 1000, meaning every shot hit, outside
				// the tutorial world.
				if (shots_fired > 10 && (int)((shots_hit / shots_fired) * 100) >= pg.max_status) {
					StartCoroutine (pg.showMissionComplete (0.0f));
				}

				if (accuracy >= 1000 && currentWorld != 0) {
					mh.SendMessage ("submitAchievement", "cb_ach_accuracy");	
				}
			}
			//3stars
			if (stars == 3 && pg.currentMission == 4) {
				StartCoroutine (pg.showMissionComplete (0.0f));
			}
			//check flawless
			if (flawless && pg.currentMission == 3) {
				StartCoroutine (pg.showMissionComplete (0.0f));
			}
			//check coins
			if (pg.currentMission == 2 && coins_level > 1) {
				if (coins_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_coins) {
					StartCoroutine (pg.showMissionComplete (0.0f));
				}
			} 
			//check crates
			if (pg.currentMission == 7 && crates_level > 1) {
				if (crates_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_crates) {
					StartCoroutine (pg.showMissionComplete (0.0f));
				}
			} 
			//check targets
			if (pg.currentMission == 10 && targets_level > 1) {
				if (targets_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_targets) {
					StartCoroutine (pg.showMissionComplete (0.0f));
				}
			} 
			//track distance
			meters_run = char_obj.playerStrafeObject.position.z;
			pg.distance_covered += meters_run;
			mh.SendMessage("trackDistance", (int)meters_run);

			//track energy and display bonus
			if (currentLevel != 0 && energy > 0.0f) {
				if ((energy*100) >= 99 && currentWorld != 0) {
					mh.SendMessage("submitAchievement", "cb_ach_energy");
				}

				if (pg.currentMission == 8 || pg.currentMission == 16 || pg.currentMission == 20 || pg.currentMission == 28 || pg.currentMission == 38 || pg.currentMission == 76) {
					if ((energy * 100) >= pg.max_status) {
						StartCoroutine (pg.showMissionComplete (0.0f));
					}
				}
                pid += 1;
                // Example: energy 0.8 adds 800 points, labelled "80% Energy left" and "+800".
                increaseScore((int)energy_bonus, particles_pos[pid], (int)(energy * 100) + "% Energy left\n+" + energy_bonus.ToString("n0"));
                finishParticles [pid].Play ();
                sc.playSound (24);
                shakeManager.Shake(0.2f, 0.1f);
                yield return new WaitForSeconds(0.5f);

            }
            //track accuracy and display bonus
            if (shots_fired > 10 && (int)((shots_hit / shots_fired) * 100) >= 25){ 
                pid += 1;
                finishParticles[pid].Play();
                sc.playSound(24);
                increaseScore((int)accuracy, particles_pos[pid], (int)((shots_hit / shots_fired) * 100) + "% Accuracy\n+" + ((int)accuracy).ToString("n0"));
                mh.SendMessage("trackAccuracy", (int)((shots_hit / shots_fired) * 100));
                shakeManager.Shake(0.2f, 0.1f);
                yield return new WaitForSeconds(0.5f);
            }
			// Lifetime shot totals are updated whether or not the accuracy bonus was paid.
			pg.shots_fired += shots_fired;
			pg.shots_hit += shots_hit;
			
			//track coin and display bonus
			if (coins_level > 0){
				// Pays 25 per coin, only when the level's maximum was reached. Example: 20 coins
				// pays 500.
				if (coins_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_coins) {
                    pid += 1;
                    finishParticles[pid].Play();
                    sc.playSound(24);
                    int coins_bonus = 25 * coins_level; 
					increaseScore (coins_bonus, particles_pos [pid], "ALL COINS COLLECTED!\n+" + coins_bonus.ToString("n0"));
                    shakeManager.Shake(0.2f, 0.1f);
                    yield return new WaitForSeconds(0.5f);
				}
			}
			//track crate and display bonus
			if (crates_level > 0){
				if (crates_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_crates) {
                    pid += 1;
                    finishParticles[pid].Play();
                    sc.playSound(24);
                    int crate_bonus = 25 * crates_level;
                    increaseScore(crate_bonus, particles_pos[pid], "ALL CRATES DESTROYED!\n+" + crate_bonus.ToString("n0"));
                    mh.SendMessage("trackCrates", crates_level);
                    shakeManager.Shake(0.2f, 0.1f);
                    yield return new WaitForSeconds(0.5f);
				}
			}
			// Lifetime crate total gets this level's count whether or not the bonus was paid;
			// targets and enemies below work the same way.
			pg.crates_destroyed += crates_level;
			//track target and display bonus
			if (targets_level > 0){
				if (targets_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_targets) {
                    pid += 1;
                    finishParticles[pid].Play();
                    sc.playSound(24);
                    int targets_bonus = 25 * targets_level;
                    increaseScore(targets_bonus, particles_pos[pid], "ALL TARGETS DESTROYED!\n+" + targets_bonus.ToString("n0"));
                    mh.SendMessage("trackTargets", targets_level);
                    shakeManager.Shake(0.2f, 0.1f);
                    yield return new WaitForSeconds(0.5f);
				}
			}
			pg.targets_destroyed += targets_level;
			//track enemies and display bonus
			if (enemies_level > 0){
				if (enemies_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_enemies) {
                    pid += 1;
                    finishParticles[pid].Play();
                    sc.playSound(24);
                    // Enemies pay 50 each, twice the rate of coins, crates and targets.
                    int enemies_bonus = 50 * enemies_level;
                    increaseScore(enemies_bonus, particles_pos[pid], "ALL ENEMIES DESTROYED!\n+" + enemies_bonus.ToString("n0"));
                    mh.SendMessage("trackEnemies", enemies_level);
                    shakeManager.Shake(0.2f, 0.1f);
                    yield return new WaitForSeconds(0.5f);
				}
			}

			pg.enemies_killed += enemies_level;

			//Track Time
			if ((int)timeTaken < time_limit) {
                pid += 1;
                finishParticles[pid].Play();
                sc.playSound(24);
                float time_bonus = (time_limit - (int)Mathf.Round(timeTaken))*50;
                increaseScore((int)time_bonus, particles_pos[pid], "Time Bonus!\n+" + time_bonus.ToString("n0"));
                shakeManager.Shake(0.2f, 0.1f);
                yield return new WaitForSeconds(0.5f);
			}

			// Time played is credited to the lifetime total and to the current robot, and the
			// robot saves its own progress at once.
			pg.time_played += (int)timeTaken;
			pg.robots [pg.currentRobot].GetComponent<robotInfo> ().time_played += (int)timeTaken;
			pg.robots [pg.currentRobot].GetComponent<robotInfo> ().saveProgress ();

			//check flawless bonus
			if (flawless) {
                pid += 1;
                finishParticles[pid].Play();
                sc.playSound(24);
                increaseScore(500, particles_pos[pid], "FLAWLESS!\n+500");
                mh.SendMessage("trackEvent", "Flawless");
                shakeManager.Shake(0.2f, 0.1f);
                yield return new WaitForSeconds(0.5f);
			}
			
			if (stars == 3) {
                pid += 1;
                finishParticles[pid].Play();
                sc.playSound(24);
                increaseScore(500, particles_pos[pid], "ALL STARS COLLECTED!\n+500");
				if (currentWorld != 0) {
					mh.SendMessage ("submitAchievement", "cb_ach_star");
				}

				shakeManager.Shake(0.2f, 0.1f);
                yield return new WaitForSeconds(0.5f);
            }
            //play finish particles

            if (pid >= 0) {
                int i = pid;
                while (i < finishParticles.Length) {
                    finishParticles [i].Play ();
                    sc.playSound (25);
                    shakeManager.Shake (0.2f, 0.1f);
                    yield return new WaitForSeconds (0.1f);
                    i++;
                }
            } 

			StartCoroutine (go.showGameOver (score, currentLevel, 0, stars, stars_collected[0], stars_collected[1], stars_collected[2], "COMPLETED!"));
			pg.saveProgress ();
		}
	}

	/// <summary>
	/// Works out a score with the same bonus rules as checkBonusScore, without any UI. Boss level
	/// indices (28, 53, 78) keep the raw score. Unlike checkBonusScore, the accuracy check here
	/// needs more than 1 shot, and flawless is read from the character.
	/// </summary>
	public void getFinalScore(float energy){
		int baseScore = score;
		if (gameType == "world") {
			if (currentLevel != 28 && currentLevel != 53 && currentLevel != 78) {
				//Track energy and display bonus
				if (currentLevel != 0 && energy > 0.0f) {
					baseScore += (int)(energy * 1000);
				}

				//Track accuracy and display bonus
				if (shots_fired > 1 && (int)((shots_hit / shots_fired) * 100) >= 25) {
					baseScore += (int)((shots_hit / shots_fired) * 1000);
				}	

				//track coin and display bonus
				if (coins_level > 0){
					if (coins_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_coins) {
						baseScore += 25 * coins_level;
					}
				}
				//track crate and display bonus
				if (crates_level > 0){
					if (crates_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_crates) {
						baseScore += 25 * crates_level;
					}
				}
				//track target and display bonus
				if (targets_level > 0){
					if (targets_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_targets) {
						baseScore += 25 * targets_level;
					}
				}
				//track enemies and display bonus
				if (enemies_level > 0){
					if (enemies_level >= levelContainer.wlc.levelContainer_obj [levelContainer.wlc.container_id].GetComponent<levelController> ().max_enemies) {
						int enemies_bonus = 50 * enemies_level;
						baseScore += 50 * enemies_level;
					}
				}
				//Track Time
				if ((int)timeTaken < time_limit) {
					// The time bonus here uses the truncated time. Example: limit 30 and 21.6 s
					// gives (30 - 21) * 50 = 450.
					baseScore += (time_limit - (int)timeTaken)*50;
				}

				//check flawless bonus
				if (char_obj.flawless) {
					baseScore += 500;
				}

				if (stars == 3) {
					baseScore += 500;
				}
			} else {
				baseScore = score;
			}
		} else {
			//Track accuracy and display bonus
			if (shots_fired > 1 && (int)((shots_hit / shots_fired) * 100) >= 25) {
				baseScore += (int)(shots_hit / shots_fired) * 1000;
			}	

			// Endless mode scales distance by a tiered multiplier that rises from 1 below 100 to 2
			// at 5000 and above. Example: 1200 is under 1500, so it is multiplied by 1.3 to add
			// 1560.
			float meters = meters_run;
			float multiplier = 1;

			if (meters_run < 100) {
				multiplier = 1;
			} else if (meters_run < 250) {
				multiplier = 1.1f;
			} else if (meters_run < 500) {
				multiplier = 1.2f;
			} else if (meters_run < 1000) { 
				multiplier = 1.25f;
			} else if (meters_run < 1500) {
				multiplier = 1.3f;
			} else if (meters_run < 2000) {
				multiplier = 1.35f;
			} else if (meters_run < 2500) {
				multiplier = 1.4f;
			} else if (meters_run < 3000) {
				multiplier = 1.45f;
			} else if (meters_run < 3500) {
				multiplier = 1.55f;
			} else if (meters_run < 4000) { 
				multiplier = 1.6f;
			} else if (meters_run < 4500) {
				multiplier = 1.65f;
			} else if (meters_run < 5000) {
				multiplier = 1.75f;
			} else {
				multiplier = 2f;
			}
			baseScore += (int)(meters * multiplier);

			// Stars and each destroyed-object count add 25 apiece, but only when that count is
			// above 1. Example: 3 stars add 75, and a single crate adds nothing.
			if (stars > 1) {
				int stars_bonus = stars * 25;
				baseScore += stars_bonus;
			}

			if (crates_ds > 1) {
				int crate_bonus = crates_ds * 25;
				baseScore += crate_bonus;
			}
			if (targets_ds > 1) {
				int targets_bonus = targets_ds * 25;
				baseScore += targets_bonus;
			}
			if (enemies_ds > 1) {
				int enemies_bonus = enemies_ds * 25;
				baseScore += enemies_bonus;
			}

		}
	}

	public void checkEndlessBonusScore() {

		// Plays the end sound, stores the run's accuracy, shows the endless game-over with the raw
		// score, and saves.
		sc.playSound (26);

		//Show levelcomplete and tracking UI (a run without shots has 0% accuracy)
		level_accuracy = shots_fired > 0 ? (int)((shots_hit / shots_fired) * 100) : 0;

		StartCoroutine (go.showEndlessGameOver (score));
		pg.saveProgress ();
	}

	public void hideEndlessBonusUI() {
		
	}

	/// <summary>
	/// "endless" takes the endless path. Any other state string is passed to the game-over screen
	/// as its title, and progress is saved in both cases.
	/// </summary>
	public void finishLevel(string state){
		//check if endless
		if (state == "endless") {
			checkEndlessBonusScore ();
		} else {
			StartCoroutine (go.showGameOver (score, currentLevel, 0, stars, stars_collected[0], stars_collected[1], stars_collected[2], state));
		}
		pg.saveProgress ();
	}
		
	//Endless Function
	public IEnumerator setupEndlessMode(int wid) {
		if (cbSystemManager.iphonex ) {
			camAnim.Play ("camDefault_x", -1, 0.0f);
		} else {
			camAnim.Play ("camDefault", -1, 0.0f);
		}
		cam_shown = false;
		currentWorld = wid;
		loading_endless = true;
		meters_run = 0;
		meters_run_damage = 0;
		// Clears both distance offsets, so the distance missions measure from the start of this
		// run.
		meters_runs_mission = 0;
		damagePos = 0;
		gameCoins = 0;
		char_obj.rm.recharge_time = 0;
		gameType = "endless";
		mh.SendMessage ("setGameType", gameType);
		mh.SendMessage ("startLevel");
		stars_ui.SetActive (false);
		meters_ui.SetActive (true);

		score = 0;
		stars = 0;
		stars_collected [0] = 0;
		stars_collected [1] = 0;
		stars_collected [2] = 0;
		scoreText.text = score.ToString ();

		shots_fired = 0;
		shots_hit = 0;
		combo = 0;

		time_played = 0;
		crates_ds = 0;
		enemies_ds = 0;
		energy_pickup = 0;
		targets_ds = 0;
		coins_level = 0;


		levelCompleted = false;

		string lb_string = "lb_endless";
		// World ids 0 to 3 pick endless leaderboards; any other id keeps "lb_endless".
		if (wid == 0) {
			lb_string = "lb_endless";
		} else if (wid == 1) {
			lb_string = "lb_endless_hangar";
		} else if (wid == 2) {
			lb_string = "lb_endless_forest";
		} else if (wid == 3) {
			lb_string = "lb_endless_haunted_house";
		}
		mh.SendMessage ("setLeaderBoard", lb_string);

		char_obj.moveTarget = char_obj.load_target;

		bool loading = false;
		// The shared endless scene is loaded only if it is not already current, so a restart in
		// endless mode skips the loading screen.
		if (lm.current_scene != "deathrun_endless_levels") {
			InvokeRepeating ("cycleTips", 0.0f, 3.0f);
			loading_mode.text = "LOADING ENDLESS MODE...";
			loading_bar.fillAmount = 0.0f;
			loading_percentage.text = "0%";
			loading = true;


			yield return new WaitForSeconds (0.5f);
			// The argument is not read; whichever scene is current is unloaded and the render
			// textures are released.
			unloadScene ("world");

			AsyncOperation op = SceneManager.LoadSceneAsync ("deathrun_endless_levels", LoadSceneMode.Additive);
			while (op.progress < 1) {
				// Same progress display as in loadLevel: the bar runs 0.1 ahead of the reported
				// progress.
				loading_bar.fillAmount = op.progress + 0.1f;
				loading_percentage.text = string.Empty + Mathf.Round (loading_bar.fillAmount * 100) + "%";

				if (op.progress <= .2f) {
					loading_dsc.text = ".setting up sectors";
				} else if (op.progress <= .3f) {
					loading_dsc.text = ".placing obstacles";
				} else if (op.progress <= .4f) {
					loading_dsc.text = ".placing coins";
				} else if (op.progress <= .6f) {
					loading_dsc.text = ".placing energy pickups";
				} else if (op.progress <= .8f) {
					loading_dsc.text = ".placing stars";
				}
				yield return 0;
			}
			endlessLoaded = true;
			worldLoaded = false;
			lm.current_scene = "deathrun_endless_levels";
			yield return new WaitForSeconds (0.25f);

		}
		CancelInvoke ("cycleTips");
		if (loading) {

			StartCoroutine (lm.hideLoadingUI ());
			loading = false;
		}

		StartCoroutine (pg.showCurrentMission ("pop"));
		char_obj.resetChar ();
		if (om.allow_recording) {
			mh.SendMessage ("startRecording");
		}

		// Order matters here: the endless controller is started before the character runs and the
		// clock starts.
		endlessController.elc.startEndlessMode (wid);
		char_obj.startGame ();
		startTimer ();
		loading_endless = false;

	}

	/// <summary>
	/// playtips must hold at least one entry; the exclusive upper bound of Random.Range keeps the
	/// index in range.
	/// </summary>
	public void getRandomTip() {
		pausetips.text = playtips [Random.Range (0, playtips.Length)];
	}

	public void cycleTips() {
		// The loading and pause labels each draw their own random tip, so they can differ.
		loadtips.text = playtips [Random.Range (0, playtips.Length)];
		pausetips.text = playtips [Random.Range (0, playtips.Length)];
	}

	public void unloadScene(string scene){
		// Unloads lm.current_scene and frees the character render textures. The caller must update
		// current_scene after loading the replacement.
		SceneManager.UnloadSceneAsync (lm.current_scene);
		cleanRenderTextures ();
	}

	//Main Update
	public void Update () {
		// Endless distance is the strafe object's z, and the damage distance is measured from
		// damagePos. Under 1000 the label shows whole metres; from 1000 it shows km with two
		// decimals, for example 1234.5 shows "1.23 km".
		if (gameType == "endless" && !loading_endless ) {
			meters_run = char_obj.playerStrafeObject.position.z;
			meters_run_damage = meters_run - damagePos;
			if (meters_run < 1000) {
				meters_label.text = meters_run.ToString ("n0") + " m";
			} else {
				meters_label.text = (meters_run / 1000).ToString ("F2") + " km";
			}

			//Mission Reach distance
			if (pg.currentMission == 9 || pg.currentMission == 18 || pg.currentMission == 32 || pg.currentMission == 43 || pg.currentMission == 46) {
				float meters_runs_total = meters_run - meters_runs_mission;
				if (meters_runs_total >= pg.max_status) {
					StartCoroutine (pg.showMissionComplete (0.0f));
				}
			} if (pg.currentMission == 14 || pg.currentMission == 24 || pg.currentMission == 35 || pg.currentMission == 39 || pg.currentMission == 49 || 
				     pg.currentMission == 54 || pg.currentMission == 61 || pg.currentMission == 69 || pg.currentMission == 75 || 
				     pg.currentMission == 79 || pg.currentMission == 83 || pg.currentMission == 88 || pg.currentMission == 94 || pg.currentMission == 99) {
				//mission damage check
				float meters_runs_total = meters_run_damage - meters_runs_mission;
				if (meters_runs_total >= pg.max_status) {
					StartCoroutine (pg.showMissionComplete (0.0f));
				}
			} 
			//achivements
            if((int)meters_run == 750) {
				mh.SendMessage ("submitAchievement", "cb_ach_endless_tier_1");
			} else if( (int)meters_run == 1500) {
				mh.SendMessage ("submitAchievement", "cb_ach_endless_tier_2");
			} else if( (int)meters_run == 5000) {
				mh.SendMessage ("submitAchievement", "cb_ach_endless_tier_3");
			} else if( (int)meters_run == 10000) {
				mh.SendMessage ("submitAchievement", "cb_ach_endless_tier_4");
			}
		}	

		//Timer
		if (timerRunning) {
			// The running time is mirrored to the time goal label and formatted as minutes,
			// seconds and hundredths.
			timeTaken = Time.time - startTime - pauseTime;
			timerText.text = FormatTime (timeTaken);
			ui_goals_labels [0].text = timerText.text;

			// Outside mobile, a world level that runs over the limit plays the time goal's "fail"
			// animation, once per level because of the latch.
			if (cbSystemManager.platform != "mobile") {
				if (gameType == "world" && timeTaken > time_limit && go_time_failed == false) {
					go_time_failed = true;
					ui_goals [0].GetComponent<Animator> ().Play ("fail");
				}
			}
		}
	}

	public void getScreenShot(){
		StartCoroutine (takeScreenShot ());
	}

	/// <summary>
	/// Hides the UI camera and waits for the end of the frame so the render excludes the UI. It
	/// renders the active camera into an offscreen texture and reads it back, then restores the
	/// camera's target before freeing both textures.
	/// </summary>
	public IEnumerator  takeScreenShot(){
		uiCam_ss.SetActive (false);
		yield return new WaitForEndOfFrame(); 
		// 24-bit depth buffer; the textures are destroyed right after reading so each shot doesn't
		// leave them allocated.
		RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		cameras [cid].targetTexture = rt;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);

		cameras [cid].Render ();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		RenderTexture.active = null; //can help avoid errors 
		cameras [cid].targetTexture = null;

		Destroy(rt);
		Destroy(screenShot);

		//save the file
		ScreenCapture.CaptureScreenshot ("E:/DeathRun/Marketing/Ingame Screenshots/cb_ipad_screenshot_" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".png", 2);
		print ("screenshot taken");
		// The UI camera comes back after half a second.
		yield return new WaitForSeconds (0.5f);
		uiCam_ss.SetActive (true);
	}

	public void cycleRobots(){
		// Steps through five robots, wrapping 4 back to 0. Progress applies the selection, and the
		// character blends back into its run animation.
		rid += 1;
		if (rid >= 5) {
			rid = 0;
		}
		pg.rid = rid;
		pg.selectRobot ();
		char_obj.char_anim.CrossFade ("run", 0.1f);
	}

	public void restartGame() {
		if (gameType == "world") {
			// Restarting rebuilds the current level or endless run from scratch, clearing the
			// recharge time in both modes.
			if (camActive) {
				// The running fly-in is stopped and its flag cleared, so the level flies in anew.
				StopCoroutine (camMove);
				camActive = false;
			}
			StartCoroutine (loadLevel (currentLevel));
			char_obj.rm.recharge_time = 0;

            // Snow is restarted for world 2 because loadLevel does not touch the lighting or
            // weather.
            if (currentWorld == 2)
            {
                sneeuw.Play();
            }
        } else {
			StartCoroutine (setupEndlessMode (currentWorld));
			char_obj.rm.recharge_time = 0;
		}
	}

	/// <summary>
	/// Only waits. It has an effect only when a caller yields on it.
	/// </summary>
	public IEnumerator delayScript(float delay){
		yield return new WaitForSeconds (delay);
	}

	public void cleanMemory() {
		// Runs only on mobile: it forces a garbage collection and unloads assets nothing
		// references any more.
		if (cbSystemManager.platform == "mobile") {
            System.GC.Collect();
            Resources.UnloadUnusedAssets();

        }
	}
    public void cleanRenderTextures()
    {
        // Releases the GPU memory of the character's three render textures. It is called on level
        // load and on scene unload.
        char_obj.charDeath.Release();
        char_obj.uiRobot.Release();
        char_obj.uiCrate.Release();
    }

	//UPGRADES
	public void destroyCrate() {
		// One counter is for the whole run and one for the level's goals. Outside mobile, a world
		// level with a crate goal updates slot 2's label and plays "complete" once the goal is
		// reached.
		crates_ds += 1;
		crates_level += 1;

		if (cbSystemManager.platform != "mobile") {
			if (gameType == "world" && ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().crates_needed > 0) {
				ui_goals_labels [2].text = crates_level + " / " + ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().crates_needed;
				if (crates_level >= ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().crates_needed) {
					ui_goals [2].GetComponent<Animator> ().Play ("complete");
				}
			}
		}
		if (pg.currentMission == 1 || pg.currentMission == 11 || pg.currentMission == 17 || pg.currentMission == 23 || pg.currentMission == 29 || pg.currentMission == 36 || pg.currentMission == 44 || 
			pg.currentMission == 50 || pg.currentMission == 57 || pg.currentMission == 63 || pg.currentMission == 70 || pg.currentMission == 77 || pg.currentMission == 85 || pg.currentMission == 92 || pg.currentMission == 97) {
			pg.showMissionStatus ();
		}

		// Lifetime count is the saved total, which grows only at a level's end, plus this run's
		// crates. Example: 95 saved plus the fifth crate this run reaches 100 and submits tier 1.
		// Each tier matches only on its exact count.
		if (pg.crates_destroyed + crates_ds == 100) {
			mh.SendMessage ("submitAchievement", "cb_ach_crates_tier_1");
		} else if (pg.crates_destroyed + crates_ds == 1000) {
			mh.SendMessage ("submitAchievement", "cb_ach_crates_tier_2");
		} else if (pg.crates_destroyed + crates_ds == 5000) {
			mh.SendMessage ("submitAchievement", "cb_ach_crates_tier_3");
		} else if (pg.crates_destroyed + crates_ds == 10000) {
			mh.SendMessage ("submitAchievement", "cb_ach_crates_tier_4");
		}
		freezeGame ();
	}

	public void destroyTarget() {
		// Mirrors destroyCrate for targets, using goal slot 1 and target missions and tiers.
		targets_ds += 1;
		targets_level += 1;
		if (pg.currentMission == 5 || pg.currentMission == 15 || pg.currentMission == 22 || pg.currentMission == 31 || pg.currentMission == 37 || pg.currentMission == 47 || 
			pg.currentMission == 55 || pg.currentMission == 60 || pg.currentMission == 67 || pg.currentMission == 72 || pg.currentMission == 82 || pg.currentMission == 90 || pg.currentMission == 98) {
			pg.showMissionStatus ();
		}
		if (cbSystemManager.platform != "mobile") {
			if (gameType == "world" && ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().targets_needed > 0) {
				ui_goals_labels [1].text = targets_level + " / " + ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().targets_needed;
				if (targets_level >= ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().targets_needed) {
					ui_goals [1].GetComponent<Animator> ().Play ("complete");
				}
			}
		}
		if (pg.targets_destroyed + targets_ds == 100) {
			mh.SendMessage ("submitAchievement", "cb_ach_targets_tier_1");
		} else if (pg.targets_destroyed + targets_ds == 1000) {
			mh.SendMessage ("submitAchievement", "cb_ach_targets_tier_2");
		} else if (pg.targets_destroyed + targets_ds == 5000) {
			mh.SendMessage ("submitAchievement", "cb_ach_targets_tier_3");
		} else if (pg.targets_destroyed + targets_ds == 10000) {
			mh.SendMessage ("submitAchievement", "cb_ach_targets_tier_4");
		}

		freezeGame ();
	}

	public void collectCoin(int value) {
		// With doubling on, each coin's value is added twice to both the wallet and the run total.
		// Example: value 5 adds 10. coins_level counts pickups, not value.
		if (cbs.coins_doubled) {
			pg.coins = pg.coins + value * 2;
			gameCoins = gameCoins + value * 2;
		} else {
			pg.coins = pg.coins + value;
			gameCoins = gameCoins + value;
		}
			
		coins_level += 1;

		// Outside mobile, the coin goal in slot 1 plays "complete" once the level's needed count
		// is reached.
		if (coins_level >= ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().coins_needed && ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().coins_needed > 0 && cbSystemManager.platform != "mobile") {
			ui_goals [1].GetComponent<Animator> ().Play ("complete");
		}

		//check coin complete
		if (gameType == "world" && ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().coins_needed > 0) {
			ui_goals_labels [1].text = coins_level + " / " + ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().coins_needed;
			if (coins_level >= ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().coins_needed && ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().coins_needed > 0 && cbSystemManager.platform != "mobile") {
				ui_goals [1].GetComponent<Animator> ().Play ("complete");
			}
		}

		sc.playSound (1);
		// The wallet label is refreshed after every pickup.
		pg.coins_label.text = pg.coins.ToString ("n0") + string.Empty;

		//coin mission check

		if (pg.currentMission == 12 || pg.currentMission == 21 || pg.currentMission == 27 || pg.currentMission == 33 || 
			pg.currentMission == 41 || pg.currentMission == 48 || pg.currentMission == 53 || pg.currentMission == 59 || 
			pg.currentMission == 66 || pg.currentMission == 71 || pg.currentMission == 81 || pg.currentMission == 87 || pg.currentMission == 95) {
			pg.showMissionStatus ();
		}

	}
		
	/// <summary>
	/// Plays the final "complete" or "fail" animation for each goal the level has, outside mobile.
	/// Coins and targets share slot 1. Slot 2 is crates or else enemies. With neither, slots 3 and
	/// 4 show the flawless result.
	/// </summary>
	public void checkGoalsCompleted() {
		if (cbSystemManager.platform != "mobile") {
			//coin goal
			if(ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().coins_needed > 0){
				if (coins_level >= ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().coins_needed) {
					ui_goals [1].GetComponent<Animator> ().Play ("complete");
				} else {
					ui_goals [1].GetComponent<Animator> ().Play ("fail");
				}
			}
			//target goal
			if(ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().targets_needed > 0){
				if (targets_level >= ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().targets_needed) {
					ui_goals [1].GetComponent<Animator> ().Play ("complete");
				} else {
					ui_goals [1].GetComponent<Animator> ().Play ("fail");
				}
			}
			//crate goal
			if(ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().crates_needed > 0){
				if (crates_level >= ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().crates_needed) {
					ui_goals [2].GetComponent<Animator> ().Play ("complete");
				} else {
					ui_goals [2].GetComponent<Animator> ().Play ("fail");
				}
			} else if (ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().enemies_needed > 0){
				if (enemies_level >= ll.levelInfoContainers[currentLevel].GetComponent<levelInfo> ().enemies_needed) {
					ui_goals [2].GetComponent<Animator> ().Play ("complete");
				} else {
					ui_goals [2].GetComponent<Animator> ().Play ("fail");
				}
			} else { //flawless 
				if (flawless) {
					ui_goals [3].GetComponent<Animator> ().Play ("complete");
					ui_goals [4].GetComponent<Animator> ().Play ("complete");
				} else {
					ui_goals [3].GetComponent<Animator> ().Play ("fail");
					ui_goals [4].GetComponent<Animator> ().Play ("fail");
				}
			}

			//time goal
			if(timeTaken <= time_limit){
				ui_goals [0].GetComponent<Animator> ().Play ("complete");
			}
		}
	
	}

	public void collectStar(int value) {
		// In world mode, value 1 to 3 names which star was taken. It marks the flag and plays that
		// star's animation, so value must be between 1 and 3. Endless mode only counts stars; both
		// modes add to the lifetime total.
		if (gameType == "world") {
			stars += 1;
			if (value == 1) {
				stars_collected [0] = 1;
			} else if (value == 2) {
				stars_collected [1] = 1;
			} else if (value == 3) {
				stars_collected [2] = 1;
			}

			starAnimator [value - 1].Play ("collect");

		} else {
			stars += 1;
		}	
		pg.stars += 1;
	}
	public void collectEnergy(float value) {
		// Each pickup counts as one, for the lifetime total and the run.
		pg.energy += 1;
		energy_pickup += 1;
	}

	/// <summary>
	/// Counts the kill per run and per level. It updates the enemy goal in slot 2 outside mobile
	/// and then checks missions. Type-specific missions are only checked when the current mission
	/// is not one of the general enemy-count missions.
	/// </summary>
	public void destroyEnemy(string type) {
		enemies_ds += 1;
		enemies_level += 1;

		if (pg.currentMission == 17) {
			pg.showMissionStatus ();
		}
		if (cbSystemManager.platform != "mobile") {
			if (gameType == "world" && ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().enemies_needed > 0) {
				ui_goals_labels [2].text = enemies_level + " / " + ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().enemies_needed;
				if (enemies_level >= ll.levelInfoContainers [currentLevel].GetComponent<levelInfo> ().enemies_needed) {
					ui_goals [2].GetComponent<Animator> ().Play ("complete");
				}
			}
		}
		//enemy count mission
		if (pg.currentMission == 19 || pg.currentMission == 25 || pg.currentMission == 30 || pg.currentMission == 52 || 
			pg.currentMission == 64 || pg.currentMission == 74 || pg.currentMission == 86 || pg.currentMission == 93) {
			pg.showMissionStatus ();
		} else if ( type == "mol"){ //mol count ingame
			if (pg.currentMission == 40 || pg.currentMission == 68) {
				pg.showMissionStatus ();
			}
		} else if (type == "worm" ){ //worm count ingame
			if( pg.currentMission == 45){
				pg.showMissionStatus ();
			}
		} else if (type == "bat" ){ //bat count ingame
			if( pg.currentMission == 51 || pg.currentMission == 58 || pg.currentMission == 65 || pg.currentMission == 84 || pg.currentMission == 89  ){
				pg.showMissionStatus ();
			}
		} else if (type == "spider" ){ //spider count ingame
			if( pg.currentMission == 56 || pg.currentMission == 62 ){
				pg.showMissionStatus ();
			}
		} else if (type == "ghost" ){ //Ghost count ingame
			if( pg.currentMission == 80 || pg.currentMission == 91 || pg.currentMission == 96){
				pg.showMissionStatus ();
			}
		} 

		// Same lifetime tier scheme as crates: saved kills plus this run's kills, matched on exact
		// values.
		if (pg.enemies_killed + enemies_ds == 100) {
			mh.SendMessage ("submitAchievement", "cb_ach_enemies_tier_1");
		} else if (pg.enemies_killed + enemies_ds == 1000) {
			mh.SendMessage ("submitAchievement", "cb_ach_enemies_tier_2");
		} else if (pg.enemies_killed + enemies_ds == 5000) {
			mh.SendMessage ("submitAchievement", "cb_ach_enemies_tier_3");
		} else if (pg.enemies_killed + enemies_ds == 10000) {
			mh.SendMessage ("submitAchievement", "cb_ach_enemies_tier_4");
		}

		freezeGame ();
	}

	/// <summary>
	/// Eases timeScale from 1 down to 0 over the given seconds. It uses unscaled time, because
	/// scaled frame time shrinks toward zero as the game slows and the ramp would stall.
	/// </summary>
	public IEnumerator slowDownGame(float seconds){
		float t = 0;
		while (t <= 1.0f) {
			t += Time.unscaledDeltaTime / seconds;
			Time.timeScale = Mathf.Lerp (1f, 0f, Mathf.SmoothStep(0f, 1f, t));
			if (t >= 1) {
				yield return 0;
			}
			yield return 0;
		}
	}
	public IEnumerator speedUpGame(float seconds){
		float t = 0;
		// Touch and movement are cleared before and after the ramp, so input held when the game
		// slowed does not carry over once time runs again.
		char_obj.touchRight = false;
		char_obj.touchLeft = false;
		char_obj.moveRight (false);
		char_obj.moveLeft (false);
		while (t <= 1.0f) {
			t += Time.unscaledDeltaTime / seconds;
			// Eases timeScale back from 0 to 1 on unscaled time, then sets exactly 1 after the
			// loop.
			Time.timeScale = Mathf.Lerp (0f, 1f, Mathf.SmoothStep(0f, 1f, t));
			if (t >= 1) {
				yield return 0;
			}
			yield return 0;
		}
		char_obj.touchRight = false;
		char_obj.touchLeft = false;
		char_obj.moveRight (false);
		char_obj.moveLeft (false);
		Time.timeScale = 1f;
	}

	public IEnumerator stopGame(){
		speedUpGame (0.1f);
		char_obj.stopChar ();
		StopCoroutine (SmoothMove(Vector3.zero, Vector3.zero, 0.0f));
		yield return null;
	}

	public void freezeGame() {
	}
		
	/// <summary>
	/// Formats seconds as minutes, seconds and hundredths. Example: 75.437 gives 1 minute, 15
	/// seconds and (int)7543 % 100 = 43, so "01:15:43".
	/// </summary>
	public string FormatTime(float time)
	{
		//RoundToWholeNumber
		float wholeTime = Mathf.Floor(time);
		//Get Minutes and remaining seconds as whole numbers
		int minutes = (int)(wholeTime / 60);
		int sec = (int)(wholeTime % 60);
		//Get Remaining Seconds / 100 and round to 2 decimal places
		float milSec = (int)(time*100);
		milSec = milSec % 100;
		//Create string formatted as MM:SC:MS
		string timeString = string.Format("{0:00}:{1:00}:{2:00}", minutes, sec, milSec);
		return timeString;
	}

	/// <summary>
	/// Formats seconds as minutes and seconds only. Example: 75.4 gives "01:15".
	/// </summary>
	public string FormatTimeSeconds(float time)
	{
		//RoundToWholeNumber
		float wholeTime = Mathf.Floor(time);
		//Get Minutes and remaining seconds as whole numbers
		int minutes = (int)(wholeTime / 60);
		int sec = (int)(wholeTime % 60);
		//Create string formatted as MM:SC
		string timeString = string.Format("{0:00}:{1:00}", minutes, sec);
		return timeString;
	}
		
}
