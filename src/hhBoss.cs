/*
 * Runs a six-phase boss fight in which the boss stays a set distance ahead of the player along z.
 * A looping script of steps for each phase spawns obstacles and target doors, plays warned cannon,
 * sword and spike attacks, and backs the boss away while it drops crates and spiders. resetBoss
 * starts the fight and calls nextStep, which picks the step from boss_fase and fase_step. Each
 * step ends by raising fase_step and calling nextStep again: from the end of an attack coroutine,
 * from spawnObstacle once its quota is met, or from moveBoss after a forward move. The door cycle
 * runs alongside through Invoke of tryNewDoor, and damageBoss takes 50 health per hit, changing
 * phase at every 250 and ending the fight at zero. Invoke and CancelInvoke use method names as
 * strings, and currentStep is compared as a string, so renaming a method or a step value breaks
 * these links without any compile error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class hhBoss : MonoBehaviour {

	/// <summary>
	/// Index of the current step in the phase script that nextStep runs; attacks and waves raise
	/// it, and the last index of a phase resets it to 0.
	/// </summary>
	public int fase_step;
	/// <summary>
	/// Phase 1 to 6, raised by damageBoss as health falls.
	/// </summary>
	public int boss_fase = 1;
    /// <summary>
    /// While true, FixedUpdate keeps the boss ahead of the player; resetBoss sets it.
    /// </summary>
    public bool fight_active = false;
    /// <summary>
    /// Gates nextStep, tryNewDoor and the obstacle chain; killBoss, pauseBoss and hideBoss clear
    /// it.
    /// </summary>
    public bool bossActive = false;
    public Transform player_object;
    public Vector3 target_pos;
    /// <summary>
    /// Seconds between obstacle attempts; resetBoss sets it to 1.5.
    /// </summary>
    public float spawnTimer = 5f;
    /// <summary>
    /// How far ahead of the player, in z, the boss aims: 20 normally, 40 after a back move.
    /// </summary>
    public float distance = 20f;

    /// <summary>
    /// SmoothDamp time used by FixedUpdate; velocity below holds SmoothDamp's running state between
    /// physics steps.
    /// </summary>
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// cleanObjects hides objects more than this many units behind the player.
    /// </summary>
    public float cleanDistance = 3f;

    /// <summary>
    /// Progress of a move as a whole number from 0 to 40, used to time crate and spider drops.
    /// </summary>
    public int objectDistance;
    /// <summary>
    /// Drop mark already handled, so a mark that lasts several frames drops only once.
    /// </summary>
    public int lastDistance;
    /// <summary>
    /// z at which the next crate or spider is placed during a back move.
    /// </summary>
    public float newObjDistance;

    /// <summary>
    /// z of the object placed most recently. spawnObstacle puts new obstacles at least 4 units
    /// beyond it, and FixedUpdate adds 6 to the boss's target when that target is within 5 units of
    /// it.
    /// </summary>
    public float lastObject_pos = 0f;
    /// <summary>
    /// True until the first door opens; spawnNewTargetDoor does not close a door before the first
    /// one.
    /// </summary>
    public bool firstDoor = true;

    /// <summary>
    /// Name of the running step; the code sets "obstacles", "moving", "canon", "sword" and "spike"
    /// and compares them as strings.
    /// </summary>
    public string currentStep = "spikes";


    //objects

    public GameObject[] crate_pickups;
    /// <summary>
    /// Obstacle pool; in early phases spawnObstacle draws only from its first 10 or 20 entries.
    /// </summary>
    public GameObject[] obstacles;
    public GameObject[] moveObstacles;
    /// <summary>
    /// Lane spawn points; lanes 0 to 2 are used, and a lane's index is compared with activeDoor and
    /// used to place stars and pickups.
    /// </summary>
    public Transform[] obj_spawnpoints;
    public Transform[] particleSpawnPoints;
    public GameObject[] pickups;
    /// <summary>
    /// Stars indexed 0, 1 and 2, spawned at the start of phases 2, 4 and 6.
    /// </summary>
    public GameObject[] Stars;

    public int obstacles_spawned;
    /// <summary>
    /// Obstacles per wave; reaching it during an "obstacles" step moves the fight on.
    /// </summary>
    public int max_obstacles;


    //BOSS PARTS
    public Animation boss_anim;
    public Animator bossHit_anim;

    /// <summary>
    /// Object placed 15 units behind the boss once a back move ends, with its trigger enabled then.
    /// </summary>
    public Transform moveForward_obj;
    public BoxCollider moveForward_obj_trigger;

    /// <summary>
    /// Cannon projectile, shown for 1.25 seconds per shot.
    /// </summary>
    public GameObject kogel;
    public ParticleSystem kogel_particle;

    /// <summary>
    /// Seconds between door changes.
    /// </summary>
    public float doorTimer = 5f;

    public bossTarget[] targetDoors;
    /// <summary>
    /// Index of the open door, which is also the lane index it is compared with.
    /// </summary>
    public int activeDoor;

    /// <summary>
    /// resetBoss sets this to 1500, and the health bar shows health / 1500.
    /// </summary>
    public float health = 1250f;
    public Image healthbar;

    /// <summary>
    /// One entry per phase change: index 0 for phase 2 up to 4 for phase 6.
    /// </summary>
    public GameObject[] faseParticles;
    /// <summary>
    /// Indices 0 to 4 play on phase changes, and every entry plays when the boss dies.
    /// </summary>
    public ParticleSystem[] explosions;
    public GameObject bossObject;
    /// <summary>
    /// Lane, 0 to 2, for the next crate or spider during a back move.
    /// </summary>
    public int randomMoveSpawnPos;


    public Transform tempTransform;

    public bossLevelController parent;

    public Animator bossUI;

    public GameObject[] standBeelden;
    public GameObject[] spinnen;

    /// <summary>
    /// Next spider to reuse, cycling through spinnen.
    /// </summary>
    public int sid = 0;

    public Animation ridder_anim;

    /// <summary>
    /// Warning 0 precedes the cannon, 1 the sword attacks and 2 the spike attack.
    /// </summary>
    public GameObject[] warnings;

    /// <summary>
    /// True when no door is open; resetBoss, closeDoor and closeDoors set it, and opening a door
    /// clears it.
    /// </summary>
    public bool doors_closed = false;

    public Transform shield;

    /// <summary>
    /// Door closed by the latest change; the shield moves to its position.
    /// </summary>
    public int lastDoor;
    /// <summary>
    /// moveShield sets this after its delay; spawnNewTargetDoor, moveBoss and the end of a shield
    /// move clear it.
    /// </summary>
    public bool moveShieldAllowed = false;

    /// <summary>
    /// Restarts the fight from phase 1, and does nothing while this object is inactive. It takes
    /// the player, health bar and boss UI from gameController.ggc and sets health to 1500, which is
    /// the health bar's divisor, so the bar starts full. It clears every pool and stops every
    /// coroutine and pending Invoke of this component. Only then does it call nextStep, so phase 1
    /// starts with nothing left over from an earlier run.
    /// </summary>
    public void resetBoss()
    {
        if (gameObject.activeSelf)
        {
            print("reset boss?");
            player_object = gameController.ggc.char_obj.playerStrafeObject;
            fight_active = true;
            gameController.ggc.ll.boss3 = this;

            distance = 20f;
            health = 1500f;
            bossActive = true;
            firstDoor = true;
            activeDoor = 0;
            healthbar = gameController.ggc.healthbar;
            bossUI = gameController.ggc.nm.bossUI.GetComponent<Animator>();

            // Speed 0 holds the idle clip on its first frame.
            ridder_anim["idle"].time = 0;
            ridder_anim["idle"].speed = 0;
            ridder_anim.Play("idle");

            healthbar.fillAmount = health / 1500f;
            bossUI.Play("defaultBoss", -1, 0);

            obstacles_spawned = 0;
            max_obstacles = 5;

            lastObject_pos = 0f;

            boss_fase = 1;
            fase_step = 0;
            spawnTimer = 1.5f;


            // Puts the boss straight at 20 units ahead of the player, instead of letting
            // FixedUpdate smooth it in from wherever it was.
            transform.position = new Vector3(transform.position.x, transform.position.y, player_object.position.z + 20f);

            resetObjects();

            // Centres the shield, the same x that moveShield uses for lane 1.
            shield.localPosition = new Vector3(0f, shield.localPosition.y, shield.localPosition.z);
            moveShieldAllowed = false;

            bossObject.SetActive(true);

            faseParticles[0].SetActive(false);
            faseParticles[1].SetActive(false);
            faseParticles[2].SetActive(false);
            faseParticles[3].SetActive(false);
            faseParticles[4].SetActive(false);

            StopAllCoroutines();

            CancelInvoke("retryGuns");
            CancelInvoke("spawnCrate");
            CancelInvoke("spawnLaserObstacle");
            CancelInvoke("spawnNewObstacle");
            CancelInvoke("spawnPickup");
            CancelInvoke("tryNewDoor");

            // With doors marked closed, the first spawnNewTargetDoor does not try to close a door
            // that resetObjects has just reset; the forward trigger stays off until a back move
            // enables it.
            doors_closed = true;
            moveForward_obj_trigger.enabled = false;

            //set next step

            nextStep();
            
        }
    }


    /// <summary>
    /// Each physics step eases the boss towards player z plus distance. Worked example: player at z
    /// 100 with distance 20 gives a target of 120; with lastObject_pos at 117, 115 &lt;= 117, so
    /// the target becomes 126. The boss is not moved while the player's pushback flag is set.
    /// </summary>
    public void FixedUpdate()
    {

        if (fight_active == true)
        {
            target_pos = transform.position;
            target_pos.z = player_object.position.z + distance;
            if (target_pos.z-5f <= lastObject_pos)
            {
                target_pos.z += 6f;
            }
            if (!gameController.ggc.char_obj.pushback) {
                transform.position = Vector3.SmoothDamp(transform.position, target_pos, ref velocity, smoothTime);
            }
        }

    }

    /// <summary>
    /// Changes the boss distance over the given seconds, on unscaled time, so the move keeps
    /// running when timeScale is lowered. "forward" and "reset" go to 20; any other type goes to 40
    /// and draws a random lane for dropped objects. currentStep is set to "moving" before
    /// closeDoor, so closeDoor's own tryNewDoor call does nothing and no door opens during the
    /// move.
    /// </summary>
    public IEnumerator moveBoss(string type, float seconds)
    {
        float newDistance = 20f;
        float tempDistance = distance;

        CancelInvoke("tryNewDoor");
        currentStep = "moving";
        closeDoor();
        moveShieldAllowed = false;
        StartCoroutine(moveShield(1));

        lastDistance = 0;
        // objectDistance counts from 0 to 40 as t runs from 0 to 1.
        objectDistance = 40;

        boss_anim.CrossFade("spawn");
        shakeManager.Shake(0.3f, 0.2f);
        // Dropped objects start at the boss's current z, and each one moves the next further out.
        newObjDistance = transform.position.z;
       
        if (type == "forward" || type == "reset")
        {
            newDistance = 20f;
        }
        else
        {
            randomMoveSpawnPos = UnityEngine.Random.Range(0, 3);
            newDistance = 40f;
        }

        float t = 0;
        while (t <= 1)
        {
            t += Time.unscaledDeltaTime / seconds;
            
            distance = Mathf.Lerp(tempDistance, newDistance, Mathf.SmoothStep(0f, 1f, t));
            // Lerp clamps t, so the rounded value stays within 0 to 40 even on the last pass,
            // where t goes past 1. A 2.5-second move at 60 frames per second holds each mark for
            // about 3 or 4 frames, which is why lastDistance is checked.
            objectDistance = (int)Mathf.Round(Mathf.Lerp(0f, 40f, t));

            // Only a back move drops objects: spiders at marks 5, 17 and 29, and crates at 12, 24
            // and 36.
            if (type == "back")
            {
                if (objectDistance == 5 || objectDistance == 17 || objectDistance == 29)
                {
                    if (lastDistance != objectDistance)
                    {
                        lastDistance = objectDistance;
                        spawnSpin();
                    }
                }
                else if (objectDistance == 12 || objectDistance == 24 || objectDistance == 36)
                {
                    if (lastDistance != objectDistance)
                    {
                        lastDistance = objectDistance;
                        StartCoroutine(spawnCrate());
                    }
                }
            }
            
            // On the last pass, or while the player is pushed back, one extra frame is waited.
            if (t >= 1f || gameController.ggc.char_obj.pushback)
            {
                yield return 0;
            }
            yield return 0;
        }

        // After a back move, fase_step is not raised here; the forward trigger is placed 15 units
        // behind the boss and enabled. A forward move raises the step itself, and a reset move
        // does neither.
        if (type == "back")
        {
            moveForward_obj.position = new Vector3(moveForward_obj.position.x, moveForward_obj.position.y, transform.position.z - 15f);
            moveForward_obj_trigger.enabled = true;
        }
        else if (type == "forward")
        {
            fase_step++;
            nextStep();
        }

    }

    /// <summary>
    /// Runs the step chosen by boss_fase and fase_step. Each step either starts an attack or
    /// obstacle wave that later raises fase_step and calls nextStep again, or is a back move, which
    /// leaves fase_step as it is. The last index of each phase resets fase_step to 0 and recurses,
    /// so a phase repeats until damageBoss changes boss_fase. An index with no branch does nothing,
    /// and nothing runs while bossActive is false.
    /// </summary>
    public void nextStep()
    {
        // Drops any pending door retry; a step that needs a door starts its own through
        // startObstacleSpawn.
        CancelInvoke("tryNewDoor");

		if(bossActive == true)
        {
		
			// phase 1
			if(boss_fase == 1)
            {
				
				// Phase 1 alternates a wave of five obstacles with a back move.
				if(fase_step == 0)
                {
					startObstacleSpawn(5);
				} else if(fase_step == 1)
                {
					
					StartCoroutine(moveBoss("back",2.5f));
				} else if(fase_step == 2)
                {
					// Reached when moveBoss("forward") raises fase_step after the back move.
					fase_step = 0;
					nextStep();
				}
            }
            else if (boss_fase == 2)
            {
                // phase 2
                if (fase_step == 0)
                {
                    // Later phases open with a wave of three obstacles and use waves of one
                    // obstacle between attacks.
                    startObstacleSpawn(3);
                }
                else if (fase_step == 1)
                {
                    
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 2)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step == 3)
                {
                    
                    StartCoroutine(moveBoss("back", 2.5f));
                }
                else if (fase_step == 4)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 5)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step == 6)
                {
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 7)
                {
                    fase_step = 0;
                    nextStep();
                }
            }
            else if (boss_fase == 3)
            {

                // phase 3
                if (fase_step == 0)
                {
                    startObstacleSpawn(3);
                }
                else if (fase_step == 1)
                {
                    StartCoroutine(fireCanon("shoot_center"));
                }
                else if (fase_step == 2)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step == 3)
                {

                    StartCoroutine(moveBoss("back", 2.5f));
                }
                else if (fase_step == 4)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 5)
                {
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 6)
                {
                    StartCoroutine(fireCanon("shoot_center"));
                }
                else if (fase_step == 7)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step == 8)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }
                else if (fase_step == 9)
                {
                    fase_step = 0;
                    nextStep();
                }
            }
            else if (boss_fase == 4)
            {
                // phase 4
                if (fase_step == 0)
                {
                    startObstacleSpawn(3);
                }
                else if (fase_step == 1)
                {
                    // Phase 4 is the first to use the spike attack.
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 2)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step == 3)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }
                else if (fase_step == 4)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 5)
                {
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 6)
                {
                    StartCoroutine(fireCanon("shoot_center"));
                }
                else if (fase_step == 7)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 8)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }
                else if (fase_step == 9)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 10)
                {
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 11)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 12)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step == 13)
                {
                    fase_step = 0;
                    nextStep();
                }
            }
            else if (boss_fase == 5)
            {
                // phase 5
                if (fase_step == 0)
                {
                    startObstacleSpawn(3);
                }
                else if(fase_step == 1)
                {
                    StartCoroutine(swordAttack("sword_swing"));
                }
                else if (fase_step == 2)
                {
                    StartCoroutine(fireCanon("shoot_center"));
                }
                else if (fase_step == 3)
                {

                    startObstacleSpawn(1);
                }
                else if (fase_step == 4)
                {
                    
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 5)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }

                else if (fase_step == 6)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 7)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 8)
                {
                    // Three cannon shots in a row sweep left, centre and right.
                    StartCoroutine(fireCanon("shoot_left"));
                }
                else if (fase_step == 9)
                {
                    StartCoroutine(fireCanon("shoot_center"));
                }
                else if (fase_step == 10)
                {
                    StartCoroutine(fireCanon("shoot_right"));
                }
                else if (fase_step == 11)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 12)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }

                else if(fase_step == 13)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 14)
                {
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 15)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 16)
                {
                    StartCoroutine(swordAttack("sword_swing"));
                }
                else if (fase_step == 17)
                {
                    fase_step = 0;
                    nextStep();
                }
            }
            else if (boss_fase == 6)
            {
                // phase 6
                if (fase_step == 0)
                {
                    startObstacleSpawn(3);
                }
                else if (fase_step == 1)
                {
                    StartCoroutine(swordAttack("sword_swing"));
                }
                else if (fase_step == 2)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }
                else if (fase_step == 3)
                {

                    startObstacleSpawn(1);
                }
                else if (fase_step == 4)
                {
                    StartCoroutine(fireCanon("shoot_left"));
                }
                else if (fase_step == 5)
                {
                    StartCoroutine(fireCanon("shoot_center"));
                }
                else if (fase_step == 6)
                {
                    StartCoroutine(fireCanon("shoot_right"));
                }
                else if (fase_step == 7)
                {
                    StartCoroutine(moveBoss("back", 2.5f));
                }

                else if (fase_step == 8)
                {
                    startObstacleSpawn(1);
                }
                else if (fase_step == 9)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 10)
                {
                    StartCoroutine(swordAttack("sword_swing"));
                }
                else if (fase_step == 11)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 12)
                {
                    StartCoroutine(swordAttack("sword_slash"));
                }
                else if (fase_step == 13)
                {
                    StartCoroutine(spikeAttack());
                }
                else if (fase_step == 14)
                {
                    StartCoroutine(swordAttack("sword_slash_left"));
                }
                else if (fase_step ==15)
                {
                    fase_step = 0;
                    nextStep();
                }
            }
        }
    }

	/// <summary>
	/// Starts an obstacle wave of max obstacles. It resets the count, marks the step as "obstacles"
	/// for spawnObstacle's quota check, opens a door at once and schedules the first obstacle after
	/// spawnTimer.
	/// </summary>
	public void startObstacleSpawn(int max)
    {
        obstacles_spawned = 0;
		max_obstacles = max;
		currentStep = "obstacles";
        StartCoroutine(spawnNewTargetDoor());
        Invoke("spawnNewObstacle", spawnTimer);
    }

    /// <summary>
    /// Tries to place one pooled obstacle in a random lane out of three. Nothing is placed while
    /// the player is pushed back or while the boss is at z 30 or less. Those cases, and a lane less
    /// than 4 units beyond the last placed object, just reschedule through Invoke. An obstacle
    /// already in use, or the lane of the open door, retries at once through tryNewObstacle.
    /// </summary>
    public IEnumerator spawnObstacle()
    {
        int spawnPoint = UnityEngine.Random.Range(0, 3);
		if(!gameController.ggc.char_obj.pushback) {
			if(transform.position.z > 30f) {
				int range = obstacles.Length;
				// The pool works as a difficulty ladder: phases 1 and 2 draw from the first 10
				// obstacles, phases 3 and 4 from the first 20, and later phases from all of them,
				// so the array needs at least 20 entries.
				if(boss_fase < 3) {
					range = 10;
				} else if(boss_fase < 5) {
					range = 20;
				} else {
					range = obstacles.Length;
				}
				
				int ro = UnityEngine.Random.Range(0, range);
				float newPos = obj_spawnpoints[spawnPoint].position.z;
				if(newPos-lastObject_pos >= 4f) {
					// Lane indices double as door indices, so no obstacle is placed in the lane of
					// the open door.
					if (!obstacles[ro].activeSelf && spawnPoint != activeDoor) {
						boss_anim["spawn"].time = 0;
						boss_anim["spawn"].speed = 1;
						boss_anim.CrossFade("spawn");
						shakeManager.Shake(0.1f, 0.1f);
						// Only x and z come from the spawn point; the obstacle keeps its own
						// height.
						Vector3 pos = obstacles[ro].GetComponent<Transform>().position;
						pos.z = obj_spawnpoints[spawnPoint].position.z;
						pos.x = obj_spawnpoints[spawnPoint].position.x;
						obstacles[ro].GetComponent<Transform>().position = pos;
						obstacles[ro].SetActive(true);

						lastObject_pos = obj_spawnpoints[spawnPoint].position.z;
						gameController.ggc.pc.spawnObject(obj_spawnpoints[spawnPoint].position);
						gameController.ggc.sc.playSound(28);
						cleanObjects();

						obstacles_spawned++;
						// With a max of 5, the fifth obstacle placed ends the wave, and the next
						// step begins 0.5 seconds later. If that step is not a back move, spawning
						// goes on with a new quota of 10. Because currentStep is no longer
						// "obstacles", that quota no longer moves the fight on.
						if(obstacles_spawned >= max_obstacles && currentStep == "obstacles")
						{
                            yield return new WaitForSeconds(0.5f);
                            fase_step++;
							nextStep();
							if(currentStep != "moving") {
								obstacles_spawned = 0;
                                max_obstacles = 10;
								Invoke("spawnNewObstacle", spawnTimer);
							}
						} else {
							Invoke("spawnNewObstacle", spawnTimer);
						}
						
						
					} else {
						tryNewObstacle("default");
					}
				} else {
					Invoke("spawnNewObstacle", spawnTimer);
				}
				yield break;
			}
		}
        Invoke("spawnNewObstacle", spawnTimer);
	}

    /// <summary>
    /// Starts spawnObstacle again, only for the "default" type and only while the fight is active;
    /// any other type is ignored.
    /// </summary>
    public void tryNewObstacle(string type)
    {
        if (bossActive == true && type == "default")
        {
            StartCoroutine(spawnObstacle());

        }
    }

    /// <summary>
    /// Invoke target that keeps the obstacle chain going. Pending calls are cancelled first, so the
    /// chain does not double when startObstacleSpawn schedules it again. During a move, the chain
    /// just waits another spawnTimer.
    /// </summary>
    public void spawnNewObstacle()
    {
        if (bossActive == true)
        {
            CancelInvoke("spawnNewObstacle");
			if(currentStep != "moving") {
            	StartCoroutine(spawnObstacle());
			} else {
				Invoke("spawnNewObstacle",spawnTimer);
			}
        }
    }

    /// <summary>
    /// Drops a random pooled crate 0.25 seconds after being called, at the back move's lane and
    /// newObjDistance. It then draws a new lane and moves newObjDistance 7 units on. lastObject_pos
    /// feeds FixedUpdate's spacing check and spawnObstacle's 4-unit gap.
    /// </summary>
    public IEnumerator spawnCrate()
    {
        int rp = UnityEngine.Random.Range(0, crate_pickups.Length);

        if (!crate_pickups[rp].activeSelf)
        {
            yield return new WaitForSeconds(0.25f);
            boss_anim["spawn"].time = 0;
            boss_anim["spawn"].speed = 1;
            boss_anim.CrossFade("spawn");
            shakeManager.Shake(0.1f, 0.1f);
            crate_pickups[rp].SetActive(true);

            Vector3 pos = crate_pickups[rp].GetComponent<Transform>().position;
            pos.x = obj_spawnpoints[randomMoveSpawnPos].position.x;
            pos.z = newObjDistance;
            crate_pickups[rp].GetComponent<Transform>().position = pos;

			gameController.ggc.pc.spawnObject(crate_pickups[rp].GetComponent<Transform>().position);
			gameController.ggc.sc.playSound(28);

            randomMoveSpawnPos = UnityEngine.Random.Range(0, 3);
            lastObject_pos = newObjDistance;
            newObjDistance += 7f;
            cleanObjects();
        } else
        {
            // The retry waits a frame, so a pool with every crate in use is tried again later
            // instead of recursing without end.
            yield return null;
            tryNewCrate();
        }
    }

    public void tryNewCrate()
    {
        StartCoroutine(spawnCrate());
    }

    /// <summary>
    /// Places the next spider in round-robin order at newObjDistance and moves newObjDistance 5
    /// units on. spinnen[sid] is reused whether or not it is active. The lane is not drawn again
    /// here, so a spider uses the lane set by moveBoss or by the last crate.
    /// </summary>
    public void spawnSpin()
    {
		spinnen[sid].SetActive(true);
		Vector3 pos = spinnen[sid].GetComponent<Transform>().position;
        pos.x = obj_spawnpoints[randomMoveSpawnPos].position.x;
        pos.z = newObjDistance;

		spinnen[sid].GetComponent<Transform>().position = pos;
        lastObject_pos = newObjDistance;
		newObjDistance += 5f;

		shakeManager.Shake(0.1f, 0.1f);
		gameController.ggc.sc.playSound(28);
        sid++;
		if(sid >= spinnen.Length) {
			sid = 0;
		}
    }


	/// <summary>
	/// Warns of the cannon and fires it, then advances the step. Left and right shots play an intro
	/// clip first, while the centre shot has none. Warning 0 shows; after 1 second the shot clip
	/// plays, and 0.5 seconds later the projectile and its particles appear for 1.25 seconds, 2.75
	/// seconds in all. The clip name is the direction string, so ridder_anim needs clips named
	/// shoot_left, shoot_center and shoot_right.
	/// </summary>
	public IEnumerator fireCanon(string direction)
    {
		currentStep = "canon";
		if(direction == "shoot_right") {
			ridder_anim["shoot_right_intro"].time = 0;
            ridder_anim["shoot_right_intro"].speed = 1;
			ridder_anim.CrossFade("shoot_right_intro");
		} else if(direction == "shoot_left") {
			ridder_anim["shoot_left_intro"].time = 0;
            ridder_anim["shoot_left_intro"].speed = 1;
			ridder_anim.CrossFade("shoot_left_intro");
		}

        warnings[0].GetComponent<Animator>().Play("showBig",-1,0f);
		yield return new WaitForSeconds(1f);
		ridder_anim[direction].time = 0;
        ridder_anim[direction].speed = 1;
		ridder_anim.CrossFade(direction);

		yield return new WaitForSeconds(0.5f);
		kogel.SetActive(true);
		kogel_particle.Play();
		shakeManager.Shake(0.2f, 0.2f);
		yield return new WaitForSeconds(1.25f);
        kogel.SetActive(false);

		fase_step++;
        nextStep();
    }


	/// <summary>
	/// Sword attacks use warning 1. sword_slash_left and sword_swing play a 0.5-second intro, while
	/// sword_slash starts at the warning. The attack clip plays 1.2 seconds after the warning, and
	/// the step advances 2.25 seconds later for a swing or 1.25 seconds for a slash. That makes
	/// sword_slash last 2.45 seconds, sword_slash_left 2.95 and sword_swing 3.95.
	/// </summary>
	public IEnumerator swordAttack(string type)
    {
		currentStep = "sword";
		if(type == "sword_slash_left") {
			ridder_anim["sword_slash_left_intro"].time = 0;
        	ridder_anim["sword_slash_left_intro"].speed = 1;
			ridder_anim.CrossFade("sword_slash_left_intro");
			yield return new WaitForSeconds(0.5f);
		} else if(type == "sword_swing") {
			ridder_anim["sword_swing_intro"].time = 0;
        	ridder_anim["sword_swing_intro"].speed = 1;
			ridder_anim.CrossFade("sword_swing_intro");

			yield return new WaitForSeconds(0.5f);
		}
		warnings[1].GetComponent<Animator>().Play("showBig",-1,0f);
		yield return new WaitForSeconds(1.2f);
		shakeManager.Shake(0.2f, 0.2f);
		ridder_anim[type].time = 0;
        ridder_anim[type].speed = 1;
		ridder_anim.CrossFade(type);
		if(type == "sword_swing") {
			yield return new WaitForSeconds(2.25f);
		} else {
			yield return new WaitForSeconds(1.25f);
		}
        
		fase_step++;
        nextStep();
    }

	/// <summary>
	/// Shows warning 2, plays the spike clip from its start after 1.2 seconds and advances the step
	/// 2 seconds later. Unlike the other attacks, it leaves the clip's speed as it is.
	/// </summary>
	public IEnumerator spikeAttack()
    {
		currentStep = "spike";

		warnings[2].GetComponent<Animator>().Play("showBig",-1,0f);
		yield return new WaitForSeconds(1.2f);
		shakeManager.Shake(0.2f, 0.2f);

		ridder_anim["spike"].time = 0;
		ridder_anim.Play("spike");

        yield return new WaitForSeconds(2f);

		fase_step++;
        nextStep();
    }



    //respawning moving path plates

    public IEnumerator spawnNewTargetDoor()
    {
        // Draws a random door and opens it. The open door is first closed, with a 0.5-second
        // pause, unless doors are already closed or this is the first door. Drawing the open door
        // again retries at once through tryNewDoor, which starts a new coroutine with a new draw,
        // so at least two doors are needed for this to end. While the boss is at z 30 or less,
        // nothing opens and a retry is scheduled after doorTimer.
        int rd = UnityEngine.Random.Range(0, targetDoors.Length);
		moveShieldAllowed = false;
       
        if (transform.position.z > 30f)
        {
            
            if (rd != activeDoor)
            {
                if (!doors_closed && targetDoors[activeDoor].active == true && firstDoor == false)
                {
                    targetDoors[activeDoor].closeDoor();
                    yield return new WaitForSeconds(0.5f);
                }
                targetDoors[rd].spawnTarget();

                gameController.ggc.sc.playSound(32);
                doors_closed = false;
                // The shield slides to the x that moveShield gives the door just closed.
                lastDoor = activeDoor;
                activeDoor = rd;
                StartCoroutine(moveShield(lastDoor));
                firstDoor = false;
                Invoke("tryNewDoor", doorTimer);
            }
            else
            {
                tryNewDoor();
            }
        }
        else
        {
            Invoke("tryNewDoor", doorTimer);
        }




    }

    /// <summary>
    /// Slides the shield's local x to 2.5 for 0, to 0 for 1 and to -2.5 for any other value, after
    /// a 0.5-second delay. The loop runs on scaled time for about one second. Each frame lerps from
    /// the shield's current x rather than its start, so most of the gap is covered early.
    /// SmoothStep returns 1 once t reaches 1, so the shield ends exactly on the target.
    /// </summary>
    public IEnumerator moveShield(int pos)
    {
        float newPos = 0f;
        if (pos == 0) {
            newPos = 2.5f;
        } else if(pos == 1) {
            newPos = 0f;
        } else {
            newPos = -2.5f;
        }
        yield return new WaitForSeconds(0.5f);
		moveShieldAllowed = true;
        Vector3 shieldpos = shield.localPosition;
        float t = 0;

        while (t <= 1)
        {
            t += Time.deltaTime / 1f;

            shieldpos.x = Mathf.Lerp(shield.localPosition.x, newPos, Mathf.SmoothStep(0f, 1f, t));
            shield.localPosition = shieldpos;
            if(t >= 1f || !moveShieldAllowed) {
				moveShieldAllowed = false;
				yield return 0;
                
            }
            yield return 0;
        }
    }




    /// <summary>
    /// Closes the open door if doors are open and that door is active, marks doors closed and asks
    /// for a new door at once. tryNewDoor does nothing while moving or inactive, which is how
    /// moveBoss and pauseBoss close a door without opening another.
    /// </summary>
    public void closeDoor()
    {
        CancelInvoke("tryNewDoor");
        if (doors_closed == false && targetDoors[activeDoor].active)
        {
            targetDoors[activeDoor].closeDoor();
            targetDoors[activeDoor].active = true;
            doors_closed = true;
            tryNewDoor();
        }
    }

    /// <summary>
    /// Resets every door and marks doors closed, without opening a new one.
    /// </summary>
    public void closeDoors()
    {
        CancelInvoke("tryNewDoor");
        doors_closed = true;
        for (int i = 0; i < targetDoors.Length; i++)
        {
            targetDoors[i].resetDoor();
        }
    }

    /// <summary>
    /// Invoke target of the door cycle. It drops any pending call and starts spawnNewTargetDoor,
    /// unless the fight is inactive or the boss is moving.
    /// </summary>
    public void tryNewDoor()
    {
        CancelInvoke("tryNewDoor");
        if (bossActive == true && currentStep != "moving")
        {
            CancelInvoke("tryNewDoor");
            StartCoroutine(spawnNewTargetDoor());
        }
    }



    //Damage Boss

    public IEnumerator damageBoss()
    {

        // Each hit takes 50 from health, which resetBoss sets to 1500. Phase changes therefore
        // fall on hits 5, 10, 15, 20 and 25, at health 1250, 1000, 750, 500 and 250, and hit 30
        // brings health to 0. These values are exact in float, so the == checks match. A phase
        // change stops the old phase's coroutines and Invokes through cancelBoss before nextStep
        // starts step 0 of the new phase; it also lights that phase's particles and scores 750.
        health -= 50f;
        healthbar.fillAmount = (health / 1500f);
        shakeManager.Shake(0.3f, 0.2f);
        // Random.Range with int arguments excludes the upper bound, so this plays hit1 to hit4.
        boss_anim.Play("hit" + UnityEngine.Random.Range(1, 5));
        bossUI.Play("popBoss", -1, 0f);
        bossHit_anim.Play("hit", -1, 0f);
        // activeDoor is saved before the phase change, because nextStep can open a new door and
        // change activeDoor before the reward below is placed.
        int star_boss = activeDoor;


        if (health == 1250f)
        {
            boss_fase = 2;
            fase_step = 0;
            cancelBoss();
            nextStep();
            faseParticles[0].SetActive(true);
            explosions[0].Play();
            gameController.ggc.increaseScore(750, explosions[0].transform, "score");
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);

        }
        else if (health == 1000f)
        {
            boss_fase = 3;
            fase_step = 0;
            cancelBoss();
            nextStep();
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);
            faseParticles[1].SetActive(true);
            gameController.ggc.increaseScore(750,explosions[1].transform,"score");
            explosions[1].Play();
        }
        else if (health == 750f)
        {
            boss_fase = 4;
            fase_step = 0;
            cancelBoss();
            nextStep();
            faseParticles[2].SetActive(true);
            explosions[2].Play();
            gameController.ggc.increaseScore(750, explosions[2].transform, "score");
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);
        }
        else if (health == 500f)
        {
            boss_fase = 5;
            fase_step = 0;
            cancelBoss();
            nextStep();
            faseParticles[3].SetActive(true);
            explosions[3].Play();
            gameController.ggc.increaseScore(750,explosions[3].transform,"score");
            gameController.ggc.sc.playSound(30);
            shakeManager.Shake(0.3f, 0.2f);
        }
        else if (health == 250f)
        {
            boss_fase = 6;
            fase_step = 0;
            cancelBoss();
            nextStep();
            faseParticles[4].SetActive(true);
            explosions[4].Play();
            gameController.ggc.increaseScore(750, explosions[4].transform, "score");
            gameController.ggc.sc.playSound(30);
            shakeManager.Shake(0.3f, 0.2f);
        }
        else
        {

            gameController.ggc.sc.playSound(31);
        }

        // At zero health, every explosion plays 0.1 seconds apart and each scores 750. The last
        // one adds 1500, refreshes the character's stats, takes a screenshot and hides the boss.
        if (health <= 0f)
        {
            killBoss();

            for (int i = 0; i < explosions.Length; i++)
            {
                explosions[i].Play();
                gameController.ggc.increaseScore(750, explosions[i].transform, "score");
                shakeManager.Shake(0.3f, 0.2f);
                if(i >= explosions.Length-1) {
                    gameController.ggc.increaseScore(1500, explosions[i].transform, "score");
                    yield return new WaitForSeconds(0.2f);
                   
                    gameController.ggc.char_obj.setUIStats();
                    StartCoroutine(gameController.ggc.char_obj.takeScreenShot("boss"));
                    shakeManager.Shake(0.5f, 0.5f);
                    StartCoroutine(hideBoss());
                    
                }
                yield return new WaitForSeconds(0.1f);
            }


        }
        else
        {

            // The hits that start phases 2, 4 and 6 leave a star in the lane of the hit door;
            // every other hit leaves a random pickup there.
            if (health == 1250f || health == 750f || health == 250f) {
                spawnStar((int)health,star_boss);
            } else {
                spawnPickup(star_boss);
            }

            // The door cycle restarts 0.3 seconds after a hit, unless the boss is moving.
            if (currentStep != "moving")
            {
                yield return new WaitForSeconds(0.3f);
                tryNewDoor();
            }
        }
    }




    /// <summary>
    /// Picks star 0, 1 or 2 for health 1250, 750 or 250, with any other value falling back to 0. It
    /// places the star at spawn point nmb, keeping the star's own height.
    /// </summary>
    public void spawnStar(int health,int nmb)
    {

        int star_nmb = 0;
        if (health == 1250)
        {
            star_nmb = 0;
        }
        else if (health == 750)
        {
            star_nmb = 1;
        }
        else if (health == 250)
        {
            star_nmb = 2;
        }

        Stars[star_nmb].SetActive(true);
        boss_anim["spawn"].time = 0;
        boss_anim["spawn"].speed = 1;
        boss_anim.CrossFade("spawn");
        shakeManager.Shake(0.2f, 0.2f);
        Vector3 pos = Stars[star_nmb].GetComponent<Transform>().position;
        pos.x = obj_spawnpoints[nmb].position.x;
        pos.z = obj_spawnpoints[nmb].position.z;
        Stars[star_nmb].GetComponent<Transform>().position = pos;

        gameController.ggc.pc.spawnObject(Stars[star_nmb].GetComponent<Transform>().position);
        gameController.ggc.sc.playSound(28);
        cleanObjects();


    }

    /// <summary>
    /// Places a random pickup at spawn point nmb; if the drawn pickup is already active, nothing is
    /// placed and there is no retry.
    /// </summary>
    public void spawnPickup(int nmb)
    {
        int rp = UnityEngine.Random.Range(0, pickups.Length);

        if (!pickups[rp].activeSelf)
        {
            pickups[rp].SetActive(true);
            boss_anim["spawn"].time = 0;
            boss_anim["spawn"].speed = 1;
            boss_anim.CrossFade("spawn");
            shakeManager.Shake(0.2f, 0.2f);
            Vector3 pos = pickups[rp].GetComponent<Transform>().position;
            pos.z = obj_spawnpoints[nmb].position.z;
            pos.x = obj_spawnpoints[nmb].position.x;
            pickups[rp].GetComponent<Transform>().position = pos;

            gameController.ggc.pc.spawnObject(obj_spawnpoints[nmb].position);
            gameController.ggc.sc.playSound(28);
            cleanObjects();
        }
    }


    /// <summary>
    /// Ends the fight. With bossActive false, later nextStep calls do nothing. All pools are
    /// cleared, the boss is hidden 0.25 seconds later, and parent.showFinish runs after another
    /// 0.25.
    /// </summary>
    public IEnumerator hideBoss()
    {
        bossActive = false;
        resetObjects();
        yield return new WaitForSeconds(0.25f);
        bossObject.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        parent.showFinish();
    }


    /// <summary>
    /// Stops pending spawns, door changes and every coroutine of this component, but leaves
    /// bossActive set, so the nextStep that follows still runs.
    /// </summary>
    public void cancelBoss()
    {
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");
        StopAllCoroutines();
    }

    /// <summary>
    /// Same as cancelBoss, but it also clears bossActive, so nextStep, tryNewDoor and
    /// spawnNewObstacle do nothing afterwards.
    /// </summary>
    public void killBoss()
    {
        bossActive = false;
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");

        StopAllCoroutines();
    }


    //pause game

    public void pauseBoss()
    {
        // Halts the fight like killBoss and, unless a move is under way, closes the open door.
        // Because bossActive is already false, closeDoor's tryNewDoor opens nothing.
        bossActive = false;
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");

        StopAllCoroutines();

        if(currentStep != "moving") {
            closeDoor();
        }
    }

    //resume game

    public IEnumerator resumeBoss()
    {
		// Clears pending spawns and pooled objects, holds the idle pose and restores the usual
		// distance. After 3.5 seconds of scaled time, it reactivates the fight, centres the
		// shield, resets the doors and restarts the current phase from step 0.
		CancelInvoke("spawnCrate");
		CancelInvoke("spawnNewObstacle");
		CancelInvoke("spawnPickup");
		CancelInvoke("tryNewDoor");
		resetObjects();
        ridder_anim["idle"].time = 0;
        ridder_anim["idle"].speed = 0;
		ridder_anim.Play("idle");
        // With lastObject_pos at 0, FixedUpdate's spacing check and spawnObstacle's 4-unit gap no
        // longer depend on objects that were just cleared.
        lastObject_pos = 0f;
        distance = 20f;
		
        if(boss_fase != 3)
        {
            fase_step = 0;
        } else
        {
            fase_step = 3;
        }

        firstDoor = true;
        yield return new WaitForSeconds(3.5f);
        bossActive = true;
        

        doors_closed = true;
        fase_step = 0;
		StartCoroutine(moveShield(1));
        activeDoor = 0;
        for (int i = 0; i < targetDoors.Length; i++)
        {
            targetDoors[i].resetDoor();
        }

        nextStep();
    }


    //clean up used objects

    public void cleanObjects()
    {
        // Hides pooled objects that are more than cleanDistance behind the player along z. With
        // the player at z 50 and cleanDistance 3, an object at 46 (4 behind) is hidden and one at
        // 48 stays. Pickups, stars and spiders are checked whether or not they are active.
        float dist;

        for (int i = 0; i < pickups.Length; i++)
        {
            dist = player_object.position.z - pickups[i].GetComponent<Transform>().position.z;
            if (dist > cleanDistance)
            {
                pickups[i].SetActive(false);
            }
        }

        for (int i = 0; i < crate_pickups.Length; i++)
        {
            if (crate_pickups[i].activeSelf)
            {
                dist = player_object.position.z - crate_pickups[i].GetComponent<Transform>().position.z;
                if (dist > cleanDistance)
                {
                    crate_pickups[i].SetActive(false);
                }
            }
        }


        for (int i = 0; i < obstacles.Length; i++)
        {
            if (obstacles[i].activeSelf)
            {
                dist = player_object.position.z - obstacles[i].GetComponent<Transform>().position.z;
                if (dist > cleanDistance)
                {
                    obstacles[i].SetActive(false);
                }
            }
        }


        for (int i = 0; i < moveObstacles.Length; i++)
        {
            if (moveObstacles[i].activeSelf)
            {
                dist = player_object.position.z - moveObstacles[i].GetComponent<Transform>().position.z;
                if (dist > cleanDistance)
                {
                    moveObstacles[i].SetActive(false);
                }
            }
        }

        for (int i = 0; i < Stars.Length; i++)
        {
            dist = player_object.position.z - Stars[i].GetComponent<Transform>().position.z;
            if (dist > cleanDistance)
            {
                Stars[i].SetActive(false);
            }
        }

		for(int i = 0; i < spinnen.Length; i++) {
			dist = player_object.position.z - spinnen[i].GetComponent<Transform>().position.z;
			if(dist > cleanDistance) {
				spinnen[i].SetActive(false);
			}
		}

    }

	/// <summary>
	/// Returns the arena to its starting state by hiding the projectile and every pooled object and
	/// resetting every door. Each statue is switched off and on again, which makes Unity run its
	/// OnDisable and OnEnable handlers again.
	/// </summary>
	public void resetObjects() {
		kogel.SetActive(false);
		for (int i = 0; i < targetDoors.Length; i++)
        {
            targetDoors[i].resetDoor();
        }
		for(int i = 0; i < standBeelden.Length; i++) {
            standBeelden[i].SetActive(false);
            standBeelden[i].SetActive(true);
        }

        for (int i = 0; i < pickups.Length; i++)
        {
            pickups[i].SetActive(false);
        }

        for (int i = 0; i < crate_pickups.Length; i++)
        {
            crate_pickups[i].SetActive(false);
        }

        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i].SetActive(false);
        }

        for (int i = 0; i < moveObstacles.Length; i++)
        {
            moveObstacles[i].SetActive(false);
        }

        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
        }

        for (int i = 0; i < spinnen.Length; i++)
        {
            spinnen[i].SetActive(false);
        }
    }


}
