/*
 * Keeps the player's progress and drives the menus built on it. Coins, counters and the current
 * mission are packed into one underscore-separated PlayerPrefs string by saveProgress and read
 * back by loadProgress, which also fills the statistics screen. During a run, showCurrentMission
 * sets the target, showMissionStatus counts toward it, and showMissionComplete pays the reward,
 * advances currentMission and chains back into showCurrentMission. The workshop half tracks the
 * robot being viewed (rid) and the last one selected (currentRobot), renders stats and upgrades,
 * and copies the chosen robot's stats onto char_obj. Coin changes, part collection and unlocks
 * each open a pop-up from unlockPopups or robotUnlockPopup and save as they go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The mission arrays mission_labels, mission_progress and missionItems are read with the same
/// index, so they are expected to have equal lengths. The robots array is read by fixed index in
/// several places: index 1 to 4 are the robots reached by the part keys in partCollected and
/// collectPart.
/// </summary>
public class progressController : MonoBehaviour
{
	/// <summary>
	/// The order matters. The optional wipe has to come before anything reads PlayerPrefs. Upgrade
	/// achievements reload each robot's saved levels. loadProgress restores currentMission, which
	/// checkMissions reads, and selectRobot needs each robot's unlocked flag to decide whether rid
	/// can stay selected.
	/// </summary>
	public void Start()
	{
		if (this.reset)
		{
			this.resetProgress();
		}
		// PlayerPrefs.GetInt returns 0 for a key that was never written, so on a first launch rid
		// becomes 0 either way.
		if (PlayerPrefs.GetInt("rr_selected_robot").ToString() != string.Empty)
		{
			this.rid = PlayerPrefs.GetInt("rr_selected_robot");
		}
		else
		{
			this.rid = 0;
		}
		// Calls loadProgress on every robotInfo before checking levels, so the achievement check
		// does not depend on loadProgress below.
		this.checkUpgradesAchievements();
		this.loadProgress();
		// If the saved robot is locked, selectRobot falls back to currentRobot and applies that
		// robot's stats to char_obj instead.
		this.selectRobot();
		// Runs after loadProgress so that currentMission holds the saved value rather than the
		// field default.
		this.checkMissions();
	}

	/// <summary>
	/// Completes the current mission once and pays its reward, after an optional scaled-time delay.
	/// Eight mission indices pay a robot part through collectPart, and every other index pays 25 +
	/// 5 × index coins. The reward text is sized into the pop-up, the mission index moves on,
	/// progress goes back to zero, and hideMissionComplete is scheduled three seconds later. The
	/// coins reward only changes the coins field; this routine does not call saveProgress itself.
	/// </summary>
	public IEnumerator showMissionComplete(float delay = 0f)
	{
		if (this.missions_active && !this.mission_completed)
		{
			// The flag is set before the delay and any reward, so a second call cannot pay and
			// showMissionStatus stops counting progress for this mission.
			this.mission_completed = true;
			yield return new WaitForSeconds(delay);
			this.mission_complete_object.SetActive(true);
			this.mission_complete_object.GetComponent<Animator>().Play("showPop");
			this.pauseAnim.Play("moveDown_single", -1, 0f);
			gameController.ggc.sc.playUISound(0);
			// Sent before currentMission is increased at the end, so the value passed is the
			// zero-based index of the mission that was just finished.
			gameController.ggc.mh.SendMessage("trackMissions", this.currentMission);
			string reward_string = string.Empty;
			// These eight indices (9, 19, 24, 35, 44, 49, 59, 74) are the part rewards. The same
			// list is written out again in showCurrentMission, setGoMission, loadProgress and both
			// branches of createMissionUI, so changing a reward means editing each copy.
			if (this.currentMission == 9)
			{
				base.StartCoroutine(this.collectPart("toy", 5));
				reward_string = "MODEL TOY-42'S RIGHT ARM";
			}
			else if (this.currentMission == 19)
			{
				base.StartCoroutine(this.collectPart("toy", 4));
				reward_string = "MODEL TOY-42'S RIGHT LEG";
			}
			else if (this.currentMission == 24)
			{
				base.StartCoroutine(this.collectPart("pig", 0));
				reward_string = "MODEL PGBT-3'S ARMOR!";
				// Index 24 is the 25th mission, the same threshold that checkMissions uses for
				// this achievement when the game starts.
				gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_missions_25");
			}
			else if (this.currentMission == 35)
			{
				base.StartCoroutine(this.collectPart("pig", 1));
				reward_string = "MODEL PGBT-3'S LEFT JETPACK!";
			}
			else if (this.currentMission == 44)
			{
				base.StartCoroutine(this.collectPart("cannon", 1));
				reward_string = "MODEL TNK-69'S CANNON!";
			}
			else if (this.currentMission == 49)
			{
				base.StartCoroutine(this.collectPart("cannon", 3));
				reward_string = "MODEL TNK-69'S HEAD!";
				// Index 49 is the 50th mission, matching the second threshold in checkMissions.
				gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_missions_50");
			}
			else if (this.currentMission == 59)
			{
				base.StartCoroutine(this.collectPart("machine", 0));
				reward_string = "MODEL MGBT-1404'S LEFT ARM";
			}
			else if (this.currentMission == 74)
			{
				base.StartCoroutine(this.collectPart("machine", 4));
				reward_string = "MODEL MGBT-1404'S ARMOR!";
			}
			else
			{
				// The coin reward grows by 5 per mission: index 0 pays 25, index 10 pays 75, index
				// 98 pays 515.
				this.coins += 25 + 5 * this.currentMission;
				reward_string = "+" + (25 + 5 * this.currentMission) + " COINS";
			}
			// This test is separate from the reward chain above, so the last mission at index 99
			// pays its coins and also submits the achievement.
			if (this.currentMission == 99)
			{
				gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_missions_100");
			}
			this.mission_complete_label.text = string.Concat(new object[]
			{
				"MISSION COMPLETED! <size=32><COLOR=\"#FFB41AFF\">\nREWARD: ",
				reward_string.ToUpper(),
				"!</COLOR></size>"
			});
			// Waits until the end of the frame before reading the label's RectTransform width, so
			// the width used belongs to the text that was just set.
			yield return new WaitForEndOfFrame();
			// The box is as wide as the label plus box_value (500 by default), and its height is
			// kept. A label 600 wide gives a box 1100 wide.
			Vector2 mc_scale = new Vector2(this.mission_complete_label_Length.sizeDelta.x + this.box_value, this.mission_complete_object.GetComponent<RectTransform>().sizeDelta.y);
			this.mission_complete_object.GetComponent<RectTransform>().sizeDelta = mc_scale;
			gameController.ggc.sc.playUISound(2);
			// mission_completed stays true after the increment. It is cleared only when
			// showCurrentMission presents the next mission, so progress events in between are
			// ignored.
			this.currentMission++;
			this.currentProgress = 0;
			// After the last mission, missions_active turns false, and the showCurrentMission call
			// made later by hideMissionComplete returns without doing anything.
			if (this.currentMission >= this.mission_labels.Length)
			{
				this.disableMissions();
			}
			base.StartCoroutine(this.hideMissionComplete(3f));
		}
	}

	/// <summary>
	/// Hides the completion pop-up after the given scaled time. After a further 0.2 s it either
	/// pops up the next mission, if the level is still running, or moves pauseAnim back if the
	/// level has ended. hideMissionPopup then turns the object off half a second later.
	/// </summary>
	public IEnumerator hideMissionComplete(float time)
	{
		yield return new WaitForSeconds(time);
		this.mission_complete_object.GetComponent<Animator>().Play("hide");
		gameController.ggc.sc.playUISound(1);
		yield return new WaitForSeconds(0.2f);
		if (!gameController.ggc.levelCompleted)
		{
			base.StartCoroutine(this.showCurrentMission("pop"));
		}
		else
		{
			this.pauseAnim.Play("moveBack_single");
		}
		base.StartCoroutine(this.hideMissionPopup("complete"));
	}

	/// <summary>
	/// Turns off one of the three mission pop-up objects half a second after its hide animation
	/// starts, so the animation can play out first. Any type other than complete, active or status
	/// does nothing.
	/// </summary>
	public IEnumerator hideMissionPopup(string type)
	{
		yield return new WaitForSeconds(0.5f);
		if (type == "complete")
		{
			this.mission_complete_object.SetActive(false);
		}
		else if (type == "active")
		{
			this.mission_object.SetActive(false);
		}
		else if (type == "status")
		{
			this.status_object.SetActive(false);
		}
	}

	/// <summary>
	/// Presents the mission at currentMission with its reward and counter. It does nothing once the
	/// index is past the list or missions are disabled. The anim argument picks the pop animation,
	/// which hides itself after three seconds, or the plain show, which stays up and moves
	/// pauseAnim down.
	/// </summary>
	public IEnumerator showCurrentMission(string anim)
	{
		if (this.currentMission < this.mission_labels.Length)
		{
			if (this.missions_active)
			{
				this.mission_object.SetActive(true);
				if (anim == "pop")
				{
					this.mission_object.GetComponent<Animator>().Play("showPop", -1, 0f);
				}
				else
				{
					this.mission_object.GetComponent<Animator>().Play("show", -1, 0f);
				}
				gameController.ggc.sc.playUISound(0);
				this.mission_message_active = true;
				string reward = string.Empty;
				if (this.currentMission == 9)
				{
					reward = "ROBOT PART: MODEL TOY-42'S RIGHT ARM!";
				}
				else if (this.currentMission == 19)
				{
					reward = "ROBOT PART: MODEL TOY-42'S RIGHT LEG!";
				}
				else if (this.currentMission == 24)
				{
					reward = "ROBOT PART: MODEL PGBT-3'S ARMOR!";
				}
				else if (this.currentMission == 35)
				{
					reward = "ROBOT PART: MODEL PGBT-3'S LEFT JETPACK!";
				}
				else if (this.currentMission == 44)
				{
					reward = "ROBOT PART: MODEL TNK-69'S CANNON!";
				}
				else if (this.currentMission == 49)
				{
					reward = "ROBOT PART: MODEL TNK-69'S HEAD!";
				}
				else if (this.currentMission == 59)
				{
					reward = "ROBOT PART: MODEL MGBT-1404'S LEFT ARM!";
				}
				else if (this.currentMission == 74)
				{
					reward = "ROBOT PART: MODEL MGBT-1404'S ARMOR!";
				}
				else
				{
					// Evaluated left to right, so the number is added up first and then joined:
					// index 3 gives 25 + 15 = 40 and then "40 COINS!".
					reward = 25 + 5 * this.currentMission + " COINS!";
				}
				this.mission_label.text = this.mission_labels[this.currentMission].ToUpper() + "\n<size=32><color=\"#FFB41AFF\">REWARD: " + reward.ToUpper() + "</color></size>";
				// A one-frame wait so that mission_label_Length reflects the new text before the
				// box width is derived from it, as in showMissionComplete.
				yield return new WaitForEndOfFrame();
				Vector2 mc_scale = new Vector2(this.mission_label_Length.sizeDelta.x + this.box_value, this.mission_object.GetComponent<RectTransform>().sizeDelta.y);
				this.mission_object.GetComponent<RectTransform>().sizeDelta = mc_scale;
				// Stores the player's current z position in gameController.ggc.meters_runs_mission
				// at the moment each mission is presented.
				gameController.ggc.meters_runs_mission = gameController.ggc.char_obj.playerStrafeObject.position.z;
				// max_status is the target that showMissionStatus compares currentProgress with,
				// and a value of 0 means the mission has no counter.
				this.max_status = this.mission_progress[this.currentMission];
				if (this.mission_progress[this.currentMission] > 0)
				{
					// Listed missions never show a counter, even when mission_progress gives them
					// a target. The box then keeps the 190 height instead of 240. The same list,
					// plus index 0, decides the counter in setGoMission.
					if (this.currentMission == 6 || this.currentMission == 9 || this.currentMission == 18 || this.currentMission == 32 || this.currentMission == 43 || this.currentMission == 46 || this.currentMission == 14 || this.currentMission == 24 || this.currentMission == 35 || this.currentMission == 39 || this.currentMission == 49 || this.currentMission == 6 || this.currentMission == 13 || this.currentMission == 26 || this.currentMission == 34 || this.currentMission == 42 || this.currentMission == 14 || this.currentMission == 24 || this.currentMission == 35 || this.currentMission == 39 || this.currentMission == 49 || this.currentMission == 8 || this.currentMission == 16 || this.currentMission == 20 || this.currentMission == 28 || this.currentMission == 38 || this.currentMission == 54 || this.currentMission == 59 || this.currentMission == 69 || this.currentMission == 73 || this.currentMission == 76 || this.currentMission == 78 || this.currentMission == 79 || this.currentMission == 83 || this.currentMission == 88 || this.currentMission == 94 || this.currentMission == 99)
					{
						this.mission_status.SetActive(false);
						mc_scale.y = 190f;
						this.mission_object.GetComponent<RectTransform>().sizeDelta = mc_scale;
					}
					else
					{
						this.mission_status.SetActive(true);
						// Shows saved progress such as "3 / 10", so a mission resumed from a
						// loaded save starts from its stored count.
						this.mission_status_label.text = this.currentProgress + " / " + this.max_status;
						mc_scale.y = 240f;
						this.mission_object.GetComponent<RectTransform>().sizeDelta = mc_scale;
					}
				}
				else
				{
					this.mission_status.SetActive(false);
					mc_scale.y = 190f;
					this.mission_object.GetComponent<RectTransform>().sizeDelta = mc_scale;
				}
				// Clearing the flag here reopens counting in showMissionStatus and allows the next
				// showMissionComplete to pay out.
				this.mission_completed = false;
				// The pop variant is the one hideMissionComplete uses between missions. Other
				// variants leave the panel up and pick moveDown or moveDown_single depending on
				// whether the counter row is visible, which hideCurrentMission mirrors when it
				// moves back.
				if (anim == "pop")
				{
					base.StartCoroutine(this.hideCurrentMission(3f));
				}
				else if (this.mission_status.activeSelf)
				{
					this.pauseAnim.Play("moveDown", -1, 0f);
				}
				else
				{
					this.pauseAnim.Play("moveDown_single", -1, 0f);
				}
			}
		}
	}

	/// <summary>
	/// Fills the four current-mission texts (title, description, counter and reward) and moves the
	/// reward text: to x 200 when a counter is shown and to x 100 otherwise. Part-reward missions
	/// only say "ROBOT PART" here. Once currentMission is past the list, the texts switch to the
	/// all-completed wording.
	/// </summary>
	public void setGoMission()
	{
		if (this.currentMission < this.mission_labels.Length)
		{
			string reward = string.Empty;
			string mission_status_text = string.Empty;
			// Missions in this list never get a counter text. The inner test only separates part
			// rewards from coin rewards.
			if (this.currentMission == 0 || this.currentMission == 6 || this.currentMission == 9 || this.currentMission == 18 || this.currentMission == 32 || this.currentMission == 43 || this.currentMission == 46 || this.currentMission == 14 || this.currentMission == 24 || this.currentMission == 35 || this.currentMission == 39 || this.currentMission == 49 || this.currentMission == 6 || this.currentMission == 13 || this.currentMission == 26 || this.currentMission == 34 || this.currentMission == 42 || this.currentMission == 14 || this.currentMission == 24 || this.currentMission == 35 || this.currentMission == 39 || this.currentMission == 49 || this.currentMission == 8 || this.currentMission == 16 || this.currentMission == 20 || this.currentMission == 28 || this.currentMission == 38 || this.currentMission == 54 || this.currentMission == 59 || this.currentMission == 69 || this.currentMission == 73 || this.currentMission == 76 || this.currentMission == 78 || this.currentMission == 79 || this.currentMission == 83 || this.currentMission == 88 || this.currentMission == 94 || this.currentMission == 99)
			{
				if (this.currentMission == 9 || this.currentMission == 19 || this.currentMission == 24 || this.currentMission == 35 || this.currentMission == 44 || this.currentMission == 49 || this.currentMission == 59 || this.currentMission == 74)
				{
					mission_status_text = string.Empty;
					reward = "REWARD: ROBOT PART";
				}
				else
				{
					mission_status_text = string.Empty;
					reward = "REWARD: " + (25 + 5 * this.currentMission) + " COINS!";
				}
			}
			else if (this.mission_progress[this.currentMission] > 0)
			{
				// Produces text such as "4 / 20" from the live currentProgress and the mission's
				// target.
				mission_status_text = this.currentProgress + " / " + this.mission_progress[this.currentMission];
				reward = "REWARD: " + (25 + 5 * this.currentMission) + " COINS!";
			}
			else
			{
				mission_status_text = string.Empty;
				reward = "REWARD: " + (25 + 5 * this.currentMission) + " COINS!";
			}
			// The title is one-based, so index 4 shows "CURRENT MISSION (5)".
			this.go_mission_title.text = "CURRENT MISSION (" + (this.currentMission + 1) + ")";
			this.go_mission_desc.text = this.mission_labels[this.currentMission].ToUpper();
			this.go_mission_status.text = mission_status_text;
			this.go_mission_reward.text = reward;
			Vector3 go_mission_reward_pos = this.go_mission_reward_obj.localPosition;
			if (mission_status_text != string.Empty)
			{
				go_mission_reward_pos.x = 200f;
			}
			else
			{
				go_mission_reward_pos.x = 100f;
			}
			this.go_mission_reward_obj.localPosition = go_mission_reward_pos;
		}
		else
		{
			this.go_mission_title.text = "MISSIONS COMPLETED!";
			this.go_mission_desc.text = "YOU HAVE COMPLETED EVERY MISSION IN THE GAME.";
			this.go_mission_status.text = string.Empty;
			this.go_mission_reward.text = string.Empty;
		}
	}

	/// <summary>
	/// Hides the mission panel after the given scaled time. It plays moveBack or moveBack_single to
	/// undo whichever move showCurrentMission chose, based on whether the counter row is still
	/// active.
	/// </summary>
	public IEnumerator hideCurrentMission(float time)
	{
		yield return new WaitForSeconds(time);
		this.mission_object.GetComponent<Animator>().Play("hide");
		yield return new WaitForSeconds(0.2f);
		if (this.mission_status.activeSelf)
		{
			this.pauseAnim.Play("moveBack", -1, 0f);
		}
		else
		{
			this.pauseAnim.Play("moveBack_single", -1, 0f);
		}
		base.StartCoroutine(this.hideMissionPopup("active"));
		// Once this is false, later progress events show the separate status pop-up instead of
		// updating the panel's counter.
		this.mission_message_active = false;
		gameController.ggc.sc.playUISound(1);
	}

	/// <summary>
	/// Adds one to currentProgress for each call while a mission is active and not yet completed.
	/// When the mission panel is not showing, it opens the status pop-up with the new count.
	/// Reaching max_status shows "max / max", starts completion after 0.5 s and hides the status
	/// pop-up soon after. Otherwise the pop-up stays up for three seconds. While the panel is
	/// showing, only its counter text changes.
	/// </summary>
	public void showMissionStatus()
	{
		if (this.missions_active)
		{
			if (!this.mission_completed)
			{
				this.currentProgress++;
				if (!this.mission_message_active)
				{
					this.status_object.SetActive(true);
					this.status_object.GetComponent<Animator>().Play("show");
					this.pauseAnim.Play("moveDown_single");
					gameController.ggc.sc.playUISound(0);
					if (this.currentProgress >= this.max_status)
					{
						this.status_label.text = string.Concat(new object[]
						{
							this.max_status,
							" / ",
							this.max_status
						});
						base.StartCoroutine(this.showMissionComplete(0.5f));
						// Stops the previous hide timer before starting a new one, so events that
						// arrive in quick succession keep the pop-up visible until three seconds
						// after the latest one. The stored IEnumerator is the handle StopCoroutine
						// needs.
						if (this.hideStatus_coroutine != null)
						{
							base.StopCoroutine(this.hideStatus_coroutine);
						}
						this.hideStatus_coroutine = this.hideMissionStatus(0.5f);
						base.StartCoroutine(this.hideStatus_coroutine);
					}
					else
					{
						this.status_label.text = this.currentProgress + " / " + this.max_status;
						if (this.hideStatus_coroutine != null)
						{
							base.StopCoroutine(this.hideStatus_coroutine);
						}
						this.hideStatus_coroutine = this.hideMissionStatus(3f);
						base.StartCoroutine(this.hideStatus_coroutine);
					}
				}
				else
				{
					this.mission_status_label.text = this.currentProgress + " / " + this.max_status;
				}
			}
		}
	}

	/// <summary>
	/// Sets progress back to zero, but only for the listed mission indices, only when some progress
	/// exists, and only while the mission is active and not completed. It reports "0 / max" through
	/// the status pop-up for two seconds, or through the panel counter when the panel is up.
	/// </summary>
	public void resetMissionStatus()
	{
		if (this.currentProgress > 0)
		{
			if (this.currentMission == 27 || this.currentMission == 36 || this.currentMission == 37 || this.currentMission == 41 || this.currentMission == 50 || this.currentMission == 52 || this.currentMission == 53 || this.currentMission == 55 || this.currentMission == 57 || this.currentMission == 59 || this.currentMission == 60 || this.currentMission == 63 || this.currentMission == 64 || this.currentMission == 65 || this.currentMission == 66 || this.currentMission == 67 || this.currentMission == 70 || this.currentMission == 71 || this.currentMission == 72 || this.currentMission == 74 || this.currentMission == 77 || this.currentMission == 81 || this.currentMission == 82 || this.currentMission == 84 || this.currentMission == 85 || this.currentMission == 86 || this.currentMission == 87 || this.currentMission == 89 || this.currentMission == 90 || this.currentMission == 92 || this.currentMission == 93 || this.currentMission == 95 || this.currentMission == 96 || this.currentMission == 97 || this.currentMission == 98)
			{
				if (this.missions_active)
				{
					if (!this.mission_completed)
					{
						this.currentProgress = 0;
						if (!this.mission_message_active)
						{
							this.status_object.SetActive(true);
							this.status_object.GetComponent<Animator>().Play("show");
							this.pauseAnim.Play("moveDown_single");
							gameController.ggc.sc.playUISound(0);
							this.status_label.text = this.currentProgress + " / " + this.max_status;
							if (this.hideStatus_coroutine != null)
							{
								base.StopCoroutine(this.hideStatus_coroutine);
							}
							// Uses the same single hide timer as showMissionStatus, so a reset
							// during a pending hide replaces that timer.
							this.hideStatus_coroutine = this.hideMissionStatus(2f);
							base.StartCoroutine(this.hideStatus_coroutine);
						}
						else
						{
							this.mission_status_label.text = this.currentProgress + " / " + this.max_status;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the status hide animation after the delay and schedules the object to turn off. After
	/// 0.2 s it moves pauseAnim back, unless a mission has just completed, in which case the layout
	/// is left to the completion pop-up sequence.
	/// </summary>
	public IEnumerator hideMissionStatus(float time)
	{
		yield return new WaitForSeconds(time);
		this.status_object.GetComponent<Animator>().Play("hide");
		gameController.ggc.sc.playUISound(1);
		base.StartCoroutine(this.hideMissionPopup("status"));
		yield return new WaitForSeconds(0.2f);
		if (!this.mission_completed)
		{
			this.pauseAnim.Play("moveBack_single", -1, 0f);
		}
	}

	/// <summary>
	/// Called after the last mission; every mission routine checks missions_active before acting.
	/// </summary>
	public void disableMissions()
	{
		this.missions_active = false;
	}

	/// <summary>
	/// Writes fourteen values joined by underscores, in the positional order loadProgress reads
	/// them: coins, stars, energy, enemies, distance (rounded), mission, progress, crates, time,
	/// shots fired, shots hit, game modes, targets, deaths. New values must be appended at the end,
	/// because loadProgress treats only the last three positions as optional.
	/// </summary>
	public void saveProgress()
	{
		PlayerPrefs.SetString("rr_eco_mis_pg", string.Concat(new object[]
		{
			this.coins,
			"_",
			this.stars,
			"_",
			this.energy,
			"_",
			this.enemies_killed,
			"_",
			Mathf.Round(this.distance_covered),
			"_",
			this.currentMission,
			"_",
			this.currentProgress,
			"_",
			this.crates_destroyed,
			"_",
			this.time_played,
			"_",
			this.shots_fired,
			"_",
			this.shots_hit,
			"_",
			this.game_modes,
			"_",
			this.targets_destroyed,
			"_",
			this.times_died
		}));
	}

	/// <summary>
	/// Restores the saved counters when the progress string exists, then rebuilds the coin labels,
	/// the endless-mode buttons, every robot's saved state, the statistics texts, the completion
	/// percentage and the mission texts. With no save it writes the labels from the field defaults
	/// and the first mission. sm.getProgress runs at the end in both cases.
	/// </summary>
	public void loadProgress()
	{
		if (PlayerPrefs.GetString("rr_eco_mis_pg") != string.Empty)
		{
			// Positions 0 to 10 are parsed without a length check, so the string is expected to
			// have at least eleven fields; saves written by saveProgress have fourteen.
			string[] progress = PlayerPrefs.GetString("rr_eco_mis_pg").Split('_');
			float robots_progress = 0f;
			float robot_items = 0f;
			this.coins = int.Parse(progress[0]);
			this.coins_label.text = this.coins.ToString("n0") + string.Empty;
			this.coins_earned_home.text = this.coins_label.text;
			this.stars = int.Parse(progress[1]);
			this.energy = int.Parse(progress[2]);
			this.enemies_killed = int.Parse(progress[3]);
			this.distance_covered = int.Parse(progress[4]);
			this.currentMission = int.Parse(progress[5]);
			// A saved index at or past the end of the list is replaced with 100 and max_status is
			// left unchanged. checkMissions treats 100 as all missions done.
			if (this.currentMission < this.mission_progress.Length)
			{
				this.max_status = this.mission_progress[this.currentMission];
			}
			else
			{
				this.currentMission = 100;
			}
			this.setGoMission();
			this.currentProgress = int.Parse(progress[6]);
			this.crates_destroyed = int.Parse(progress[7]);
			this.time_played = int.Parse(progress[8]);
			this.shots_fired = float.Parse(progress[9]);
			this.shots_hit = float.Parse(progress[10]);
			float accuracy = 0f;
			// Accuracy is a whole percentage and is left at 0 when nothing was fired. For example,
			// 45 hits of 60 shots gives 75.
			if (this.shots_fired > 0f)
			{
				accuracy = Mathf.Round(this.shots_hit / this.shots_fired * 100f);
			}
			// Shorter saved strings without the later fields load with game_modes,
			// targets_destroyed and times_died set to zero.
			if (progress.Length > 11)
			{
				this.game_modes = int.Parse(progress[11]);
			}
			else
			{
				this.game_modes = 0;
			}
			if (progress.Length > 12)
			{
				this.targets_destroyed = int.Parse(progress[12]);
			}
			else
			{
				this.targets_destroyed = 0;
			}
			if (progress.Length > 13)
			{
				this.times_died = int.Parse(progress[13]);
			}
			else
			{
				this.times_died = 0;
			}
			// Any value of 1 or more counts as endless mode unlocked. showGameModeUnlock stores
			// its argument and unlockRobots_bg stores 100.
			if (this.game_modes >= 1)
			{
				this.endless_btns[0].SetActive(false);
				this.endless_btns[1].SetActive(true);
				gameController.ggc.cbs.endless_unlocked = true;
			}
			else
			{
				this.endless_btns[0].SetActive(true);
				this.endless_btns[1].SetActive(false);
				gameController.ggc.cbs.endless_unlocked = false;
			}
			int robotCount = 0;
			int robotUpgrades = 0;
			this.robot_played = 0;
			this.fav_robot = 0;
			// One pass reloads each robot, counts unlocked robots and fully upgraded robots (all
			// four levels at 5), and picks the favourite by time_played. The comparison is strict,
			// so a tie keeps the lower index, and fav_robot stays 0 when no robot has played time.
			for (int i = 0; i < this.robots.Length; i++)
			{
				this.robots[i].GetComponent<robotInfo>().loadProgress();
				if (this.robots[i].GetComponent<robotInfo>().unlocked)
				{
					robotCount++;
				}
				if (this.robots[i].GetComponent<robotInfo>().jetpack_level == 5 && this.robots[i].GetComponent<robotInfo>().weapon_level == 5 && this.robots[i].GetComponent<robotInfo>().armor_level == 5 && this.robots[i].GetComponent<robotInfo>().energy_level == 5)
				{
					robotUpgrades++;
				}
				if (this.robots[i].GetComponent<robotInfo>().time_played > this.robot_played)
				{
					this.robot_played = this.robots[i].GetComponent<robotInfo>().time_played;
					this.fav_robot = i;
				}
			}
			// The completion ratio adds unlocked robots, fully upgraded robots, stars and unlocked
			// worlds, over robots + 20 × robots + the star maximum + the world count. With 5
			// robots, 2 unlocked, 1 maxed, 30 of 90 stars and 2 of 4 worlds, the ratio is 35 /
			// 199, about 17.6%.
			robots_progress += robotCount;
			robot_items += this.robots.Length;
			robots_progress += robotUpgrades;
			robot_items += this.robots.Length * 20;
			this.robots_unlocked_label.text = string.Concat(new object[]
			{
				"ROBOTS UNLOCKED: ",
				robotCount,
				" / ",
				this.robots.Length
			});
			// this.sm.getProgress runs before gameController.ggc.sm's star totals are read for the
			// ratio and the right-hand statistics.
			this.sm.getProgress();
			robots_progress += gameController.ggc.sm.total_stars;
			robot_items += gameController.ggc.sm.max_stars;
			int worlds_unlocked = 0;
			int levels_total = 0;
			for (int j = 0; j < gameController.ggc.ll.worldContainers.Length; j++)
			{
				levels_total += gameController.ggc.ll.worldContainers[j].levels.Length;
				if (!gameController.ggc.ll.worldContainers[j].locked)
				{
					worlds_unlocked++;
				}
			}
			robots_progress += worlds_unlocked;
			robot_items += gameController.ggc.ll.worldContainers.Length;
			// One value per line, in the order the left column shows them. Distance is divided by
			// 1000 with two decimals (1234 becomes "1.23 KM"), time goes through
			// convertTimeString, and a blank line separates the run statistics from the collection
			// counts.
			this.stats_left.text = string.Concat(new object[]
			{
				(this.distance_covered / 1000f).ToString("F2"),
				" KM\n",
				this.convertTimeString(this.time_played),
				"\n",
				accuracy,
				"%\n\n",
				robotCount,
				" / ",
				this.robots.Length,
				"\n",
				robotUpgrades,
				" / ",
				this.robots.Length,
				"\n",
				worlds_unlocked,
				" / ",
				gameController.ggc.ll.worldContainers.Length,
				"\n",
				this.sm.levels_completed,
				" / ",
				levels_total,
				"\n",
				this.currentMission,
				" / ",
				this.mission_labels.Length
			});
			this.stats_right.text = string.Concat(new string[]
			{
				this.crates_destroyed.ToString("n0"),
				"\n",
				this.enemies_killed.ToString("n0"),
				"\n",
				this.targets_destroyed.ToString("n0"),
				"\n",
				gameController.ggc.sm.total_stars.ToString(),
				" / ",
				gameController.ggc.sm.max_stars.ToString(),
				"\n",
				this.times_died.ToString("n0")
			});
			// The percentage is the raw float with no rounding, so the text can read like
			// "17.58794%". The fill bar takes the same ratio, between 0 and 1.
			this.stats_completion.text = robots_progress / robot_items * 100f + "%";
			this.stats_progress.fillAmount = robots_progress / robot_items;
			if (this.currentMission < this.mission_labels.Length)
			{
				this.stats_mission_title.text = "CURRENT MISSION (" + (this.currentMission + 1) + ")";
				string reward = string.Empty;
				if (this.currentMission == 9)
				{
					reward = "ROBOT PART: MODEL TOY-42'S RIGHT ARM!";
				}
				else if (this.currentMission == 19)
				{
					reward = "ROBOT PART: MODEL TOY-42'S RIGHT LEG!";
				}
				else if (this.currentMission == 24)
				{
					reward = "ROBOT PART: MODEL PGBT-3'S ARMOR!";
				}
				else if (this.currentMission == 35)
				{
					reward = "ROBOT PART: MODEL PGBT-3'S LEFT JETPACK!";
				}
				else if (this.currentMission == 44)
				{
					reward = "ROBOT PART: MODEL TNK-69'S CANNON!";
				}
				else if (this.currentMission == 49)
				{
					reward = "ROBOT PART: MODEL TNK-69'S HEAD!";
				}
				else if (this.currentMission == 59)
				{
					reward = "ROBOT PART: MODEL MGBT-1404'S LEFT ARM!";
				}
				else if (this.currentMission == 74)
				{
					reward = "ROBOT PART: MODEL MGBT-1404'S ARMOR!";
				}
				else
				{
					reward = 25 + 5 * this.currentMission + " COINS!";
				}
				// Uses the same reward wording as showCurrentMission, so the in-run panel text is
				// ready before the first mission is shown.
				this.mission_label.text = this.mission_labels[this.currentMission].ToUpper() + "\n" + "<size=32><color=\"#FFB41AFF\">REWARD: " + reward.ToUpper() + "</color></size>";
				this.stats_mission_desc.text = this.mission_labels[this.currentMission].ToUpper();
				this.stats_mission_reward.text = "REWARD: " + reward.ToUpper();
				this.stats_mission_completion.text = string.Concat(new object[]
				{
					"MISSIONS COMPLETED: ",
					this.currentMission,
					" / ",
					this.mission_labels.Length
				});
			}
			else
			{
				this.mission_label.text = "MISSIONS COMPLETED!";
				this.stats_mission_title.text = "MISSIONS COMPLETED!";
				this.stats_mission_desc.text = "YOU HAVE COMPLETED EVERY MISSION IN THE GAME.";
				this.stats_mission_reward.text = string.Empty;
				this.stats_mission_completion.text = string.Concat(new object[]
				{
					"MISSIONS COMPLETED: ",
					this.mission_labels.Length,
					" / ",
					this.mission_labels.Length
				});
			}
		}
		else
		{
			// Without a save, every value comes from the field defaults and the first mission
			// label is shown. The reward still uses currentMission in the 25 + 5 × index formula,
			// which gives 25 coins when the index is 0.
			this.coins_label.text = this.coins.ToString("n0") + string.Empty;
			this.coins_earned_home.text = this.coins_label.text;
			string reward = 25 + 5 * this.currentMission + " COINS!";
			this.stats_mission_title.text = "CURRENT MISSION (" + (this.currentMission + 1) + ")";
			this.mission_label.text = this.mission_labels[0].ToUpper() + "\n" + "<size=32><color=\"#FFB41AFF\">REWARD: " + reward.ToUpper() + "</color></size>";
			this.stats_mission_desc.text = this.mission_labels[0].ToUpper();
			this.stats_mission_reward.text = "REWARD: " + (25 + 5 * this.currentMission) + " COINS!";
			this.stats_mission_completion.text = string.Concat(new object[]
			{
				"MISSIONS COMPLETED: ",
				this.currentMission,
				" / ",
				this.mission_labels.Length
			});
			this.setGoMission();
		}
		this.sm.getProgress();
	}

	/// <summary>
	/// Shows only the favourite robot found by the last loadProgress and restarts its home
	/// animation from the first frame. progressTexts[7] carries the favourite robot's name.
	/// </summary>
	public void showStatsRobot()
	{
		for (int i = 0; i < this.robots.Length; i++)
		{
			if (i != this.fav_robot)
			{
				this.robots[i].SetActive(false);
			}
			else
			{
				this.robots[i].SetActive(true);
				this.robots[i].GetComponent<robotInfo>().anim.Play("home", -1, 0f);
			}
		}
		this.progressTexts[7].text = "FAVOURITE ROBOT:\n<size=40><COLOR=\"#FFB41AFF\">MODEL " + this.robots[this.fav_robot].GetComponent<robotInfo>().robot_name + "</COLOR></size>";
	}

	/// <summary>
	/// PlayerPrefs.DeleteAll removes every stored key for the app, not only the progress string and
	/// the selected robot written in this class.
	/// </summary>
	public void resetProgress()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Builds the scrolling mission list on the first call and only refreshes it on later calls.
	/// Each entry is marked disabled, active or queue by comparing its index with currentMission.
	/// The list is then scrolled so the current entry, or the last entry once all are done, is
	/// aligned with the container's origin. The missions label shows a one-based count.
	/// </summary>
	public void createMissionUI()
	{
		if (!this.missions_created)
		{
			// Only the x values are taken from the current layout; the y values come from the
			// aspect branch below.
			this.ms_bg_pos.x = this.mission_bg.localPosition.x;
			this.ms_mask_pos.x = this.mission_mask.localPosition.x;
			// The heights depend on the screen aspect ratio. At 1.7 or above the short values are
			// used, and below it (16:10, 4:3) the tall values, as optionsManager splits them.
			if (Camera.main.aspect >= 1.7f)
			{
				this.ms_bg_pos.y = 470f;
				this.ms_mask_pos.y = 460f;
				this.ms_bg_scale.y = 1040f;
				this.ms_mask_scale.y = 1020f;
			}
			else
			{
				this.ms_bg_pos.y = 670f;
				this.ms_mask_pos.y = 660f;
				this.ms_bg_scale.y = 1470f;
				this.ms_mask_scale.y = 1450f;
			}
			this.mission_bg.localPosition = this.ms_bg_pos;
			this.mission_mask.localPosition = this.ms_mask_pos;
			this.mission_bg.sizeDelta = this.ms_bg_scale;
			this.mission_mask.sizeDelta = this.ms_mask_scale;
			float newMsContainer_y = 0f;
			// Each entry adds 240 to the container height, so 100 missions give a container 24000
			// tall.
			for (int i = 0; i < this.mission_progress.Length; i++)
			{
				if (i != 0)
				{
					// Slot 0 is not instantiated, so missionItems must already hold an item there
					// and have room for every index that is filled in.
					this.missionItems[i] = UnityEngine.Object.Instantiate<GameObject>(this.missionItemPrefab, this.missionContainer).GetComponent<missionItem>();
				}
				string reward = string.Empty;
				// Part rewards show only the model name, with no "REWARD:" prefix, while coin
				// rewards include it. setMissionInfo receives both in upper case.
				if (i == 9 || i == 19 || i == 24 || i == 35 || i == 44 || i == 49 || i == 59 || i == 74)
				{
					if (i == 9)
					{
						reward = "MODEL TOY-42'S RIGHT ARM";
					}
					else if (i == 19)
					{
						reward = "MODEL TOY-42'S RIGHT LEG";
					}
					else if (i == 24)
					{
						reward = "MODEL PGBT-3'S ARMOR!";
					}
					else if (i == 35)
					{
						reward = "MODEL PGBT-3'S LEFT JETPACK!";
					}
					else if (i == 44)
					{
						reward = "MODEL TNK-69'S CANNON!";
					}
					else if (i == 49)
					{
						reward = "MODEL TNK-69'S HEAD!";
					}
					else if (i == 59)
					{
						reward = "MODEL MGBT-1404'S LEFT ARM";
					}
					else if (i == 74)
					{
						reward = "MODEL MGBT-1404'S ARMOR!";
					}
				}
				else
				{
					reward = "REWARD: " + (25 + 5 * i) + " COINS!";
				}
				string status = "queue";
				if (i < this.currentMission)
				{
					status = "disabled";
				}
				else if (i == this.currentMission)
				{
					status = "active";
				}
				else
				{
					status = "queue";
				}
				this.missionItems[i].setMissionInfo(i + 1, this.mission_labels[i].ToUpper(), reward.ToUpper(), status, this.missionItemPrefab.transform);
				newMsContainer_y += 240f;
			}
			Vector2 msi_scale = this.missionContainer.sizeDelta;
			msi_scale.y = newMsContainer_y;
			this.missionContainer.sizeDelta = msi_scale;
			this.missions_created = true;
		}
		else
		{
			// The refresh path reuses the items created on the first call and only passes the new
			// texts and status to updateStatus.
			string status = "queue";
			for (int j = 0; j < this.mission_progress.Length; j++)
			{
				if (j < this.currentMission)
				{
					status = "disabled";
				}
				else if (j == this.currentMission)
				{
					status = "active";
				}
				else
				{
					status = "queue";
				}
				string reward = string.Empty;
				if (j == 9 || j == 19 || j == 24 || j == 35 || j == 44 || j == 49 || j == 59 || j == 74)
				{
					if (j == 9)
					{
						reward = "MODEL TOY-42'S RIGHT ARM";
					}
					else if (j == 19)
					{
						reward = "MODEL TOY-42'S RIGHT LEG";
					}
					else if (j == 24)
					{
						reward = "MODEL PGBT-3'S ARMOR!";
					}
					else if (j == 35)
					{
						reward = "MODEL PGBT-3'S LEFT JETPACK!";
					}
					else if (j == 44)
					{
						reward = "MODEL TNK-69'S CANNON!";
					}
					else if (j == 49)
					{
						reward = "MODEL TNK-69'S HEAD!";
					}
					else if (j == 59)
					{
						reward = "MODEL MGBT-1404'S LEFT ARM";
					}
					else if (j == 74)
					{
						reward = "MODEL MGBT-1404'S ARMOR!";
					}
				}
				else
				{
					reward = "REWARD: " + (25 + 5 * j) + " COINS!";
				}
				this.missionItems[j].updateStatus(this.mission_labels[j].ToUpper(), reward.ToUpper(), status);
			}
		}
		// Clamped so that a finished list, where currentMission equals the mission count or is
		// 100, still targets the last existing item.
		int targetMission = Mathf.Min(this.currentMission, this.mission_progress.Length - 1);
		// Both points are converted into the scroller's local space, and their vertical difference
		// becomes the container's anchored y. This moves the chosen item to where the container's
		// origin was.
		Vector3 localTargetPos = this.scroller.transform.InverseTransformPoint(this.missionContainer.position) - this.scroller.transform.InverseTransformPoint(this.missionItems[targetMission].GetComponent<Transform>().position);
		Vector2 msc_scale = this.missionContainer.anchoredPosition;
		msc_scale.y = localTargetPos.y;
		this.missionContainer.anchoredPosition = msc_scale;
		this.missions_label.text = (this.currentMission + 1) + " / " + this.mission_progress.Length;
	}

	/// <summary>
	/// upi is increased before it is used, so with upi at 0 the first call sets the price of
	/// robots[1] and later calls move up one robot each.
	/// </summary>
	public void setPrice(string price)
	{
		this.upi++;
		this.robots[this.upi].GetComponent<robotInfo>().unlock_price = price;
	}

	/// <summary>
	/// Moves the viewed robot index with wrap-around; with 5 robots, next from 4 gives 0 and prev
	/// from 0 gives 4. Any other type leaves rid unchanged but still refreshes the view. This does
	/// not select the robot; selectRobot does that.
	/// </summary>
	public void changeRobot(string type)
	{
		if (type == "next")
		{
			this.rid++;
			if (this.rid >= this.robots.Length)
			{
				this.rid = 0;
			}
		}
		else if (type == "prev")
		{
			this.rid--;
			if (this.rid < 0)
			{
				this.rid = this.robots.Length - 1;
			}
		}
		base.StartCoroutine(this.setRobotInfo(this.rid, "nav"));
	}

	/// <summary>
	/// Shows the robot at id in the workshop. Any type other than upgrade also switches the visible
	/// model and hides the part panels. An unlocked robot gets its upgrade count,
	/// affordable-upgrade alerts and stat bars animated over half a second. A locked robot gets its
	/// found-part count, locked materials and its unlock price.
	/// </summary>
	public IEnumerator setRobotInfo(int id, string type)
	{
		robotInfo robot_info = this.robots[id].GetComponent<robotInfo>();
		this.robot_name_label.text = robot_info.robot_name;
		if (type != "upgrade")
		{
			for (int i = 0; i < this.robots.Length; i++)
			{
				if (i == id)
				{
					this.robots[i].SetActive(true);
				}
				else
				{
					this.robots[i].SetActive(false);
				}
			}
			for (int i = 0; i < this.uiPieces.Length; i++)
			{
				this.uiPieces[i].SetActive(false);
			}
		}
		robot_info.loadProgress();
		// Overlay widths grow by 10 per level from a base of 200, so weapon level 3 gives 230.
		Vector2 dmg_sp_scale = new Vector2(200 + 10 * robot_info.weapon_level, this.damage_sprite_upg_size.sizeDelta.y);
		this.damage_sprite_upg_size.sizeDelta = dmg_sp_scale;
		Vector2 arm_sp_scale = new Vector2(200 + 10 * robot_info.armor_level, this.armor_sprite_upg_size.sizeDelta.y);
		this.armor_sprite_upg_size.sizeDelta = arm_sp_scale;
		if (robot_info.unlocked)
		{
			this.locked_ui.SetActive(false);
			this.unlocked_ui.SetActive(true);
			int upgrades_unlocked = 0;
			upgrades_unlocked += robot_info.jetpack_level;
			upgrades_unlocked += robot_info.weapon_level;
			upgrades_unlocked += robot_info.armor_level;
			upgrades_unlocked += robot_info.energy_level;
			// Four abilities with five levels each give the fixed maximum of 20.
			this.robot_upgrades_label.text = upgrades_unlocked + " / 20";
			if (type != "upgrade")
			{
				robot_info.anim.Play("default");
			}
			// An alert lights when the next level's price, (level + 1) × upgrade_price, is at most
			// the coin total and the level is below 5. With a price of 100 at level 2, the player
			// needs 300 coins. The alert indices are weapon 0, jetpack 1, armor 2 and energy 3.
			if ((robot_info.weapon_level + 1) * robot_info.upgrade_price <= this.coins && robot_info.weapon_level < 5)
			{
				this.upgrade_alerts[0].SetActive(true);
			}
			else
			{
				this.upgrade_alerts[0].SetActive(false);
			}
			if ((robot_info.jetpack_level + 1) * robot_info.upgrade_price <= this.coins && robot_info.jetpack_level < 5)
			{
				this.upgrade_alerts[1].SetActive(true);
			}
			else
			{
				this.upgrade_alerts[1].SetActive(false);
			}
			if ((robot_info.armor_level + 1) * robot_info.upgrade_price <= this.coins && robot_info.armor_level < 5)
			{
				this.upgrade_alerts[2].SetActive(true);
			}
			else
			{
				this.upgrade_alerts[2].SetActive(false);
			}
			if ((robot_info.energy_level + 1) * robot_info.upgrade_price <= this.coins && robot_info.energy_level < 5)
			{
				this.upgrade_alerts[3].SetActive(true);
			}
			else
			{
				this.upgrade_alerts[3].SetActive(false);
			}
			for (int i = 0; i < robot_info.pieces_models.Length; i++)
			{
				robot_info.piece_textures[i].material = robot_info.static_texture;
			}
			this.select_robot_btn.SetActive(true);
			this.buy_robot_btn.SetActive(false);
			float temp_anim_speed = 0f;
			// temp_anim_speed rises by deltaTime / 0.5 each frame, so the loop lasts about half a
			// second. Each bar is pulled from its current fill toward the robot's value by a
			// smoothstep factor, and the final pass sets the exact values so no rounding gap is
			// left.
			while (temp_anim_speed <= 1f)
			{
				temp_anim_speed += Time.deltaTime / 0.5f;
				this.speed_sprite.fillAmount = Mathf.Lerp(this.speed_sprite.fillAmount, robot_info.speed, Mathf.SmoothStep(0f, 1f, temp_anim_speed));
				this.damage_sprite.fillAmount = Mathf.Lerp(this.damage_sprite.fillAmount, robot_info.damage, Mathf.SmoothStep(0f, 1f, temp_anim_speed));
				this.armor_sprite.fillAmount = Mathf.Lerp(this.armor_sprite.fillAmount, robot_info.armor, Mathf.SmoothStep(0f, 1f, temp_anim_speed));
				this.damage_sprite_upg.fillAmount = this.damage_sprite.fillAmount;
				this.armor_sprite_upg.fillAmount = this.armor_sprite.fillAmount;
				if (temp_anim_speed >= 1f)
				{
					this.speed_sprite.fillAmount = robot_info.speed;
					this.damage_sprite.fillAmount = robot_info.damage;
					this.armor_sprite.fillAmount = robot_info.armor;
					this.damage_sprite_upg.fillAmount = this.damage_sprite.fillAmount;
					this.armor_sprite_upg.fillAmount = this.armor_sprite.fillAmount;
				}
				yield return 0;
			}
		}
		else
		{
			int pieces_found_count = 0;
			for (int i = 0; i < robot_info.pieces_models.Length; i++)
			{
				// A piece counts as found only when its entry in pieces_found equals 1, the same
				// test used by partCollected and collectPart.
				if (robot_info.pieces_found[i] == 1)
				{
					pieces_found_count++;
					robot_info.piece_textures[i].material = robot_info.static_texture;
				}
				else
				{
					robot_info.piece_textures[i].material = robot_info.locked_texture;
				}
			}
			this.piecesLabel.text = pieces_found_count + " / " + robot_info.pieces_models.Length;
			this.locked_ui.SetActive(true);
			this.unlocked_ui.SetActive(false);
			this.select_robot_btn.SetActive(false);
			this.buy_robot_btn.SetActive(true);
			this.buy_price_label.text = "UNLOCK " + robot_info.unlock_price;
		}
	}

	/// <summary>
	/// Shows one ability's description, level pips and next-level price, and stores type and price
	/// for upgradePowerup. The price is upgrade_price × (level + 1), so with a base of 100, level 3
	/// costs 400; level 0 costs the base. The bonus text shows 5 × the next level, or 5 × the
	/// current level once level 5 is reached. An unrecognised type keeps the defaults: title
	/// "Jetpack", empty texts, level 0 and the base price.
	/// </summary>
	public void showUpgrade(string type)
	{
		this.currentUpgrade = type;
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		string upgrade_title = "Jetpack";
		string upgrade_desc = string.Empty;
		string upgrade_info = string.Empty;
		int upgrade_lvl = 0;
		int upgrade_price = this.robots[this.rid].GetComponent<robotInfo>().upgrade_price;
		bool run_anim = true;
		// The model's show animation plays only when the workshop menu is the current one, so
		// calling this from elsewhere updates the texts without moving the model.
		if (gameController.ggc.nm.currentMenu == "robot_workshop")
		{
			run_anim = true;
		}
		else
		{
			run_anim = false;
		}
		if (type == "jetpack")
		{
			if (run_anim)
			{
				robot_info.anim.Play("showJetpack");
			}
			upgrade_title = "JETPACK";
			upgrade_desc = "REDUCES THE AMOUNT OF ENERGY THAT IS CONSUMED BY THE ROBOT'S JETPACK.";
			upgrade_lvl = robot_info.jetpack_level;
			if (robot_info.jetpack_level > 0)
			{
				upgrade_price *= robot_info.jetpack_level + 1;
			}
			if (robot_info.jetpack_level >= 5)
			{
				upgrade_info = "REDUCES AMOUNT OF ENERGY USED BY " + 5 * robot_info.jetpack_level + "%.";
			}
			else
			{
				upgrade_info = "REDUCES AMOUNT OF ENERGY USED BY " + 5 * (robot_info.jetpack_level + 1) + "%.";
			}
		}
		else if (type == "energy")
		{
			if (run_anim)
			{
				robot_info.anim.Play("showEnergy");
			}
			upgrade_title = "ENERGY";
			upgrade_desc = "REDUCES AMOUNT OF ENERGY THAT IS CONSUMED BY MOVING AND SLIDING.";
			upgrade_lvl = robot_info.energy_level;
			if (robot_info.energy_level > 0)
			{
				upgrade_price *= robot_info.energy_level + 1;
			}
			if (robot_info.energy_level >= 5)
			{
				upgrade_info = "REDUCES AMOUNT OF ENERGY USED WHEN MOVING OR SLIDING BY " + 5 * robot_info.energy_level + "%.";
			}
			else
			{
				upgrade_info = "REDUCES AMOUNT OF ENERGY USED WHEN MOVING OR SLIDING BY " + 5 * (robot_info.energy_level + 1) + "%.";
			}
		}
		else if (type == "weapon")
		{
			if (run_anim)
			{
				robot_info.anim.Play("showWeapon");
			}
			upgrade_title = "WEAPON";
			upgrade_desc = "INCREASES THE DAMAGE DEALT BY THE ROBOT.";
			upgrade_lvl = robot_info.weapon_level;
			if (robot_info.weapon_level > 0)
			{
				upgrade_price *= robot_info.weapon_level + 1;
			}
			if (robot_info.weapon_level >= 5)
			{
				upgrade_info = "INCREASES DAMAGE DEALT BY " + 5 * robot_info.weapon_level + "%.";
			}
			else
			{
				upgrade_info = "INCREASES DAMAGE DEALT BY " + 5 * (robot_info.weapon_level + 1) + "%.";
			}
		}
		else if (type == "armor")
		{
			if (run_anim)
			{
				robot_info.anim.Play("showArmor");
			}
			upgrade_title = "ARMOR";
			upgrade_desc = "REDUCES THE AMOUNT OF ENERGY THAT IS LOST WHE THE ROBOT IS HIT.";
			upgrade_lvl = robot_info.armor_level;
			if (robot_info.armor_level > 0)
			{
				upgrade_price *= robot_info.armor_level + 1;
			}
			if (robot_info.armor_level >= 5)
			{
				upgrade_info = "REDUCES ENERGY LOST ON DAMAGE BY " + 5 * robot_info.armor_level + "%.";
			}
			else
			{
				upgrade_info = "REDUCES ENERGY LOST ON DAMAGE BY " + 5 * (robot_info.armor_level + 1) + "%.";
			}
		}
		this.currentUpgradePrice = upgrade_price;
		this.upgrade_name_label.text = upgrade_title;
		this.upgrade_description_label.text = upgrade_desc;
		// The first upgrade_lvl images get sprite 0 and the rest get sprite 1, so level 2 fills
		// two pips.
		for (int i = 0; i < this.upgradeImages.Length; i++)
		{
			if (i < upgrade_lvl)
			{
				this.upgradeImages[i].sprite = this.upgradeSprites[0];
			}
			else
			{
				this.upgradeImages[i].sprite = this.upgradeSprites[1];
			}
		}
		// At level 5 the upgrade button is hidden, which is what stops upgradePowerup from being
		// reached for a maxed ability.
		if (upgrade_lvl >= 5)
		{
			this.uppgrade_btn.SetActive(false);
			this.upgrade_price_label.text = "YOU HAVE FULLY UPGRADED THIS ABILITY.\n\n<SIZE=36><color=\"#FF9E24FF\">" + upgrade_info + "</color></size>";
		}
		else
		{
			this.uppgrade_btn.SetActive(true);
			this.upgrade_price_label.text = string.Concat(new string[]
			{
				"NEXT UPGRADE:\n<SIZE=36><color=\"#FF9E24FF\">",
				upgrade_info,
				"</color></size>\n\nPRICE:\n<SIZE=36><color=\"#FF9E24FF\">",
				upgrade_price.ToString(),
				" coins</color></size>"
			});
		}
	}

	/// <summary>
	/// Leaves the upgrade view by playing the hide animation that matches currentUpgrade, then
	/// refreshes the workshop in upgrade mode, which keeps the current model and part panels.
	/// currentMenu is set to robot_workshop afterwards, so the menu test above still sees the menu
	/// being left.
	/// </summary>
	public void showRobotSelect()
	{
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		if (gameController.ggc.nm.currentMenu == "robot_upgrade")
		{
			if (this.currentUpgrade == "jetpack")
			{
				robot_info.anim.Play("hideJetpack");
			}
			else if (this.currentUpgrade == "energy")
			{
				robot_info.anim.Play("hideEnergy");
			}
			else if (this.currentUpgrade == "weapon")
			{
				robot_info.anim.Play("hideWeapon");
			}
			else if (this.currentUpgrade == "armor")
			{
				robot_info.anim.Play("hideArmor");
			}
			this.rs_anim.Play("hideUpgrade");
		}
		else
		{
			this.rs_anim.Play("default");
		}
		base.StartCoroutine(this.setRobotInfo(this.rid, "upgrade"));
		gameController.ggc.nm.currentMenu = "robot_workshop";
	}

	/// <summary>
	/// The select mode is not upgrade, so this is a full refresh: the visible model switches and
	/// the part panels are hidden.
	/// </summary>
	public void showStartRobot()
	{
		base.StartCoroutine(this.setRobotInfo(this.rid, "select"));
	}

	/// <summary>
	/// Does the same as showRobotSelect without checking the menu or playing rs_anim. It also
	/// stores which workshop button matches the ability: weapon 0, jetpack 1, armor 2 and energy 3.
	/// </summary>
	public void showRobotSelect_so()
	{
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		if (this.currentUpgrade == "jetpack")
		{
			robot_info.anim.Play("hideJetpack");
			this.sm.gc.nm.workshop_btn_id = 1;
		}
		else if (this.currentUpgrade == "energy")
		{
			robot_info.anim.Play("hideEnergy");
			this.sm.gc.nm.workshop_btn_id = 3;
		}
		else if (this.currentUpgrade == "weapon")
		{
			robot_info.anim.Play("hideWeapon");
			this.sm.gc.nm.workshop_btn_id = 0;
		}
		else if (this.currentUpgrade == "armor")
		{
			robot_info.anim.Play("hideArmor");
			this.sm.gc.nm.workshop_btn_id = 2;
		}
		base.StartCoroutine(this.setRobotInfo(this.rid, "upgrade"));
	}

	/// <summary>
	/// Shows the last selected robot (currentRobot) rather than the one being browsed. The home
	/// animation plays only on the first call, because started stays true afterwards.
	/// </summary>
	public void resetUIRobot()
	{
		robotInfo robot_info = this.robots[this.currentRobot].GetComponent<robotInfo>();
		this.robot_name_label.text = robot_info.robot_name;
		for (int i = 0; i < this.robots.Length; i++)
		{
			if (i == this.currentRobot)
			{
				this.robots[i].SetActive(true);
			}
			else
			{
				this.robots[i].SetActive(false);
			}
		}
		for (int i = 0; i < this.uiPieces.Length; i++)
		{
			this.uiPieces[i].SetActive(false);
		}
		if (!this.started)
		{
			robot_info.anim.Play("home");
			this.started = true;
		}
	}

	/// <summary>
	/// Makes rid the player's robot if it is unlocked; otherwise rid is set back to currentRobot.
	/// The robot's models, animators, particles and movement values are copied onto char_obj, its
	/// bullet damage is written into each laser, the choice is saved for Start, and a tracking
	/// event is sent.
	/// </summary>
	public void selectRobot()
	{
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		if (!robot_info.unlocked)
		{
			this.rid = this.currentRobot;
			robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		}
		else
		{
			this.currentRobot = this.rid;
		}
		for (int i = 0; i < this.robots.Length; i++)
		{
			if (i == this.rid)
			{
				this.robots[i].SetActive(true);
				this.robots[i].GetComponent<robotInfo>().rb_model.SetActive(true);
			}
			else
			{
				this.robots[i].SetActive(false);
				this.robots[i].GetComponent<robotInfo>().rb_model.SetActive(false);
			}
		}
		this.char_obj.char_anim = robot_info.rb_anim;
		this.char_obj.char_hit_anim = robot_info.rb_hit_anim;
		this.char_obj.char_jump.mass = robot_info.rb_mass;
		for (int i = 0; i < robot_info.rb_bullet_spawn.Length; i++)
		{
			this.char_obj.shoot_launch[i] = robot_info.rb_bullet_spawn[i];
		}
		for (int i = 0; i < robot_info.rb_bullet_anim.Length; i++)
		{
			this.char_obj.blaster_muzzles[i] = robot_info.rb_bullet_anim[i];
		}
		this.char_obj.impact_particle = robot_info.rb_impact_particle;
		this.char_obj.land_particle = robot_info.rb_land_particle;
		this.char_obj.spark_particles = robot_info.rb_sparks_particle;
		// jp_length records how many jetpack particle entries this robot filled, because the loop
		// below writes only that many slots.
		this.char_obj.jp_length = robot_info.rb_jetpack_particle.Length;
		for (int i = 0; i < robot_info.rb_jetpack_particle.Length; i++)
		{
			this.char_obj.jetpack_particles[i] = robot_info.rb_jetpack_particle[i];
		}
		this.char_obj.chargeParticle = robot_info.rb_electricity_particle;
		this.char_obj.slideSpeed = robot_info.rb_slidespeed;
		this.char_obj.movementSpeed = robot_info.rb_speed;
		this.char_obj.strafeSpeed = robot_info.rb_strafe_speed;
		this.char_obj.gas = robot_info.rb_jp_gas;
		this.char_obj.jetpack_speed = robot_info.rb_jp_speed;
		// Armor scales with level + 1, so level 0 gives the base factor and level 4 gives five
		// times the base factor.
		this.char_obj.armor = robot_info.rb_armor_factor * (robot_info.armor_level + 1);
		this.char_obj.energy_drain = robot_info.rb_energy_factor - (robot_info.energy_level + 1f) / 50000f;
		// Slide cost drops by 0.005 per level from 0.1: level 0 costs 0.095 and level 5 costs
		// 0.07.
		this.char_obj.slideCost = 0.1f - (robot_info.energy_level + 1f) * 0.005f;
		// The jetpack value adds 7.5 per level + 1 on top of rb_jp_cost: level 0 adds 7.5 and
		// level 5 adds 45.
		this.char_obj.jpCost = robot_info.rb_jp_cost + (robot_info.jetpack_level + 1f) * 7.5f;
		this.char_obj.ss_timer = robot_info.rb_ss_timer;
		this.char_obj.ss_complete_timer = robot_info.rb_ss_complete_timer;
		// Damage gains 2.5 per level + 1 and is cut to an int when written to the laser. A base of
		// 10 at level 2 gives 17.5, stored as 17.
		float bullet_damage = robot_info.rb_bullet_damage + (robot_info.weapon_level + 1f) * 2.5f;
		// The loop runs over char_obj.lasers, so rb_bullets must have at least as many entries.
		for (int i = 0; i < this.char_obj.lasers.Length; i++)
		{
			this.char_obj.lasers[i] = robot_info.rb_bullets[i];
			robot_info.rb_bullets[i].GetComponent<laserController>().damage = (int)bullet_damage;
		}
		this.char_obj.shoot_type = robot_info.rb_shoot_type;
		this.char_obj.base_shoot_timeout = robot_info.rb_shoot_timeout;
		for (int i = 0; i < this.bulletContainers.Length; i++)
		{
			this.bulletContainers[i].SetActive(false);
		}
		// bulletContainers is read by robot index, one container per robot, and only the selected
		// one is left active.
		this.bulletContainers[this.rid].SetActive(true);
		PlayerPrefs.SetInt("rr_selected_robot", this.rid);
		gameController.ggc.mh.SendMessage("trackEvent", "Robots : Select : " + robot_info.robot_name);
	}

	/// <summary>
	/// Applies the same stat copy as selectRobot for rid without the lock check, saving or
	/// tracking. It always makes rid the current robot, so any change to the stat formulas has to
	/// be made in both methods.
	/// </summary>
	public void setUpgradeStats()
	{
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		this.currentRobot = this.rid;
		for (int i = 0; i < this.robots.Length; i++)
		{
			if (i == this.rid)
			{
				this.robots[i].SetActive(true);
				this.robots[i].GetComponent<robotInfo>().rb_model.SetActive(true);
			}
			else
			{
				this.robots[i].SetActive(false);
				this.robots[i].GetComponent<robotInfo>().rb_model.SetActive(false);
			}
		}
		this.char_obj.char_anim = robot_info.rb_anim;
		this.char_obj.char_hit_anim = robot_info.rb_hit_anim;
		this.char_obj.char_jump.mass = robot_info.rb_mass;
		for (int i = 0; i < robot_info.rb_bullet_spawn.Length; i++)
		{
			this.char_obj.shoot_launch[i] = robot_info.rb_bullet_spawn[i];
		}
		for (int i = 0; i < robot_info.rb_bullet_anim.Length; i++)
		{
			this.char_obj.blaster_muzzles[i] = robot_info.rb_bullet_anim[i];
		}
		this.char_obj.impact_particle = robot_info.rb_impact_particle;
		this.char_obj.land_particle = robot_info.rb_land_particle;
		this.char_obj.spark_particles = robot_info.rb_sparks_particle;
		this.char_obj.jp_length = robot_info.rb_jetpack_particle.Length;
		for (int i = 0; i < robot_info.rb_jetpack_particle.Length; i++)
		{
			this.char_obj.jetpack_particles[i] = robot_info.rb_jetpack_particle[i];
		}
		this.char_obj.chargeParticle = robot_info.rb_electricity_particle;
		this.char_obj.slideSpeed = robot_info.rb_slidespeed;
		this.char_obj.movementSpeed = robot_info.rb_speed;
		this.char_obj.strafeSpeed = robot_info.rb_strafe_speed;
		this.char_obj.gas = robot_info.rb_jp_gas;
		this.char_obj.jetpack_speed = robot_info.rb_jp_speed;
		this.char_obj.armor = robot_info.rb_armor_factor * (robot_info.armor_level + 1);
		this.char_obj.energy_drain = robot_info.rb_energy_factor - (robot_info.energy_level + 1f) / 50000f;
		this.char_obj.slideCost = 0.1f - (robot_info.energy_level + 1f) * 0.005f;
		this.char_obj.jpCost = robot_info.rb_jp_cost + (robot_info.jetpack_level + 1f) * 7.5f;
		this.char_obj.ss_timer = robot_info.rb_ss_timer;
		this.char_obj.ss_complete_timer = robot_info.rb_ss_complete_timer;
		float bullet_damage = robot_info.rb_bullet_damage + (robot_info.weapon_level + 1f) * 2.5f;
		for (int i = 0; i < this.char_obj.lasers.Length; i++)
		{
			this.char_obj.lasers[i] = robot_info.rb_bullets[i];
			robot_info.rb_bullets[i].GetComponent<laserController>().damage = (int)bullet_damage;
		}
		this.char_obj.shoot_type = robot_info.rb_shoot_type;
		this.char_obj.base_shoot_timeout = robot_info.rb_shoot_timeout;
		for (int i = 0; i < this.bulletContainers.Length; i++)
		{
			this.bulletContainers[i].SetActive(false);
		}
		this.bulletContainers[this.rid].SetActive(true);
	}

	/// <summary>
	/// Returns true when any unlocked robot has an ability below level 5 whose next price, (level +
	/// 1) × upgrade_price, is strictly less than the coin total.
	/// </summary>
	public bool checkUpgrades()
	{
		bool upgradeAvailable = false;
		for (int i = 0; i < this.robots.Length; i++)
		{
			robotInfo robot_info = this.robots[i].GetComponent<robotInfo>();
			if ((robot_info.jetpack_level + 1) * robot_info.upgrade_price < this.coins)
			{
				if (robot_info.jetpack_level < 5 && robot_info.unlocked)
				{
					upgradeAvailable = true;
				}
			}
			if ((robot_info.weapon_level + 1) * robot_info.upgrade_price < this.coins)
			{
				if (robot_info.weapon_level < 5 && robot_info.unlocked)
				{
					upgradeAvailable = true;
				}
			}
			if ((robot_info.armor_level + 1) * robot_info.upgrade_price < this.coins)
			{
				if (robot_info.armor_level < 5 && robot_info.unlocked)
				{
					upgradeAvailable = true;
				}
			}
			if ((robot_info.energy_level + 1) * robot_info.upgrade_price < this.coins && robot_info.energy_level < 5 && robot_info.unlocked)
			{
				upgradeAvailable = true;
			}
		}
		return upgradeAvailable;
	}

	/// <summary>
	/// Sends BuyNonConsumable with "robot_" plus the viewed index, for example "robot_3", through
	/// SendMessage to gameController.ggc.mh.
	/// </summary>
	public void buyRobot()
	{
		gameController.ggc.mh.SendMessage("BuyNonConsumable", "robot_" + this.rid);
	}

	/// <summary>
	/// Unlocks robot id and shows the unlock pop-up over the crate scene. The part panel is chosen
	/// from rid: 1 uses panel 0, 2 uses 1, 3 uses 2 and 4 uses 3. The waits use real time so they
	/// run at normal speed after slowDownGame. After the pop-up shows, the workshop texts and bars
	/// are set for an unlocked robot with the upgrade overlays cleared, and the hit area is
	/// released half a second later.
	/// </summary>
	public IEnumerator robotBought(int id)
	{
		robotInfo robot_info = this.robots[id].GetComponent<robotInfo>();
		for (int i = 0; i < this.uiPieces.Length; i++)
		{
			this.uiPieces[i].SetActive(false);
		}
		gameController.ggc.nm.CharacterPreviewContainer.SetActive(true);
		gameController.ggc.nm.crate_scene.SetActive(true);
		this.pieces_obj.SetActive(true);
		gameController.ggc.nm.crate_obj.SetActive(false);
		if (this.rid == 1)
		{
			this.uiPieces[0].SetActive(true);
		}
		else if (this.rid == 4)
		{
			this.uiPieces[3].SetActive(true);
		}
		else if (this.rid == 3)
		{
			this.uiPieces[2].SetActive(true);
		}
		else if (this.rid == 2)
		{
			this.uiPieces[1].SetActive(true);
		}
		for (int i = 0; i < robot_info.pieces_models.Length; i++)
		{
			robot_info.pieces_models[i].SetActive(false);
		}
		robot_info.static_model.SetActive(true);
		this.rbu_title.text = "YOU HAVE UNLOCKED THE <color=\"#FF9E24FF\">MODEL " + robot_info.robot_name + "</color> ROBOT!";
		this.rbu_subtitle.text = "SELECT THE ROBOT FROM THE WORKSHOP TO PLAY WITH IT.";
		robot_info.unlockRobot();
		gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
		{
			"Robots : ",
			robot_info.robot_name,
			" : Unlocked"
		}));
		this.robotUnlockPopup.SetActive(true);
		gameController.ggc.nm.hitarea.SetActive(true);
		base.StartCoroutine(gameController.ggc.slowDownGame(0.75f));
		yield return new WaitForSecondsRealtime(0.25f);
		this.dragCanvas[0].interactable = true;
		this.dragCanvas[0].blocksRaycasts = true;
		this.dragCanvas[1].interactable = true;
		this.dragCanvas[1].blocksRaycasts = true;
		// saveProgress runs after unlockRobot, and loadProgress is called again below before the
		// bar widths and upgrade count are read.
		robot_info.saveProgress();
		this.robotUnlockPopup.GetComponent<Animator>().Play("showRobotUnlock");
		gameController.ggc.sc.playUISound(2);
		robot_info.loadProgress();
		Vector2 dmg_sp_scale = new Vector2(200 + 10 * robot_info.weapon_level, this.damage_sprite_upg_size.sizeDelta.y);
		this.damage_sprite_upg_size.sizeDelta = dmg_sp_scale;
		Vector2 arm_sp_scale = new Vector2(200 + 10 * robot_info.armor_level, this.armor_sprite_upg_size.sizeDelta.y);
		this.armor_sprite_upg_size.sizeDelta = arm_sp_scale;
		this.locked_ui.SetActive(false);
		this.unlocked_ui.SetActive(true);
		int upgrades_unlocked = robot_info.jetpack_level + robot_info.weapon_level + robot_info.armor_level + robot_info.energy_level;
		this.robot_upgrades_label.text = upgrades_unlocked + " / 20";
		for (int j = 0; j < robot_info.pieces_models.Length; j++)
		{
			robot_info.piece_textures[j].material = robot_info.static_texture;
		}
		this.select_robot_btn.SetActive(true);
		this.buy_robot_btn.SetActive(false);
		robot_info.static_model.SetActive(true);
		this.speed_sprite.fillAmount = robot_info.speed;
		this.damage_sprite.fillAmount = robot_info.damage;
		this.armor_sprite.fillAmount = robot_info.armor;
		this.damage_sprite_upg.fillAmount = 0f;
		this.armor_sprite_upg.fillAmount = 0f;
		yield return new WaitForSecondsRealtime(0.5f);
		gameController.ggc.nm.hitarea.SetActive(false);
	}

	/// <summary>
	/// Marks endless mode and every robot as unlocked and saves each robot. game_modes becomes 100
	/// but this method does not call saveProgress, so that value is written only when another call
	/// saves the progress string.
	/// </summary>
	public void unlockRobots_bg()
	{
		this.game_modes = 100;
		this.endless_btns[0].SetActive(false);
		this.endless_btns[1].SetActive(true);
		gameController.ggc.cbs.endless_unlocked = true;
		for (int i = 0; i < this.robots.Length; i++)
		{
			robotInfo robot_info = this.robots[i].GetComponent<robotInfo>();
			robot_info.unlockRobot();
			robot_info.saveProgress();
		}
	}

	/// <summary>
	/// Shows the robot at rid, plays the upgrade hide animation when leaving the upgrade menu, and
	/// then applies its stats through setUpgradeStats, which makes it the current robot.
	/// </summary>
	public void resetRobot()
	{
		for (int i = 0; i < this.robots.Length; i++)
		{
			if (i == this.rid)
			{
				this.robots[i].SetActive(true);
				this.robots[i].GetComponent<robotInfo>().rb_model.SetActive(true);
			}
			else
			{
				this.robots[i].SetActive(false);
				this.robots[i].GetComponent<robotInfo>().rb_model.SetActive(false);
			}
		}
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		if (gameController.ggc.nm.currentMenu == "robot_upgrade")
		{
			if (this.currentUpgrade == "jetpack")
			{
				robot_info.anim.Play("hideJetpack");
			}
			else if (this.currentUpgrade == "energy")
			{
				robot_info.anim.Play("hideEnergy");
			}
			else if (this.currentUpgrade == "weapon")
			{
				robot_info.anim.Play("hideWeapon");
			}
			else if (this.currentUpgrade == "armor")
			{
				robot_info.anim.Play("hideArmor");
			}
		}
		this.setUpgradeStats();
	}

	/// <summary>
	/// Buys the next level of currentUpgrade at currentUpgradePrice, so showUpgrade has to run
	/// first to set both. The level is increased without a cap here; the cap comes from showUpgrade
	/// hiding the button at level 5. Afterwards both saves run, the success pop-up opens,
	/// achievements are rechecked, and showUpgrade recomputes the price of the following level.
	/// When coins fall short, the not-enough-coins pop-up opens instead.
	/// </summary>
	public void upgradePowerup()
	{
		robotInfo robot_info = this.robots[this.rid].GetComponent<robotInfo>();
		int upgrade_level = 0;
		if (this.coins >= this.currentUpgradePrice)
		{
			// StartCoroutine runs reduceCoins up to its first yield straight away, so coins are
			// already reduced and saved before the saveProgress call below.
			base.StartCoroutine(this.reduceCoins(this.currentUpgradePrice));
			if (this.currentUpgrade == "jetpack")
			{
				robot_info.jetpack_level++;
				this.upg_unlock_title.text = "JETPACK UPGRADED!";
				// The text uses the new level, so level 3 reads "15% LESS ENERGY".
				this.upg_unlock_subtitle.text = robot_info.robot_name + "'s JETPACK NOW USES " + 5 * robot_info.jetpack_level + "% LESS ENERGY.";
				this.upg_type_icon.sprite = this.upg_icons[0];
				this.upg_lvl_nmb.text = "LVL " + robot_info.jetpack_level;
				upgrade_level = robot_info.jetpack_level;
			}
			else if (this.currentUpgrade == "weapon")
			{
				robot_info.weapon_level++;
				this.upg_unlock_title.text = "WEAPON UPGRADED!";
				this.upg_unlock_subtitle.text = robot_info.robot_name + "'s WEAPON NOW DEALS " + 5 * robot_info.weapon_level + "% MORE DAMAGE.";
				this.upg_type_icon.sprite = this.upg_icons[1];
				this.upg_lvl_nmb.text = "LVL " + robot_info.weapon_level;
				upgrade_level = robot_info.weapon_level;
			}
			else if (this.currentUpgrade == "armor")
			{
				robot_info.armor_level++;
				this.upg_unlock_title.text = "ARMOR UPGRADED!";
				this.upg_unlock_subtitle.text = robot_info.robot_name + "'s ARMOR NOW ABSORBS " + 5 * robot_info.armor_level + "% MORE DAMAGE.";
				this.upg_type_icon.sprite = this.upg_icons[2];
				this.upg_lvl_nmb.text = "LVL " + robot_info.armor_level;
				upgrade_level = robot_info.armor_level;
			}
			else if (this.currentUpgrade == "energy")
			{
				robot_info.energy_level++;
				this.upg_unlock_title.text = "ENERGY UPGRADED!";
				this.upg_unlock_subtitle.text = robot_info.robot_name + "'s NOW USES " + 5 * robot_info.energy_level + "% LESS ENERGY WHILE RUNNING AND SLIDING.";
				this.upg_type_icon.sprite = this.upg_icons[3];
				this.upg_lvl_nmb.text = "LVL " + robot_info.energy_level;
				upgrade_level = robot_info.energy_level;
			}
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Upgrade : ",
				this.currentUpgrade,
				" : Level ",
				upgrade_level
			}));
			robot_info.saveProgress();
			this.saveProgress();
			this.unlockPopups[0].SetActive(true);
			this.unlockPopups[0].GetComponent<Animator>().Play("show", -1, 0f);
			gameController.ggc.sc.playUISound(2);
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_upgrade_part");
			this.checkUpgradesAchievements();
			gameController.ggc.nm.active_popup = "powerup_upgrade";
			this.showUpgrade(this.currentUpgrade);
			base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(0));
		}
		else
		{
			this.unlockPopups[1].SetActive(true);
			this.unlockPopups[1].GetComponent<Animator>().Play("showCoins", -1, 0f);
			gameController.ggc.sc.playSound(18);
			base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(2));
			gameController.ggc.nm.active_popup = "coins_buy";
		}
	}

	/// <summary>
	/// Reloads every robot's saved levels and counts robots with all four abilities at 5. Each call
	/// submits at most one achievement: all robots maxed gives the all-robots one, otherwise at
	/// least one maxed gives the single-robot one.
	/// </summary>
	public void checkUpgradesAchievements()
	{
		int robotUpgrades = 0;
		for (int i = 0; i < this.robots.Length; i++)
		{
			this.robots[i].GetComponent<robotInfo>().loadProgress();
			if (this.robots[i].GetComponent<robotInfo>().jetpack_level == 5 && this.robots[i].GetComponent<robotInfo>().weapon_level == 5 && this.robots[i].GetComponent<robotInfo>().armor_level == 5 && this.robots[i].GetComponent<robotInfo>().energy_level == 5)
			{
				robotUpgrades++;
			}
		}
		if (robotUpgrades >= this.robots.Length)
		{
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_upgrade_all_robots");
		}
		else if (robotUpgrades >= 1)
		{
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_upgrade_robot");
		}
	}

	/// <summary>
	/// Only the highest threshold reached is submitted, by the number of missions completed: 60
	/// gives the 50 achievement, and 100 or the clamped value from loadProgress gives the 100
	/// achievement.
	/// </summary>
	public void checkMissions()
	{
		if (this.currentMission >= 100)
		{
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_missions_100");
		}
		else if (this.currentMission >= 50)
		{
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_missions_50");
		}
		else if (this.currentMission >= 25)
		{
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_missions_25");
		}
	}

	/// <summary>
	/// wid indexes both unlock_sprites and worldContainers, so the two must line up by world.
	/// SetNativeSize resizes the image to the sprite's own pixel size.
	/// </summary>
	public void showUnlockPopup(int wid)
	{
		this.unlock_image.sprite = this.unlock_sprites[wid];
		this.unlock_image.SetNativeSize();
		this.unlock_title.text = "YOU HAVE UNLOCKED A NEW WORLD!";
		this.unlock_subtext.text = "*" + gameController.ggc.ll.worldContainers[wid].world_title + " SECTORS HAVE ALSO BEEN ADDED TO ENDLESS MODE!";
		gameController.ggc.mh.SendMessage("trackEvent", "World Unlock : " + gameController.ggc.ll.worldContainers[wid].world_title);
		this.unlockPopups[4].SetActive(true);
		this.unlockPopups[4].GetComponent<Animator>().Play("showUnlock", -1, 0f);
		gameController.ggc.sc.playUISound(2);
		gameController.ggc.nm.active_popup = "unlock";
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(4));
	}

	/// <summary>
	/// The error pop-up is slot 5 in unlockPopups and pairs with button state 5.
	/// </summary>
	public void showErrorPopup(string message)
	{
		this.error_text.text = message;
		this.unlockPopups[5].SetActive(true);
		this.unlockPopups[5].GetComponent<Animator>().Play("showError", -1, 0f);
		gameController.ggc.sc.playSound(18);
		gameController.ggc.nm.active_popup = "sorry";
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(5));
	}

	/// <summary>
	/// Reuses the showError animation for slot 6 and pairs it with button state 8.
	/// </summary>
	public void showMessagePopup(string title, string message)
	{
		this.mp_title.text = title;
		this.mp_message.text = message;
		this.unlockPopups[6].SetActive(true);
		this.unlockPopups[6].GetComponent<Animator>().Play("showError", -1, 0f);
		gameController.ggc.sc.playSound(18);
		gameController.ggc.nm.active_popup = "message";
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(8));
	}

	/// <summary>
	/// Stores nmb in game_modes and saves at once, so the endless buttons stay switched on the next
	/// loadProgress. The pop-up reuses slot 4 from the world unlock.
	/// </summary>
	public void showGameModeUnlock(int nmb)
	{
		this.game_modes = nmb;
		this.endless_btns[0].SetActive(false);
		this.endless_btns[1].SetActive(true);
		this.saveProgress();
		this.unlock_image.sprite = this.game_mode_icons[0];
		this.unlock_image.SetNativeSize();
		this.unlock_title.text = "YOU HAVE UNLOCKED A NEW GAME MODE!";
		this.unlock_subtext.text = "YOU CAN ACCESS ENDLESS MODE FROM THE MAIN MENU!";
		this.unlockPopups[4].SetActive(true);
		this.unlockPopups[4].GetComponent<Animator>().Play("showUnlock", -1, 0f);
		gameController.ggc.sc.playUISound(2);
		gameController.ggc.nm.active_popup = "unlock";
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(4));
	}

	public void showShop()
	{
		this.unlockPopups[2].SetActive(true);
		this.unlockPopups[2].GetComponent<Animator>().Play("showShop", -1, 0f);
		gameController.ggc.mh.SendMessage("trackEvent", "Shop : Open");
		gameController.ggc.sc.playUISound(0);
		gameController.ggc.nm.shop_open = true;
		gameController.ggc.nm.active_popup = "shop";
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(3));
	}

	/// <summary>
	/// Adds 250 coins through showCoinsGained, which saves immediately. The workshop is redrawn in
	/// buy mode so the upgrade alerts reflect the new total.
	/// </summary>
	public void watchAdCoins()
	{
		base.StartCoroutine(this.showCoinsGained("+250 COINS!", 250));
		gameController.ggc.mh.SendMessage("trackEvent", "ADS : Reward : +250 Coins");
		gameController.ggc.sc.playUISound(2);
		if (gameController.ggc.nm.currentMenu == "robot_workshop")
		{
			base.StartCoroutine(this.setRobotInfo(this.rid, "buy"));
		}
		this.hideUnlockPopup(1);
	}

	public void buyCoins(int amount)
	{
		base.StartCoroutine(this.showCoinsGained("+" + amount.ToString("n0") + " COINS!", amount));
		gameController.ggc.sc.playUISound(2);
		if (gameController.ggc.nm.currentMenu == "robot_workshop")
		{
			base.StartCoroutine(this.setRobotInfo(this.rid, "buy"));
		}
		this.hideUnlockPopup(1);
	}

	/// <summary>
	/// Passes gameController.ggc.gameCoins as the amount, so the total grows by the run's earnings
	/// while the message text selects the doubling display in showCoinsGained.
	/// </summary>
	public void doubleCoins()
	{
		gameController.ggc.mh.SendMessage("trackEvent", "ADS : Reward : Coins Doubled");
		base.StartCoroutine(this.showCoinsGained("COINS DOUBLED!", gameController.ggc.gameCoins));
		this.coins_double_btn.SetActive(false);
		gameController.ggc.sc.playUISound(2);
	}

	/// <summary>
	/// Adds amount to coins and saves before any animation, so the total is correct even if the
	/// coroutine stops early. The message "COINS DOUBLED!" switches the display: the start value is
	/// parsed from the earned label of the current screen and counted up to twice that value. Any
	/// other message counts the total label from the old to the new value. The pop-up turns off
	/// once the one-second count ends.
	/// </summary>
	public IEnumerator showCoinsGained(string message, int amount)
	{
		int temp_coins = this.coins;
		this.coins += amount;
		this.saveProgress();
		this.coins_header.text = message;
		this.unlockPopups[3].SetActive(true);
		if (message == "COINS DOUBLED!")
		{
			if (gameController.ggc.nm.currentMenu == "game_over")
			{
				// int.Parse needs the label to hold plain digits. This routine writes the earned
				// labels with Mathf.Round and no thousands separators.
				temp_coins = int.Parse(this.go_coins_earned_label.text);
				this.unlockPopups[3].GetComponent<Animator>().Play("show", -1, 0f);
			}
			else
			{
				temp_coins = int.Parse(this.coins_earned.text);
				this.unlockPopups[3].GetComponent<Animator>().Play("showFailed", -1, 0f);
			}
		}
		else
		{
			this.unlockPopups[3].GetComponent<Animator>().Play("showBought", -1, 0f);
		}
		// Bigger amounts show bigger coin sprites. Under 20 uses sprite 0, under 60 picks 0 or 1,
		// under 100 picks 1 or 2, and anything more uses 2. Random.Range with ints excludes its
		// upper bound, and each image rolls separately.
		for (int i = 0; i < this.coins_double_images.Length; i++)
		{
			if (amount < 20)
			{
				this.coins_double_images[i].sprite = this.coins_double_sprites[0];
			}
			else if (amount < 60)
			{
				this.coins_double_images[i].sprite = this.coins_double_sprites[UnityEngine.Random.Range(0, 2)];
			}
			else if (amount < 100)
			{
				this.coins_double_images[i].sprite = this.coins_double_sprites[UnityEngine.Random.Range(1, 3)];
			}
			else
			{
				this.coins_double_images[i].sprite = this.coins_double_sprites[2];
			}
		}
		yield return new WaitForSeconds(0.5f);
		float temp_anim_speed = 0f;
		// temp_anim_speed rises by deltaTime each frame, so the count takes about one second after
		// the half-second wait; the final step yields one extra frame before the loop ends.
		while (temp_anim_speed <= 1f)
		{
			temp_anim_speed += Time.deltaTime / 1f;
			if (message == "COINS DOUBLED!")
			{
				this.coins_earned.text = Mathf.Round(Mathf.Lerp(temp_coins, temp_coins * 2, Mathf.SmoothStep(0f, 1f, temp_anim_speed))) + string.Empty;
				this.go_coins_earned_label.text = this.coins_earned.text;
			}
			else
			{
				this.coins_label.text = Mathf.Round(Mathf.Lerp(temp_coins, temp_coins + amount, Mathf.SmoothStep(0f, 1f, temp_anim_speed))).ToString("n0") + string.Empty;
				this.coins_earned_home.text = this.coins_label.text;
			}
			if (temp_anim_speed >= 1f)
			{
				yield return 0;
			}
			yield return 0;
		}
		// The labels are written from the real total at the end, so the animated values are only
		// for display.
		this.coins_label.text = this.coins.ToString("n0");
		this.coins_earned_home.text = this.coins_label.text;
		this.unlockPopups[3].SetActive(false);
	}

	/// <summary>
	/// Adds amount to the total and saves straight away, then counts the game-over earned label up
	/// from earned to earned + amount over about a second. With earned 120 and amount 40 the label
	/// ends at "160".
	/// </summary>
	public IEnumerator showCoinsWon(int earned, int amount)
	{
		int temp_coins = earned;
		this.coins += amount;
		this.saveProgress();
		this.unlockPopups[7].SetActive(true);
		this.unlockPopups[7].GetComponent<Animator>().Play("coinsWon", -1, 0f);
		for (int i = 0; i < this.coins_won_images.Length; i++)
		{
			if (amount < 20)
			{
				this.coins_won_images[i].sprite = this.coins_double_sprites[0];
			}
			else if (amount < 60)
			{
				this.coins_won_images[i].sprite = this.coins_double_sprites[UnityEngine.Random.Range(0, 2)];
			}
			else if (amount < 100)
			{
				this.coins_won_images[i].sprite = this.coins_double_sprites[UnityEngine.Random.Range(1, 3)];
			}
			else
			{
				this.coins_won_images[i].sprite = this.coins_double_sprites[2];
			}
		}
		yield return new WaitForSeconds(0.5f);
		float temp_anim_speed = 0f;
		while (temp_anim_speed <= 1f)
		{
			temp_anim_speed += Time.deltaTime / 1f;
			this.go_coins_earned_label.text = Mathf.Round(Mathf.Lerp(temp_coins, temp_coins + amount, Mathf.SmoothStep(0f, 1f, temp_anim_speed))).ToString("n0") + string.Empty;
			if (temp_anim_speed >= 1f)
			{
				yield return 0;
			}
			yield return 0;
		}
		this.go_coins_earned_label.text = (earned + amount).ToString("n0");
		this.unlockPopups[7].SetActive(false);
	}

	/// <summary>
	/// Delegates to sm.gc.nm.hidePopup; which pop-up closes is decided there.
	/// </summary>
	public void hideUnlockPopup(int nmb)
	{
		this.sm.gc.nm.hidePopup();
	}

	/// <summary>
	/// Plays the hide animation for the given pop-up slot, then turns it off after 0.3 s. Slots 5
	/// and 6 share hideError because both open with showError. Slots 3, 7 and any other index get
	/// no animation but are still turned off.
	/// </summary>
	public void hideUnlockPopupAnim(int nmb)
	{
		if (nmb == 0)
		{
			this.unlockPopups[nmb].GetComponent<Animator>().Play("hide", -1, 0f);
		}
		else if (nmb == 1)
		{
			this.unlockPopups[nmb].GetComponent<Animator>().Play("hideCoins", -1, 0f);
		}
		else if (nmb == 2)
		{
			this.unlockPopups[nmb].GetComponent<Animator>().Play("hideShop", -1, 0f);
		}
		else if (nmb == 4)
		{
			this.unlockPopups[nmb].GetComponent<Animator>().Play("hideUnlock", -1, 0f);
		}
		else if (nmb == 5)
		{
			this.unlockPopups[nmb].GetComponent<Animator>().Play("hideError", -1, 0f);
		}
		else if (nmb == 6)
		{
			this.unlockPopups[nmb].GetComponent<Animator>().Play("hideError", -1, 0f);
		}
		gameController.ggc.sc.playUISound(1);
		base.StartCoroutine(this.disablePopup(nmb));
	}

	/// <summary>
	/// Real-time waits keep the timing the same while the game is slowed. Only the unlock pop-up
	/// (slot 4) is followed, 0.2 s later, by sm.checkUnlocks.
	/// </summary>
	public IEnumerator disablePopup(int nmb)
	{
		yield return new WaitForSecondsRealtime(0.3f);
		this.unlockPopups[nmb].SetActive(false);
		if (nmb == 4)
		{
			yield return new WaitForSecondsRealtime(0.2f);
			this.sm.checkUnlocks();
		}
	}

	/// <summary>
	/// Subtracts amount and saves before the first yield, so callers see the new total immediately.
	/// The label then counts down from the old to the new value over about a second.
	/// </summary>
	public IEnumerator reduceCoins(int amount)
	{
		int oldCoins = this.coins;
		this.coins -= amount;
		int newCoins = this.coins;
		this.saveProgress();
		float temp_anim_speed = 0f;
		while (temp_anim_speed <= 1f)
		{
			temp_anim_speed += Time.deltaTime / 1f;
			int tempCoins = (int)Mathf.Round(Mathf.Lerp(oldCoins, newCoins, Mathf.SmoothStep(0f, 1f, temp_anim_speed)));
			this.coins_label.text = tempCoins.ToString("n0") + string.Empty;
			this.coins_earned_home.text = this.coins_label.text;
			if (temp_anim_speed >= 1f)
			{
				yield return 0;
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Uses a scaled-time wait, unlike disablePopup, and clears active_popup when the slot turns
	/// off.
	/// </summary>
	public IEnumerator unloadPopup(int nmb)
	{
		yield return new WaitForSeconds(2.5f);
		this.unlockPopups[nmb].SetActive(false);
		gameController.ggc.nm.active_popup = string.Empty;
	}

	/// <summary>
	/// Maps the part key to a robot: toy is 1, pig is 2, cannon is 3, machine is 4, and any other
	/// key is 0. Returns true when that robot's pieces_found entry for piece equals 1.
	/// </summary>
	public bool partCollected(string robot, int piece)
	{
		robotInfo robot_info;
		if (robot == "toy")
		{
			robot_info = this.robots[1].GetComponent<robotInfo>();
		}
		else if (robot == "machine")
		{
			robot_info = this.robots[4].GetComponent<robotInfo>();
		}
		else if (robot == "cannon")
		{
			robot_info = this.robots[3].GetComponent<robotInfo>();
		}
		else if (robot == "pig")
		{
			robot_info = this.robots[2].GetComponent<robotInfo>();
		}
		else
		{
			robot_info = this.robots[0].GetComponent<robotInfo>();
		}
		if (robot_info.pieces_found[piece] == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Awards one part and opens the unlock pop-up. The key picks the robot and part panel the same
	/// way as partCollected, except that an unknown key uses robots[1] with no panel. The missing
	/// count runs over pieces_found after pieceUnlocked. At zero the robot unlocks and its full
	/// model shows; otherwise only the new piece shows and the text gives the remaining count.
	/// </summary>
	public IEnumerator collectPart(string robot, int piece)
	{
		for (int i = 0; i < this.robots.Length; i++)
		{
			this.robots[i].SetActive(false);
		}
		for (int i = 0; i < this.uiPieces.Length; i++)
		{
			this.uiPieces[i].SetActive(false);
		}
		gameController.ggc.nm.CharacterPreviewContainer.SetActive(true);
		gameController.ggc.nm.crate_scene.SetActive(true);
		this.pieces_obj.SetActive(true);
		gameController.ggc.nm.crate_obj.SetActive(false);
		robotInfo robot_info;
		if (robot == "toy")
		{
			robot_info = this.robots[1].GetComponent<robotInfo>();
			this.uiPieces[0].SetActive(true);
		}
		else if (robot == "machine")
		{
			robot_info = this.robots[4].GetComponent<robotInfo>();
			this.uiPieces[3].SetActive(true);
		}
		else if (robot == "cannon")
		{
			robot_info = this.robots[3].GetComponent<robotInfo>();
			this.uiPieces[2].SetActive(true);
		}
		else if (robot == "pig")
		{
			robot_info = this.robots[2].GetComponent<robotInfo>();
			this.uiPieces[1].SetActive(true);
		}
		else
		{
			robot_info = this.robots[1].GetComponent<robotInfo>();
		}
		robot_info.pieceUnlocked(piece);
		int piecesMissing = robot_info.pieces_models.Length;
		for (int i = 0; i < robot_info.pieces_models.Length; i++)
		{
			if (robot_info.pieces_found[i] == 1)
			{
				piecesMissing--;
			}
		}
		for (int i = 0; i < robot_info.pieces_models.Length; i++)
		{
			robot_info.pieces_models[i].SetActive(false);
		}
		// The scavenger achievement is submitted only when the current world is not world 0.
		if (gameController.ggc.currentWorld != 0)
		{
			gameController.ggc.mh.SendMessage("submitAchievement", "cb_ach_scavenger");
		}
		if (piecesMissing <= 0)
		{
			robot_info.static_model.SetActive(true);
			this.rbu_title.text = "YOU HAVE UNLOCKED THE <color=\"#FF9E24FF\">MODEL " + robot_info.robot_name + "</color> ROBOT!";
			this.rbu_subtitle.text = "SELECT THE ROBOT FROM THE WORKSHOP TO PLAY WITH IT.";
			robot_info.unlockRobot();
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Part Collected : ",
				piece
			}));
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Unlocked"
			}));
		}
		else
		{
			robot_info.pieces_models[piece].SetActive(true);
			this.rbu_title.text = "YOU HAVE COLLECTED A PART OF THE <color=\"#FF9E24FF\">MODEL " + robot_info.robot_name + "</color> ROBOT.";
			// Chooses singular or plural wording: 1 missing gives "1 MORE PART" and 3 missing give
			// "3 MORE PARTS".
			if (piecesMissing <= 1)
			{
				this.rbu_subtitle.text = string.Concat(new object[]
				{
					"YOU NEED TO FIND <color=\"#FF9E24FF\">",
					piecesMissing,
					"</color> MORE PART TO UNLOCK THIS ROBOT."
				});
			}
			else
			{
				this.rbu_subtitle.text = string.Concat(new object[]
				{
					"YOU NEED TO FIND <color=\"#FF9E24FF\">",
					piecesMissing,
					"</color> MORE PARTS TO UNLOCK THIS ROBOT."
				});
			}
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Part Collected : ",
				piece
			}));
		}
		this.robotUnlockPopup.SetActive(true);
		gameController.ggc.nm.hitarea.SetActive(true);
		base.StartCoroutine(gameController.ggc.slowDownGame(0.75f));
		// Clears the UI selection before setPopupButtonState(6) sets the pop-up's own button
		// state.
		EventSystem.current.SetSelectedGameObject(null);
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(6));
		gameController.ggc.nm.active_popup = "robot_unlock";
		// Real-time waits keep these timings after slowDownGame has changed the time scale. The
		// robot is saved only after the first wait, before the pop-up animation plays.
		yield return new WaitForSecondsRealtime(0.25f);
		this.dragCanvas[0].interactable = true;
		this.dragCanvas[0].blocksRaycasts = true;
		this.dragCanvas[1].interactable = true;
		this.dragCanvas[1].blocksRaycasts = true;
		robot_info.saveProgress();
		this.robotUnlockPopup.GetComponent<Animator>().Play("showRobotUnlock");
		gameController.ggc.sc.playUISound(2);
		yield return new WaitForSecondsRealtime(0.5f);
		gameController.ggc.nm.hitarea.SetActive(false);
	}

	/// <summary>
	/// Does the same part award as collectPart in one frame, for use outside a run. It does not
	/// hide the robot models, submit the scavenger achievement, slow the game or take the hit area,
	/// and it saves before opening the pop-up.
	/// </summary>
	public void collectPartUI(string robot, int piece)
	{
		robotInfo robot_info;
		for (int i = 0; i < this.uiPieces.Length; i++)
		{
			this.uiPieces[i].SetActive(false);
		}
		gameController.ggc.nm.CharacterPreviewContainer.SetActive(true);
		gameController.ggc.nm.crate_scene.SetActive(true);
		this.pieces_obj.SetActive(true);
		gameController.ggc.nm.crate_obj.SetActive(false);
		if (robot == "toy")
		{
			robot_info = this.robots[1].GetComponent<robotInfo>();
			this.uiPieces[0].SetActive(true);
		}
		else if (robot == "machine")
		{
			robot_info = this.robots[4].GetComponent<robotInfo>();
			this.uiPieces[3].SetActive(true);
		}
		else if (robot == "cannon")
		{
			robot_info = this.robots[3].GetComponent<robotInfo>();
			this.uiPieces[2].SetActive(true);
		}
		else if (robot == "pig")
		{
			robot_info = this.robots[2].GetComponent<robotInfo>();
			this.uiPieces[1].SetActive(true);
		}
		else
		{
			robot_info = this.robots[1].GetComponent<robotInfo>();
		}
		robot_info.pieceUnlocked(piece);
		int piecesMissing = robot_info.pieces_models.Length;
		for (int i = 0; i < robot_info.pieces_models.Length; i++)
		{
			if (robot_info.pieces_found[i] == 1)
			{
				piecesMissing--;
			}
		}
		for (int i = 0; i < robot_info.pieces_models.Length; i++)
		{
			robot_info.pieces_models[i].SetActive(false);
		}
		if (piecesMissing <= 0)
		{
			robot_info.static_model.SetActive(true);
			this.rbu_title.text = "YOU HAVE UNLOCKED THE <color=\"#FF9E24FF\">MODEL " + robot_info.robot_name + "</color> ROBOT!";
			this.rbu_subtitle.text = "SELECT THE ROBOT FROM THE WORKSHOP TO PLAY WITH IT.";
			robot_info.unlockRobot();
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Part Collected : ",
				piece
			}));
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Unlocked"
			}));
		}
		else
		{
			robot_info.pieces_models[piece].SetActive(true);
			this.rbu_title.text = "YOU HAVE COLLECTED A PART OF THE <color=\"#FF9E24FF\">MODEL " + robot_info.robot_name + "</color> ROBOT.";
			if (piecesMissing <= 1)
			{
				this.rbu_subtitle.text = string.Concat(new object[]
				{
					"YOU NEED TO FIND <color=\"#FF9E24FF\">",
					piecesMissing,
					"</color> MORE PART TO UNLOCK THIS ROBOT."
				});
			}
			else
			{
				this.rbu_subtitle.text = string.Concat(new object[]
				{
					"YOU NEED TO FIND <color=\"#FF9E24FF\">",
					piecesMissing,
					"</color> MORE PARTS TO UNLOCK THIS ROBOT."
				});
			}
			gameController.ggc.mh.SendMessage("trackEvent", string.Concat(new object[]
			{
				"Robots : ",
				robot_info.robot_name,
				" : Part Collected : ",
				piece
			}));
		}
		robot_info.saveProgress();
		this.robotUnlockPopup.SetActive(true);
		this.dragCanvas[0].interactable = true;
		this.dragCanvas[0].blocksRaycasts = true;
		this.dragCanvas[1].interactable = true;
		this.dragCanvas[1].blocksRaycasts = true;
		this.robotUnlockPopup.GetComponent<Animator>().Play("showRobotUnlock");
		gameController.ggc.sc.playUISound(2);
		base.StartCoroutine(this.sm.gc.nm.setPopupButtonState(6));
		gameController.ggc.nm.active_popup = "robot_unlock";
	}

	/// <summary>
	/// Closes the unlock pop-up opened by robotBought, collectPart or collectPartUI. It turns the
	/// drag canvases and hit area off, restores game speed over two seconds, and clears the
	/// character's look and left/right input so no held direction carries over.
	/// </summary>
	public void closeRobotUnlockPopup()
	{
		this.dragCanvas[0].interactable = false;
		this.dragCanvas[0].blocksRaycasts = false;
		this.dragCanvas[1].interactable = false;
		this.dragCanvas[1].blocksRaycasts = false;
		gameController.ggc.nm.hitarea.SetActive(false);
		this.robotUnlockPopup.GetComponent<Animator>().Play("hideRobotUnlock");
		gameController.ggc.sc.playUISound(1);
		base.StartCoroutine(gameController.ggc.speedUpGame(2f));
		gameController.ggc.char_obj.resetLook = true;
		gameController.ggc.char_obj.touchRight = false;
		gameController.ggc.char_obj.touchLeft = false;
		gameController.ggc.char_obj.moveRight(false);
		gameController.ggc.char_obj.moveLeft(false);
		base.StartCoroutine(this.hideRobotUnlockPopup());
	}

	/// <summary>
	/// After half a real second, this shows the gift notification when gameController.ggc.gm has
	/// first_gift set and the home menu is open. Half a second later the pop-up turns off, the
	/// character preview turns off outside home and the workshop, and the crate scene turns off
	/// with crateTexture released. The previous pop-up button state is restored only when there is
	/// no first gift.
	/// </summary>
	public IEnumerator hideRobotUnlockPopup()
	{
		yield return new WaitForSecondsRealtime(0.5f);
		if (gameController.ggc.gm.first_gift && gameController.ggc.nm.currentMenu == "home")
		{
			this.gm.showNotificationPopup();
		}
		yield return new WaitForSecondsRealtime(0.5f);
		this.robotUnlockPopup.SetActive(false);
		if (gameController.ggc.nm.currentMenu != "home" && gameController.ggc.nm.currentMenu != "robot_workshop")
		{
			gameController.ggc.nm.CharacterPreviewContainer.SetActive(false);
		}
		gameController.ggc.nm.crate_scene.SetActive(false);
		gameController.ggc.nm.crateTexture.Release();
		if (!gameController.ggc.gm.first_gift)
		{
			base.StartCoroutine(this.sm.gc.nm.setPreviousPopupButtonState());
		}
	}

	/// <summary>
	/// Formats seconds as HH:MM:SS. time_score / 3600 is integer division, so 3725 gives 1 hour,
	/// floor(125 / 60) = 2 minutes and 5 seconds, shown as "01:02:05". Hours above 99 print with
	/// more digits, and zero or less prints "--:--:--".
	/// </summary>
	public string convertTimeString(int time_score)
	{
		float hrs = Mathf.Floor(time_score / 3600);
		float mins = Mathf.Floor((time_score - (int)(hrs * 3600f)) / 60f);
		float secs = time_score - (int)(hrs * 3600f) - (int)(mins * 60f);
		string hrs_converted;
		if (hrs < 10f)
		{
			hrs_converted = "0" + hrs;
		}
		else
		{
			hrs_converted = string.Empty + hrs;
		}
		string mins_converted;
		if (mins < 10f)
		{
			mins_converted = "0" + mins;
		}
		else
		{
			mins_converted = string.Empty + mins;
		}
		string secs_converted;
		if (secs < 10f)
		{
			secs_converted = "0" + secs;
		}
		else
		{
			secs_converted = string.Empty + secs;
		}
		if (time_score <= 0)
		{
			return "--:--:--";
		}
		return hrs_converted + ":" + mins_converted + ":" + secs_converted;
	}

	/// <summary>
	/// True from the moment a mission completes until showCurrentMission presents the next one.
	/// </summary>
	public bool mission_completed;

	/// <summary>
	/// Cleared by disableMissions after the last mission. Every mission routine checks it before
	/// acting.
	/// </summary>
	public bool missions_active = true;

	/// <summary>
	/// Mission descriptions, indexed by currentMission. The text is shown in upper case wherever it
	/// is displayed.
	/// </summary>
	public string[] mission_labels;

	/// <summary>
	/// Target count for each mission. Zero means the mission shows no counter.
	/// </summary>
	public int[] mission_progress;

	/// <summary>
	/// Zero-based index of the mission in progress, which is also the number of missions completed.
	/// It is stored at position 5 of the progress string.
	/// </summary>
	public int currentMission;

	/// <summary>
	/// Count toward max_status. It is stored at position 6 and goes back to zero when a mission
	/// completes or resetMissionStatus applies.
	/// </summary>
	public int currentProgress;

	public int max_status;

	/// <summary>
	/// The coin total. It changes through showCoinsGained, showCoinsWon, reduceCoins and the coin
	/// rewards in showMissionComplete.
	/// </summary>
	public int coins;

	public Text coins_label;

	public int stars;

	public int energy;

	public int enemies_killed;

	public int crates_destroyed;

	/// <summary>
	/// Stored rounded and shown as kilometres after dividing by 1000.
	/// </summary>
	public float distance_covered;

	public int targets_destroyed;

	/// <summary>
	/// Seconds, formatted by convertTimeString for the statistics screen.
	/// </summary>
	public int time_played;

	public int times_died;

	/// <summary>
	/// Kept as floats so the hit ratio in loadProgress divides without integer truncation.
	/// </summary>
	public float shots_fired;

	public float shots_hit;

	/// <summary>
	/// A value of 1 or more shows the unlocked endless button in endless_btns[1].
	/// </summary>
	public int game_modes;

	public Text robots_unlocked_label;

	public GameObject mission_complete_object;

	public Text mission_complete_label;

	public RectTransform mission_complete_label_Length;

	/// <summary>
	/// Extra width added to a label's width when sizing the mission pop-ups.
	/// </summary>
	public float box_value = 500f;

	public Text go_mission_title;

	public Text go_mission_desc;

	public Text go_mission_status;

	public Text go_mission_reward;

	public RectTransform go_mission_reward_obj;

	/// <summary>
	/// When set, Start deletes all PlayerPrefs before loading.
	/// </summary>
	public bool reset;

	public statsManager sm;

	public giftManager gm;

	public Animator pauseAnim;

	public GameObject mission_object;

	public Text mission_label;

	public GameObject mission_status;

	public Text mission_status_label;

	public RectTransform mission_label_Length;

	/// <summary>
	/// True while the mission panel is showing. Counter updates then go to mission_status_label
	/// instead of the status pop-up.
	/// </summary>
	public bool mission_message_active;

	/// <summary>
	/// The pending status-hide routine, kept so it can be stopped when a newer timer starts.
	/// </summary>
	public IEnumerator hideStatus_coroutine;

	public GameObject status_object;

	public Text status_label;

	public bool statusActive;

	public GameObject[] endless_btns;

	public Text[] progressTexts;

	public Image progressBar;

	/// <summary>
	/// The highest per-robot time_played found by loadProgress; fav_robot is that robot's index.
	/// </summary>
	public int robot_played;

	public int fav_robot;

	public Text stats_left;

	public Text stats_right;

	public Text stats_completion;

	public Image stats_progress;

	public Text stats_mission_title;

	public Text stats_mission_desc;

	public Text stats_mission_reward;

	public Text stats_mission_completion;

	public GameObject missionItemPrefab;

	public RectTransform missionContainer;

	/// <summary>
	/// One item per mission, indexed like mission_labels. Slot 0 must be assigned before
	/// createMissionUI instantiates the rest.
	/// </summary>
	public missionItem[] missionItems;

	public ScrollRect scroller;

	/// <summary>
	/// Set after the first createMissionUI build, so later calls only refresh the existing items.
	/// </summary>
	public bool missions_created;

	public RectTransform mission_bg;

	public RectTransform mission_mask;

	/// <summary>
	/// Working values for the mission list backgrounds: x is copied from the current layout and y
	/// is chosen by aspect ratio.
	/// </summary>
	private Vector3 ms_bg_pos = new Vector3(0f, 0f, 0f);

	private Vector3 ms_mask_pos = new Vector3(0f, 0f, 0f);

	private Vector3 ms_bg_scale = new Vector3(0f, 0f, 0f);

	private Vector3 ms_mask_scale = new Vector3(0f, 0f, 0f);

	public Text missions_label;

	/// <summary>
	/// The last robot actually selected. selectRobot falls back to it when the viewed robot is
	/// locked.
	/// </summary>
	public int currentRobot;

	/// <summary>
	/// The robot being viewed in the workshop. selectRobot saves it under rr_selected_robot and
	/// Start reads it back.
	/// </summary>
	public int rid;

	public GameObject[] robots;

	public GameObject locked_ui;

	public GameObject unlocked_ui;

	public Text unlock_label;

	public Image speed_sprite;

	public Image damage_sprite;

	public RectTransform damage_sprite_upg_size;

	public Image damage_sprite_upg;

	public Image armor_sprite;

	public RectTransform armor_sprite_upg_size;

	public Image armor_sprite_upg;

	public Text robot_name_label;

	public Text robot_upgrades_label;

	public Text upgrade_name_label;

	public Text upgrade_description_label;

	public Text upgrade_price_label;

	public Sprite[] upgradeSprites;

	public Image[] upgradeImages;

	public GameObject uppgrade_btn;

	public Text piecesLabel;

	public Animator rs_anim;

	public GameObject select_robot_btn;

	public GameObject buy_robot_btn;

	/// <summary>
	/// Counter for setPrice; it is increased before each use.
	/// </summary>
	public int upi;

	/// <summary>
	/// Indexed weapon 0, jetpack 1, armor 2, energy 3, as set in setRobotInfo.
	/// </summary>
	public GameObject[] upgrade_alerts;

	public Text buy_price_label;

	/// <summary>
	/// One of jetpack, energy, weapon or armor, set by showUpgrade. It decides which level
	/// upgradePowerup raises and which hide animation plays.
	/// </summary>
	public string currentUpgrade;

	/// <summary>
	/// Set by showUpgrade and charged by upgradePowerup; it covers the next level of currentUpgrade
	/// only.
	/// </summary>
	public int currentUpgradePrice;

	public Animator robotCam;

	public bool started;

	public charController char_obj;

	/// <summary>
	/// One container per robot index. Only the selected robot's container stays active.
	/// </summary>
	public GameObject[] bulletContainers;

	/// <summary>
	/// Pop-up slots: 0 upgrade done, 1 not enough coins, 2 shop, 3 coins gained, 4 world or mode
	/// unlock, 5 error, 6 message, 7 coins won.
	/// </summary>
	public GameObject[] unlockPopups;

	/// <summary>
	/// Indexed jetpack 0, weapon 1, armor 2, energy 3, which is a different order from
	/// upgrade_alerts.
	/// </summary>
	public Sprite[] upg_icons;

	public Text upg_unlock_title;

	public Text upg_unlock_subtitle;

	public Image upg_type_icon;

	public Text upg_lvl_nmb;

	public Image unlock_image;

	public Sprite[] unlock_sprites;

	public Sprite[] game_mode_icons;

	public Text unlock_title;

	public Text unlock_subtext;

	public Text error_text;

	public Text mp_title;

	public Text mp_message;

	public Text coins_header;

	public Text coins_earned;

	public Text coins_earned_home;

	/// <summary>
	/// Three coin sprites, from small to large, picked by amount in showCoinsGained and
	/// showCoinsWon.
	/// </summary>
	public Sprite[] coins_double_sprites;

	public Image[] coins_double_images;

	public GameObject coins_double_btn;

	public Text go_coins_earned_label;

	public Image[] coins_won_images;

	public GameObject robotUnlockPopup;

	public Text rbu_title;

	public Text rbu_subtitle;

	/// <summary>
	/// Part panels for robots 1 to 4, at index robot − 1. Robot 0 has no panel.
	/// </summary>
	public GameObject[] uiPieces;

	/// <summary>
	/// Two canvas groups that are made interactive while a robot unlock pop-up is open and turned
	/// off again by closeRobotUnlockPopup.
	/// </summary>
	public CanvasGroup[] dragCanvas;

	public GameObject pieces_obj;
}
