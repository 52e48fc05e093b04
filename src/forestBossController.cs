/*
 * Runs a five-phase boss fight as a step machine: boss_fase picks a scripted sequence, fase_step
 * indexes into it, and nextStep starts the action for that step. Most actions advance fase_step
 * and call nextStep again when they finish, so the sequence loops until damageBoss changes phase.
 * FixedUpdate keeps the boss a set distance ahead of the player. Obstacles, logs, crates, pickups,
 * stars and spikes come from pre-built pools that are moved into place, activated, and disabled by
 * cleanObjects once they fall behind the player. Target doors rotate on a timer tracked by
 * activeDoor. Timers use Invoke by method name and coroutines, so resetBoss, nextStep, killBoss
 * and pauseBoss cancel them by those names.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class forestBossController : MonoBehaviour
{
    /// <summary>
    /// Index into the current phase's step list in nextStep; each finished step raises it, and the
    /// last entry of every phase sets it back to 0.
    /// </summary>
    public int fase_step = 0;
    /// <summary>
    /// Current phase, 1 to 5; damageBoss raises it at health 1000, 750, 500 and 250, and nextStep
    /// starts nothing for any other value.
    /// </summary>
    public int boss_fase = 1;
    public bool fight_active = false;
    /// <summary>
    /// Cleared by pauseBoss and hideBoss; spawnNewObstacle, tryNewObstacle, tryNewDoor and
    /// setupSpikeShoot do nothing while it is false.
    /// </summary>
    public bool bossActive = false;
    public Transform player_object;
    public Vector3 target_pos;
    private Vector3 velocity = Vector3.zero;
    public Transform[] obj_spawnpoints;
    public Transform[] particleSpawnPoints;
    public Transform[] bullet_spawnpoints;
    public Transform[] bullet_targets;
    public GameObject[] bullets;
    public int lid = 0;
    /// <summary>
    /// objectDistance is moveBoss progress rounded to whole units from 0 to 40; lastDistance holds
    /// the last value that dropped a log, so a value lasting several frames drops only one.
    /// </summary>
    public int objectDistance;
    public int lastDistance;
    /// <summary>
    /// Set to the boss z when moveBoss starts; each crate from spawnCrate copies it into
    /// lastObject_pos and then raises it by 8.
    /// </summary>
    public float newObjDistance = 0;
    /// <summary>
    /// Z of the most recently placed obstacle, log or crate; spawnObstacle keeps new obstacles at
    /// least 4 units past it and FixedUpdate pushes the boss forward when it comes within 5 of it.
    /// </summary>
    public float lastObject_pos = 0;
    public GameObject[] pickups;
    public GameObject[] crate_pickups;
    public GameObject[] obstacles;
    public GameObject[] moveObstacles;
    public GameObject[] spikeObjects;
    /// <summary>
    /// Count of obstacles placed in the current spawn step and the count that ends it; the limit
    /// only ends a step while currentStep is spikes.
    /// </summary>
    public int obstacles_spawned = 0;
    public int max_obstacles;
    public Animator boss_anim;
    public Animator bossHit_anim;
    public Transform moveForward_obj;
    public BoxCollider moveForward_obj_trigger;
    public bossTarget[] targetDoors;
    /// <summary>
    /// Index of the door last opened, also used as a lane index into obj_spawnpoints: spawnObstacle
    /// leaves that lane empty and damageBoss drops its reward there.
    /// </summary>
    public int activeDoor = 0;
    public Image healthbar;
    public GameObject[] faseParticles;
    public ParticleSystem[] explosions;
    public GameObject bossObject;
    /// <summary>
    /// Lane selector cycling 0, 1, 2: it picks the log clip in spawnBoomStam's moving mode and the
    /// crate lane in spawnCrate, which then advances it.
    /// </summary>
    public int randomMoveSpawnPos = 0;
    public Transform tempTransform;
    public bossLevelController parent;
    public Animator bossUI;
    public Animation oog;
    public bool eyeOpen = false;
    public Transform boomStamSpawn;
    public GameObject[] boomStammen;
    /// <summary>
    /// Next index in the boomStammen pool, wrapping to 0 past the end.
    /// </summary>
    public int bid = 0;
    public ParticleSystem boomstam_spit;
    public ParticleSystem[] spitParticles;
    public Transform[] spike_spawnpoints;
    public ParticleSystem smokeParticle;
    public Animation ketting_zaag_anim;
    public ParticleSystem[] stronkSpitParticles;
    public Transform[] stronk_spawnpoints;
    /// <summary>
    /// Seconds between obstacle spawn attempts; resetBoss sets it to 1.
    /// </summary>
    public float spawnTimer = 5;
    /// <summary>
    /// How far ahead of the player in z FixedUpdate keeps the boss; moveBoss eases it to 20, 25 or
    /// 40.
    /// </summary>
    public float distance = 20f;
    public float smoothTime = 0.3F;
    /// <summary>
    /// How far behind the player in z a pooled object must be before cleanObjects disables it.
    /// </summary>
    public float cleanDistance = 3;
    /// <summary>
    /// Lane markers shown before attacks: 0 and 1 for spawnStronk, 2 and 3 for shootSpikes, 4 for
    /// spawnKettingZaag.
    /// </summary>
    public GameObject[] warnings;
    /// <summary>
    /// True until the first door of a fight or resume opens; while true, spawnNewTargetDoor opens a
    /// door without closing the previous one.
    /// </summary>
    public bool firstDoor = true;
    /// <summary>
    /// True when no target door is open; closeDoor and spawnNewTargetDoor check it so a door is not
    /// closed twice.
    /// </summary>
    public bool doors_closed = false;
    /// <summary>
    /// Kind of step running; spikes, zaag and stronk let the obstacle and door timers keep going,
    /// while spike_shoot and moving make them stop at their next call.
    /// </summary>
    public string currentStep = "spikes";
    public float doorTimer = 5;
    /// <summary>
    /// Starts at 1250 and drops 50 per damageBoss call, so 25 hits end the fight; damageBoss
    /// compares exact values, which stay exact because they are whole numbers in float.
    /// </summary>
    public float health = 1250f;
    /// <summary>
    /// One star per phase threshold: index 0 for 750, 1 for 500, 2 for 250.
    /// </summary>
    public GameObject[] Stars;

    /// <summary>
    /// Restarts the fight at phase 1, step 0 when this object is active, taking the player, health
    /// bar and boss UI from gameController.ggc; on an inactive object it changes nothing.
    /// </summary>
    public void resetBoss()
    {
        if (gameObject.activeSelf)
        {
            player_object = gameController.ggc.char_obj.playerStrafeObject;
            fight_active = true;
            healthbar = gameController.ggc.healthbar;
            bossUI = gameController.ggc.nm.bossUI.GetComponent<Animator>();
            obstacles_spawned = 0;
            max_obstacles = 5;
            lastObject_pos = 0;
            boss_fase = 1;
            fase_step = 0;
            spawnTimer = 1f;
            // Places the boss 20 units ahead of the player, matching the distance set below, so
            // FixedUpdate starts from rest.
            Vector3 temp_transform = transform.position;
            temp_transform.z = player_object.position.z + 20;
            transform.position = temp_transform;
            distance = 20;
            health = 1250;
            bossActive = true;
            gameController.ggc.ll.boss2 = this;
            firstDoor = true;
            // Fill is health over the full 1250, the same ratio damageBoss uses, so this shows a
            // full bar.
            healthbar.fillAmount = (health / 1250f);
            bossUI.Play("defaultBoss",-1,0);
            moveForward_obj_trigger.enabled = false;
            bossObject.SetActive(true);
            faseParticles[0].SetActive(false);
            faseParticles[1].SetActive(false);
            faseParticles[2].SetActive(false);
            faseParticles[3].SetActive(false);
            // Disables every pooled object from a previous run before the first step places new
            // ones.
            resetObjects();
            CancelInvoke("retryGuns");
            CancelInvoke("spawnLaserObstacle");
            CancelInvoke("spawnNewObstacle");
            CancelInvoke("spawnPickup");
            CancelInvoke("tryNewDoor");
            // Set before nextStep, so a door that nextStep opens synchronously is flagged open.
            doors_closed = true;
            nextStep();
        }
    }

    /// <summary>
    /// Eases the boss toward a point distance units ahead of the player with SmoothDamp, keeping
    /// its current x and y.
    /// </summary>
    public void FixedUpdate()
    {

        if (fight_active)
        {
            target_pos = transform.position;
            target_pos.z = player_object.position.z + distance;

            //check if last reached position was behind last objects so we dont get stuck
            if (target_pos.z - 5 <= lastObject_pos)
            {
                // Example: player at z 100 and distance 20 give a target of 120; with
                // lastObject_pos 117, 115 <= 117, so the target becomes 126.
                target_pos.z += 6;
            }

            // The boss holds still while the player is being pushed back.
            if (!gameController.ggc.char_obj.pushback)
            {
                transform.position = Vector3.SmoothDamp(transform.position, target_pos, ref velocity, smoothTime);
            }
        }
    }

    /// <summary>
    /// Cancels all pending timers, then starts the action for the current boss_fase and fase_step.
    /// Obstacle spawns advance through spawnObstacle's count; setupSpikeShoot, spawnKettingZaag and
    /// spawnStronk advance when they end; moveBoss advances only for forward, and back ends by
    /// arming moveForward_obj_trigger instead. The last step of each phase resets fase_step to 0
    /// and calls itself.
    /// </summary>
    public void nextStep()
    {
        CancelInvoke("retryGuns");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");

        // Phase 1: five obstacles, a single spike, a move back, a single spike, then loop.
        if (boss_fase == 1)
        {
            if (fase_step == 0)
            {
                startObstacleSpawn(5);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(setupSpikeShoot(1));
            }
            else if (fase_step == 2)
            {
                StartCoroutine(moveBoss("back",1.5f));
            }
            else if (fase_step == 3)
            {
                StartCoroutine(setupSpikeShoot(1));
            }
            else if (fase_step == 4)
            {
                // A loop marker: it runs nothing and restarts at step 0 within the same call.
                fase_step = 0;
                nextStep();
            }
        }
        else if (boss_fase == 2)
        {
            // Phase 2: obstacles, centre saw, single spike, move back, one obstacle, centre saw,
            // double spikes.
            if (fase_step == 0)
            {
                startObstacleSpawn(5);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(spawnKettingZaag("center"));
            }
            else if (fase_step == 2)
            {
                StartCoroutine(setupSpikeShoot(1));
            }
            else if (fase_step == 3)
            {
                StartCoroutine(moveBoss("back",1.5f));
            }
            else if (fase_step == 4)
            {
                startObstacleSpawn(1);
            }
            else if (fase_step == 5)
            {
                StartCoroutine(spawnKettingZaag("center"));
            }
            else if (fase_step == 6)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 7)
            {
                fase_step = 0;
                nextStep();
            }
        }
        else if (boss_fase == 3)
        {
            // Phase 3 adds spawnStronk and side saws; resumeBoss restarts this phase at step 3.
            if (fase_step == 0)
            {
                startObstacleSpawn(5);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 2)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 3)
            {
                startObstacleSpawn(2);
            }
            else if (fase_step == 4)
            {
                StartCoroutine(spawnStronk(2));
            }
            else if (fase_step == 5)
            {
                StartCoroutine(spawnKettingZaag("left"));
            }
            else if (fase_step == 6)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 7)
            {
                startObstacleSpawn(2);
            }
            else if (fase_step == 8)
            {
                StartCoroutine(spawnKettingZaag("right"));
            }
            else if (fase_step == 9)
            {
                fase_step = 0;
                nextStep();
            }
        }
        else if (boss_fase == 4)
        {
            // Phase 4 runs 14 steps with two moves back, random and side saws, two stronk volleys
            // and double spikes.
            if (fase_step == 0)
            {
                startObstacleSpawn(3);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(spawnKettingZaag("random"));
            }
            else if (fase_step == 2)
            {
                StartCoroutine(spawnStronk(2));
            }
            else if (fase_step == 3)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 4)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 5)
            {
                startObstacleSpawn(2);
            }
            else if (fase_step == 6)
            {
                StartCoroutine(spawnKettingZaag("left"));
            }
            else if (fase_step == 7)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 8)
            {
                startObstacleSpawn(2);
            }
            else if (fase_step == 9)
            {
                StartCoroutine(spawnKettingZaag("right"));
            }
            else if (fase_step == 10)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 11)
            {
                startObstacleSpawn(1);
            }
            else if (fase_step == 12)
            {
                StartCoroutine(spawnStronk(2));
            }
            else if (fase_step == 13)
            {
                StartCoroutine(spawnKettingZaag("random"));
            }
            else if (fase_step == 14)
            {
                fase_step = 0;
                nextStep();
            }
        }
        else if (boss_fase == 5)
        {
            // Phase 5 runs 16 steps: four random saws, four double-spike steps (two in a row), two
            // stronk volleys and two moves back.
            if (fase_step == 0)
            {
                startObstacleSpawn(2);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(spawnKettingZaag("random"));
            }
            else if (fase_step == 2)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 3)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 4)
            {
                startObstacleSpawn(2);
            }
            else if (fase_step == 5)
            {
                StartCoroutine(spawnStronk(2));
            }
            else if (fase_step == 6)
            {
                StartCoroutine(spawnKettingZaag("random"));
            }
            else if (fase_step == 7)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 8)
            {
                StartCoroutine(spawnKettingZaag("random"));
            }
            else if (fase_step == 9)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 10)
            {
                startObstacleSpawn(1);
            }
            else if (fase_step == 11)
            {
                StartCoroutine(spawnStronk(2));
            }
            else if (fase_step == 12)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 13)
            {
                StartCoroutine(setupSpikeShoot(2));
            }
            else if (fase_step == 14)
            {
                startObstacleSpawn(1);
            }
            else if (fase_step == 15)
            {
                StartCoroutine(spawnKettingZaag("random"));
            }
            else if (fase_step == 16)
            {
                fase_step = 0;
                nextStep();
            }
        }
    }

    /// <summary>
    /// Begins a spikes step that ends once max obstacles are placed; it also starts the door
    /// rotation and schedules the first obstacle attempt after spawnTimer seconds.
    /// </summary>
    public void startObstacleSpawn(int max)
    {
        obstacles_spawned = 0;
        max_obstacles = max;
        currentStep = "spikes";

        StartCoroutine(spawnNewTargetDoor());
        Invoke("spawnNewObstacle",spawnTimer);
    }

    /// <summary>
    /// Tries to place one obstacle in a random lane, 0 to 2, and schedules the next attempt.
    /// Placement is skipped while the player is pushed back, while the boss is at z 30 or less, or
    /// when the lane is under 4 units past the last object. An already active pick or the active
    /// door's lane retries at once with a new draw instead of waiting.
    /// </summary>
    public IEnumerator spawnObstacle()
    {
        int spawnPoint = UnityEngine.Random.Range(0, 3);

        if (!gameController.ggc.char_obj.pushback)
        {
            if (transform.position.z > 30)
            {
                int range = obstacles.Length;

                if(boss_fase == 1)
                {
                    range = 10;
                }else if (boss_fase == 2)
                {
                    range = 20;
                }else if (boss_fase == 3)
                {
                    range = 30;
                }

                if(currentStep == "guns")
                {
                    range = 20;
                }

                // The index is drawn over the whole obstacles array.
                range = obstacles.Length;

                int ro = UnityEngine.Random.Range(0, range);

                CancelInvoke("spawnLaserObstacle");

                float newPos = obj_spawnpoints[spawnPoint].position.z;
                // Example: with lastObject_pos 110, a spawn point at z 113 is only 3 ahead, so
                // nothing is placed and the next attempt waits spawnTimer.
                if (newPos - lastObject_pos >= 4f)
                {
                    if (obstacles[ro].activeSelf != true && spawnPoint != activeDoor)
                    {
                        // The spawn animation starts only when the base layer is in the state with
                        // this hash.
                        if (boss_anim.GetCurrentAnimatorStateInfo(0).nameHash == -178524345)
                        {
                            boss_anim.Play("spawn", -1, 0);
                        }
                        shakeManager.Shake(0.1f, 0.1f);

                        Vector3 temp_pos = obstacles[ro].GetComponent<Transform>().position;
                        temp_pos.z = obj_spawnpoints[spawnPoint].position.z;
                        temp_pos.x = obj_spawnpoints[spawnPoint].position.x;
                        obstacles[ro].GetComponent<Transform>().position = temp_pos;
                        obstacles[ro].SetActive(true);
                        // Recording the lane's z keeps the next obstacle's 4-unit gap and feeds
                        // FixedUpdate's forward push.
                        lastObject_pos = obj_spawnpoints[spawnPoint].position.z;
                        gameController.ggc.pc.spawnObject(obj_spawnpoints[spawnPoint].position);
                        gameController.ggc.sc.playSound(28);

                        // Middle-lane obstacles at index 25 or above get one of four
                        // animController types; Random.Range(0, 4) yields 0 to 3.
                        if (spawnPoint == 1 && ro >= 25)
                        {
                            int r = UnityEngine.Random.Range(0, 4);
                            if (r == 0)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_big";
                            }
                            else if (r == 1)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_big_loop";
                            }
                            else if (r == 2)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_right";
                            }
                            else if (r == 3)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_left";
                            }
                            else
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_small";
                            }

                            obstacles[ro].GetComponent<animController>().resetAnim(); 
                        }

                        cleanObjects();
                        obstacles_spawned++;

                        // In a spikes step, reaching max ends the step after 0.5 s; zaag and
                        // stronk steps reset the count, so obstacles keep coming until those
                        // coroutines advance the step.
                        if(obstacles_spawned >= max_obstacles && currentStep == "spikes")
                        {
                            yield return new WaitForSeconds(0.5f);
                            fase_step++;
                            nextStep();
                        }else if(currentStep == "zaag" || currentStep == "stronk")
                        {
                            obstacles_spawned = 0;
                        }

                        // Still scheduled after nextStep has cancelled timers; spawnNewObstacle
                        // then spawns only if the new step is spikes, zaag or stronk.
                        Invoke("spawnNewObstacle", spawnTimer);
                    }
                    else
                    {
                        tryNewObstacle("default");
                    }
                }
                else
                {
                    Invoke("spawnNewObstacle",spawnTimer);
                }
                // Returning here means the fallback reschedule below runs only when pushback or
                // the z check skipped placement.
                yield break;
            }
        }
        Invoke("spawnNewObstacle",spawnTimer);
    }

    /// <summary>
    /// Immediate retry when a pick is blocked; only the default type does anything, and only while
    /// the boss is active.
    /// </summary>
    public void tryNewObstacle(string type)
    {
        if(bossActive && type == "default")
        {
            StartCoroutine(spawnObstacle());
        }
    }

    /// <summary>
    /// Invoke target for the obstacle timer; cancelling other pending calls first keeps a single
    /// chain, and any step other than spikes, zaag or stronk lets the chain stop.
    /// </summary>
    public void spawnNewObstacle()
    {
        if (bossActive)
        {
            CancelInvoke("spawnNewObstacle");

            if (currentStep == "spikes" || currentStep == "zaag" || currentStep == "stronk")
            {
                StartCoroutine(spawnObstacle());
            }
        }
    }

    /// <summary>
    /// Opens the eye, then after 0.3 s drops the next pooled log at boomStamSpawn, picks its fall
    /// clip and spawns a crate behind it. single plays val1; moving maps randomMoveSpawnPos 0, 2
    /// and 1 to val3, val2 and val1; any other type gets Random.Range(2, 4), val2 or val3.
    /// </summary>
    public IEnumerator spawnBoomStam(string type)
    {
        if (!eyeOpen)
        {
            oog.Play("open");
            eyeOpen = true;
        }
        yield return new WaitForSeconds(0.3f);

        boomStammen[bid].SetActive(true);
        boomStammen[bid].GetComponent<Transform>().position = boomStamSpawn.position;
        // The log's z holds only until spawnCrate, after its 0.25 s wait, writes newObjDistance
        // here.
        lastObject_pos = boomStamSpawn.position.z;
        boomstam_spit.Play();

        shakeManager.Shake(0.1f, 0.1f);

        int rp;
        
        if(type == "single")
        {
            rp = 1;
        }else if (type == "moving")
        {
            if (randomMoveSpawnPos == 0)
            {
                rp = 3;
            }else if(randomMoveSpawnPos == 2)
            {
                rp = 2;
            }
            else
            {
                rp = 1;
            }
        }
        else
        {
            rp = UnityEngine.Random.Range(2, 4);
        }

        // Resetting speed and time before Play makes a reused log start its clip from the first
        // frame.
        boomStammen[bid].GetComponent<Animation>()["val" + rp].speed = 1;
        boomStammen[bid].GetComponent<Animation>()["val" + rp].time = 0;
        boomStammen[bid].GetComponent<Animation>().Play("val" + rp);
        gameController.ggc.sc.playSound(28);
        // The crate is placed behind this log's z; spawnCrate picks its lane.
        StartCoroutine(spawnCrate(lastObject_pos));

        bid++;
        if (bid >= boomStammen.Length)
        {
            bid = 0;
        }
        // The eye closes 0.5 s after the log appears.
        Invoke("closeEye",0.5f);
    }

    public void closeEye()
    {
        CancelInvoke("closeEye");
        oog.Play("close");
        eyeOpen = false;
    }

    /// <summary>
    /// Places one random pickup in lane nmb; if the drawn pickup is already active, nothing spawns
    /// and there is no retry.
    /// </summary>
    public void spawnPickup(int nmb)
    {
        int r = UnityEngine.Random.Range(0, pickups.Length);

        if (pickups[r].activeSelf != true)
        {
            pickups[r].SetActive(true);
            shakeManager.Shake(0.2f, 0.2f);

            Vector3 temp_pos = pickups[r].GetComponent<Transform>().position;
            temp_pos.z = obj_spawnpoints[nmb].position.z;
            temp_pos.x = obj_spawnpoints[nmb].position.x;
            pickups[r].GetComponent<Transform>().position = temp_pos;

            gameController.ggc.pc.spawnObject(obj_spawnpoints[nmb].position);
            gameController.ggc.sc.playSound(28);

            cleanObjects();
        }
    }

    /// <summary>
    /// Runs a spike_shoot step: closes the open door, plays the jump, fires one spike for type 1 or
    /// two for any other type, then advances after 2.35 s. While the boss is inactive it does
    /// nothing and the step never advances.
    /// </summary>
    public IEnumerator setupSpikeShoot(int type)
    {
        CancelInvoke("tryNewDoor");

        if (bossActive)
        {
            // Set before closeDoor so the tryNewDoor inside it finds a non-door step and opens no
            // new door; the obstacle chain also stops at its next call.
            currentStep = "spike_shoot";
            closeDoor();

            shakeManager.Shake(0.4f, 0.2f);
            gameController.ggc.sc.playSound(28);
            boss_anim.Play("jump",-1,0);
            smokeParticle.Play();

            if(type == 1)
            {
                StartCoroutine(shootSpikes("single"));
            }
            else
            {
                StartCoroutine(shootSpikes("double"));
            }

            yield return new WaitForSeconds(2.1f);
            smokeParticle.Play();

            shakeManager.Shake(0.4f, 0.2f);
            gameController.ggc.sc.playSound(29);
            yield return new WaitForSeconds(0.25f);

            fase_step++;
            nextStep();
        }
    }

    /// <summary>
    /// Shows a lane warning, waits 1 s, then launches pooled spikes through
    /// enemyLaserController.spawnSpike. single uses warnings[2] and spikeObjects[0] in a random
    /// lane; double uses warnings[2] and [3] with spikeObjects[1] and [2].
    /// </summary>
    public IEnumerator shootSpikes(string type)
    {
        

        if (type == "single")
        {
            int spawnPoint = UnityEngine.Random.Range(0, 3);

            Vector3 temp_pos = warnings[2].GetComponent<Transform>().position;
            temp_pos.x = spike_spawnpoints[spawnPoint].position.x;
            warnings[2].GetComponent<Transform>().position = temp_pos;
            warnings[2].GetComponent<Animator>().Play("show");
            yield return new WaitForSeconds(1f);

            spitParticles[spawnPoint].Play();

            spikeObjects[0].SetActive(true);
            spikeObjects[0].GetComponent<Transform>().position = spike_spawnpoints[spawnPoint].position;
            spikeObjects[0].GetComponent<enemyLaserController>().spawnSpike(spike_spawnpoints[spawnPoint]);

            shakeManager.Shake(0.2f, 0.1f);
            gameController.ggc.sc.playSound(21);
        }
        else if (type == "double")
        {
            int doubleSpawnPoint = UnityEngine.Random.Range(0, 3);
            int sp1 = 0;
            int sp2 = 2;
            // Lane pairs by roll: 0 gives lanes 0 and 2, 1 gives 1 and 2, 2 gives 0 and 1, so one
            // lane always stays free.
            if (doubleSpawnPoint == 1)
            {
                sp1 = 1;
                sp2 = 2;
            }else if (doubleSpawnPoint == 2)
            {
                sp1 = 0;
                sp2 = 1;
            }

            Vector3 temp_pos = warnings[2].GetComponent<Transform>().position;
            temp_pos.x = spike_spawnpoints[sp1].position.x;
            warnings[2].GetComponent<Transform>().position = temp_pos;
            warnings[2].GetComponent<Animator>().Play("show");

            Vector3 temp_pos2 = warnings[3].GetComponent<Transform>().position;
            temp_pos2.x = spike_spawnpoints[sp2].position.x;
            warnings[3].GetComponent<Transform>().position = temp_pos2;
            warnings[3].GetComponent<Animator>().Play("show");

            yield return new WaitForSeconds(1f);

            shakeManager.Shake(0.3f, 0.1f);
            spitParticles[sp1].Play();

            spikeObjects[1].SetActive(true);
            spikeObjects[1].GetComponent<Transform>().position = spike_spawnpoints[sp1].position;
            spikeObjects[1].GetComponent<enemyLaserController>().spawnSpike(spike_spawnpoints[sp1]);
            gameController.ggc.sc.playSound(21);
            spitParticles[sp2].Play();

            gameController.ggc.sc.playSound(21);
            spikeObjects[2].SetActive(true);
            spikeObjects[2].GetComponent<Transform>().position = spike_spawnpoints[sp2].position;
            spikeObjects[2].GetComponent<enemyLaserController>().spawnSpike(spike_spawnpoints[sp2]);
        }

        cleanObjects();
    }

    /// <summary>
    /// Runs a zaag step: plays the saw clip for the chosen side, shows warnings[4] after 0.5 s,
    /// shakes and plays a sound 0.5 s later, then advances after 2.5 s more, 3.5 s in all.
    /// </summary>
    public IEnumerator spawnKettingZaag(string type)
    {
        shakeManager.Shake(0.2f, 0.1f);
        currentStep = "zaag";

        // random maps rolls 0, 1 and 2 to center, left and right; any other unknown type plays no
        // saw clip but still runs the timing below.
        if(type == "random")
        {
            int r = UnityEngine.Random.Range(0, 3);
            if(r == 0)
            {
                type = "center";
            }else if(r == 1)
            {
                type = "left";
            }
            else
            {
                type = "right";
            }
        }

        if(type == "center")
        {
            ketting_zaag_anim.Play("zaag_midden");
        }else if(type == "left")
        {
            ketting_zaag_anim.Play("zaag_left");
        }else if (type == "right")
        {
            ketting_zaag_anim.Play("zaag_right");
        }

        yield return new WaitForSeconds(0.5f);
         warnings[4].GetComponent<Animator>().Play("show");
        yield return new WaitForSeconds(0.5f);
        shakeManager.Shake(0.4f, 0.2f);
        gameController.ggc.sc.playSound(27);

        yield return new WaitForSeconds(2.5f);

        fase_step++;
        nextStep();
        
    }

    /// <summary>
    /// Runs a stronk step: after 1.5 s of the rotate clip it warns one lane for amount 1 or two
    /// lanes otherwise, fires pooled spikes from stronk_spawnpoints 0.75 s later, then recentres
    /// and advances after 2 s more, about 4.25 s in all. One lane uses warnings[0] and
    /// spikeObjects[3]; two use warnings[0] and [1] with spikeObjects[4] and [5].
    /// </summary>
    public IEnumerator spawnStronk(int amount)
    {
        ketting_zaag_anim.CrossFade("rotate");
        currentStep = "stronk";

        yield return new WaitForSeconds(1.5f);

        if(amount == 1)
        {
            int spawnPoint = UnityEngine.Random.Range(0, 3);

            Vector3 temp_pos = warnings[0].GetComponent<Transform>().position;
            temp_pos.x = stronk_spawnpoints[spawnPoint].position.x;
            warnings[0].GetComponent<Transform>().position = temp_pos;
            warnings[0].GetComponent<Animator>().Play("show");
            yield return new WaitForSeconds(0.75f);

            stronkSpitParticles[spawnPoint].Play();
            gameController.ggc.sc.playSound(27);
            spikeObjects[3].GetComponent<Transform>().position = stronk_spawnpoints[spawnPoint].position;
            spikeObjects[3].GetComponent<enemyLaserController>().spawnSpike(stronk_spawnpoints[spawnPoint]);
            spikeObjects[3].SetActive(true);
        }
        else
        {
            shakeManager.Shake(0.3f, 0.1f);
            int doubleSpawnPoint = UnityEngine.Random.Range(0, 3);
            int sp1 = 0;
            int sp2 = 2;
            // Lane pairs by roll: 0 gives 1 and 2, 2 gives 0 and 1, 1 gives 2 and 0, always
            // leaving one lane empty.
            if (doubleSpawnPoint == 0)
            {
                sp1 = 1;
                sp2 = 2;
            }
            else if (doubleSpawnPoint == 2)
            {
                sp1 = 0;
                sp2 = 1;
            }else
            {
                sp1 = 2;
                sp2 = 0;
            }

            stronkSpitParticles[sp1].Play();

            Vector3 temp_pos = warnings[0].GetComponent<Transform>().position;
            temp_pos.x = stronk_spawnpoints[sp1].position.x;
            warnings[0].GetComponent<Transform>().position = temp_pos;
            warnings[0].GetComponent<Animator>().Play("show");

            Vector3 temp_pos2 = warnings[1].GetComponent<Transform>().position;
            temp_pos2.x = stronk_spawnpoints[sp2].position.x;
            warnings[1].GetComponent<Transform>().position = temp_pos2;
            warnings[1].GetComponent<Animator>().Play("show");

            yield return new WaitForSeconds(0.75f);

            spikeObjects[4].SetActive(true);
            spikeObjects[4].GetComponent<Transform>().position = stronk_spawnpoints[sp1].position;
            spikeObjects[4].GetComponent<enemyLaserController>().spawnSpike(stronk_spawnpoints[sp1]);
            gameController.ggc.sc.playSound(27);

            stronkSpitParticles[sp2].Play();
            spikeObjects[5].SetActive(true);
            spikeObjects[5].GetComponent<Transform>().position = stronk_spawnpoints[sp2].position;
            spikeObjects[5].GetComponent<enemyLaserController>().spawnSpike(stronk_spawnpoints[sp2]);
        }
        yield return new WaitForSeconds(1f);

        ketting_zaag_anim.Play("rotate_center");
        yield return new WaitForSeconds(1f);

        fase_step++;
        nextStep();
    }

    /// <summary>
    /// Drops the star for a phase threshold into lane nmb: health 750, 500 and 250 pick Stars 0, 1
    /// and 2, and any other value falls back to Stars[0]. The health parameter hides the field of
    /// the same name.
    /// </summary>
    public void spawnStar(int health,int nmb)
    {
        int sn = 0;
        if(health == 750)
        {
            sn = 0;
        }else if(health == 500)
        {
            sn = 1;
        }else if(health == 250)
        {
            sn = 2;
        }
        Stars[sn].SetActive(true);
        boss_anim.Play("spawn", -1, 0);
        shakeManager.Shake(0.2f, 0.2f);

        Vector3 temp_pos = Stars[sn].GetComponent<Transform>().position;
        temp_pos.x = obj_spawnpoints[nmb].position.x;
        temp_pos.z = obj_spawnpoints[nmb].position.z;
        Stars[sn].GetComponent<Transform>().position = temp_pos;

        gameController.ggc.pc.spawnObject(Stars[sn].GetComponent<Transform>().position);
        gameController.ggc.sc.playSound(28);

        cleanObjects();
    }

    /// <summary>
    /// After 0.25 s, places a random free crate behind zpos in a lane taken from
    /// randomMoveSpawnPos, then advances that counter. Values 0 and 1 both use lane 0, at 7 and 8
    /// units back, and 2 uses lane 2 at 7 back. Example: zpos 150 with counter 2 puts the crate in
    /// lane 2 at z 143, and the counter wraps to 0.
    /// </summary>
    public IEnumerator spawnCrate(float zpos)
    {
        int r = UnityEngine.Random.Range(0, crate_pickups.Length);

        if (crate_pickups[r].activeSelf != true)
        {
            yield return new WaitForSeconds(0.25f);
            boss_anim.Play("spawn", -1, 0);
            shakeManager.Shake(0.1f, 0.1f);
            crate_pickups[r].SetActive(true);

            // This local hides the distance field that FixedUpdate uses.
            float distance = 8f;
            int sp = randomMoveSpawnPos;

            if(sp == 1)
            {
                sp = 0;
                distance = 8f;
            }
            else
            {
                distance = 7f;
            }

            Vector3 temp_pos = crate_pickups[r].GetComponent<Transform>().position;
            temp_pos.x = obj_spawnpoints[sp].position.x;
            temp_pos.z = zpos - distance;
            crate_pickups[r].GetComponent<Transform>().position = temp_pos;

            gameController.ggc.pc.spawnObject(crate_pickups[r].GetComponent<Transform>().position);
            gameController.ggc.sc.playSound(28);

            randomMoveSpawnPos++;
            if (randomMoveSpawnPos > 2)
            {
                randomMoveSpawnPos = 0;
            }

            // newObjDistance starts at the boss z set by moveBoss, so the crates of one move claim
            // slots 8 units apart.
            lastObject_pos = newObjDistance;
            newObjDistance += 8;

            cleanObjects();
        }else
        {
            // The retry waits a frame, so a pool with every crate in use is tried again later
            // instead of recursing without end.
            yield return null;
            tryNewCrate(zpos);
        }
    }

    public void tryNewCrate(float zpos)
    {
        StartCoroutine(spawnCrate(zpos));
    }

    /// <summary>
    /// Disables every pooled object whose z is more than cleanDistance behind the player. Example:
    /// with cleanDistance 3 and the player at z 100, an object at 96 is 4 behind and is disabled,
    /// while one at 97 stays.
    /// </summary>
    public void cleanObjects()
    {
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

        for (int i = 0; i < spikeObjects.Length; i++)
        {
            dist = player_object.position.z - spikeObjects[i].GetComponent<Transform>().position.z;
            if (dist > cleanDistance)
            {
                spikeObjects[i].SetActive(false);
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

        for (int i = 0; i < boomStammen.Length; i++)
        {
            dist = player_object.position.z - boomStammen[i].GetComponent<Transform>().position.z;
            if (dist > cleanDistance)
            {
                boomStammen[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Disables every pool except the target doors, regardless of position.
    /// </summary>
    public void resetObjects()
    {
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

        for (int i = 0; i < spikeObjects.Length; i++)
        {
            spikeObjects[i].SetActive(false);
        }

        for (int i = 0; i < boomStammen.Length; i++)
        {
            boomStammen[i].SetActive(false);
        }
    }

    /// <summary>
    /// Eases distance from its current value to 20 for forward or reset, 25 for sneeze, or 40 for
    /// anything else, over the given seconds of unscaled time with SmoothStep. In back mode it
    /// picks a fresh randomMoveSpawnPos and drops three moving logs at a quarter, half and three
    /// quarters of the way, then moves moveForward_obj 15 behind the boss and enables its trigger.
    /// Only forward advances fase_step.
    /// </summary>
    public IEnumerator moveBoss(string type,float seconds)
    {
        float newDistance = 20f;
        float tempDistance = distance;
        CancelInvoke("tryNewDoor");
        // Set before closeDoor so no new door opens, and so the obstacle and door timers stop
        // rescheduling during the move.
        currentStep = "moving";

        closeDoor();
        lastDistance = 0;
        objectDistance = 40;
        // Crates dropped by this move's logs count up from the boss's z at the start.
        newObjDistance = transform.position.z;
        if (type == "forward" || type == "reset")
        {
            newDistance = 20f;
        }
        else if (type == "sneeze")
        {
            newDistance = 25f;
        }
        else
        {
            randomMoveSpawnPos = UnityEngine.Random.Range(0,3);
            newDistance = 40f;
        }

        float t = 0f;
        while (t <= 1.0f)
        {
            // Unscaled time keeps the move's length independent of Time.timeScale. Example: 1.5 s
            // at 60 fps adds about 0.011 per frame, so t passes 1 after roughly 90 frames.
            t += Time.unscaledDeltaTime / seconds;
            distance = Mathf.Lerp(tempDistance,newDistance, Mathf.SmoothStep(0f, 1f, t));
            // objectDistance rises linearly from 0 to 40 while distance follows SmoothStep;
            // rounding lets several frames share 10, 20 or 30, and lastDistance keeps each value
            // to one log.
            objectDistance = (int)Mathf.Round(Mathf.Lerp(0, 40f, t));

            if (type == "back")
            {
                if (objectDistance == 10 || objectDistance == 20 || objectDistance == 30)
                {
                    if (lastDistance != objectDistance)
                    {
                        lastDistance = objectDistance;
                        StartCoroutine(spawnBoomStam("moving"));
                    }
                }
            }

            // An extra frame is yielded once t reaches 1 or while the player is pushed back; t
            // keeps advancing during pushback.
            if(t >= 1 || gameController.ggc.char_obj.pushback)
            { 
                yield return 0;
            }

            yield return 0;
        }

        if (type == "back")
        {
            Vector3 temp_pos = moveForward_obj.position;
            temp_pos.z = transform.position.z - 15;
            moveForward_obj.position = temp_pos;
            moveForward_obj_trigger.enabled = true;
        }else if(type == "forward")
        {
            fase_step++;
            nextStep();
        }
    }

    /// <summary>
    /// Once the boss is past z 30, opens a target on a random door other than activeDoor, first
    /// closing the previous one with a 0.5 s wait if it is still open and not the first of the
    /// fight. Drawing the current door retries at once through tryNewDoor, and being too close
    /// retries after doorTimer. A successful open schedules the next rotation after doorTimer.
    /// </summary>
    public IEnumerator spawnNewTargetDoor()
    {
        int r = UnityEngine.Random.Range(0, targetDoors.Length);

        if (transform.position.z > 30)
        {
            if (r != activeDoor)
            {
                // The && short-circuits, so while doors_closed is true targetDoors[activeDoor] is
                // never read.
                if(!doors_closed && targetDoors[activeDoor].active && !firstDoor)
                {
                    targetDoors[activeDoor].closeDoor();
                    yield return new WaitForSeconds(0.5f);
                }
                
                targetDoors[r].spawnTarget();
                gameController.ggc.sc.playSound(32);
                doors_closed = false;
                activeDoor = r;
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
    /// Closes the open door and marks doors closed, then calls tryNewDoor, which opens a
    /// replacement only if currentStep is spikes, zaag or stronk; callers set currentStep first to
    /// decide this.
    /// </summary>
    public void closeDoor()
    {
        CancelInvoke("tryNewDoor");
        if (!doors_closed && targetDoors[activeDoor].active)
        {
            targetDoors[activeDoor].closeDoor();
            targetDoors[activeDoor].active = true;
            doors_closed = true;
            tryNewDoor();
        }
    }

    /// <summary>
    /// Invoke target for the door timer; cancelling pending calls keeps a single rotation chain.
    /// </summary>
    public void tryNewDoor()
    {
        if (bossActive)
        {
            if (currentStep == "spikes" || currentStep == "zaag" || currentStep == "stronk")
            {
                CancelInvoke("tryNewDoor");
                StartCoroutine(spawnNewTargetDoor());
            }
        }
    }

    /// <summary>
    /// Ends the fight: stops spawning, clears the pools, hides the boss after 0.125 s and calls
    /// parent.showFinish 0.25 s later.
    /// </summary>
    public IEnumerator hideBoss()
    {
        bossActive = false;
        resetObjects();
        yield return new WaitForSeconds(0.125f);
        bossObject.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        parent.showFinish();
    }

    /// <summary>
    /// Stops this component's coroutines and named timers without changing bossActive or
    /// currentStep; damageBoss calls it before nextStep so the new phase's first step keeps
    /// running.
    /// </summary>
    public void killBoss()
    {
        StopAllCoroutines(); //stop the current step
        CancelInvoke("retryGuns");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");
        StopAllCoroutines(); //stop the current step
    }

    /// <summary>
    /// Halts the fight: stops timers and coroutines and clears bossActive so the spawn and door
    /// entry points do nothing. During a door step it also closes the open door, and the tryNewDoor
    /// inside closeDoor then finds the boss inactive.
    /// </summary>
    public void pauseBoss()
    {
        CancelInvoke("retryGuns");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");
        bossActive = false;
        StopAllCoroutines(); //stop the current step
        if (currentStep == "spikes" || currentStep == "zaag" || currentStep == "stronk")
        {
            closeDoor();
        }
    }

    /// <summary>
    /// Restarts the current phase after a 3.5 s wait, with cleared pools and the boss back at
    /// distance 20. Phase 3 resumes at step 3, a two-obstacle spawn, and every other phase at step
    /// 0.
    /// </summary>
    public IEnumerator resumeBoss()
    {
        resetObjects();
        lastObject_pos = 0;
        distance = 20f;
        if (boss_fase != 3)
        {
            fase_step = 0;
        }else
        {
            fase_step = 3;
        }
        firstDoor = true;
        moveForward_obj_trigger.enabled = false;

        yield return new WaitForSeconds(3.5f);

        bossActive = true;
        doors_closed = true;
        // 5 matches none of lanes 0 to 2, so spawnObstacle blocks no lane; with doors_closed true,
        // the door code never reads targetDoors at this index before a new door opens.
        activeDoor = 5;
        nextStep();
    }

    /// <summary>
    /// Applies one hit of 50: updates the bar, plays hit feedback, switches phase at 1000, 750, 500
    /// and 250, and at 0 or below runs the death sequence. Otherwise it drops a star at the three
    /// lower thresholds or a pickup in the hit door's lane, and during a door step reopens a door
    /// after 0.3 s. Example: the fifth hit takes 1250 to 1000, fill 0.8, phase 2, and a pickup.
    /// </summary>
    public IEnumerator damageBoss()
    {
        health -= 50f;
        healthbar.fillAmount = (health / 1250f);
        shakeManager.Shake(0.3f,0.2f);
        bossHit_anim.Play("hit",-1,0);
        bossUI.Play("popBoss",-1,0);

        if (currentStep != "spike_shoot" && currentStep != "zaag")
        {
            // Random.Range(1, 3) picks hit1 or hit2; spike_shoot and zaag keep their own
            // animation.
            boss_anim.Play("hit" + (UnityEngine.Random.Range(1,3)), -1, 0);
        }
        // Captured before nextStep, whose startObstacleSpawn can open a new door and change
        // activeDoor within the same call.
        int star_boss = activeDoor;
        if (health == 1000f)
        {
            boss_fase = 2;
            fase_step = 0;
            // killBoss stops the old phase's step and timers before nextStep starts step 0 of the
            // new phase.
            killBoss();
            nextStep();
            faseParticles[0].SetActive(true);
            explosions[0].Play();
            gameController.ggc.increaseScore(750, explosions[0].transform,"score");
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);

        }else if(health == 750f)
        {
            boss_fase = 3;
            fase_step = 0;
            killBoss();
            nextStep();
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);
            faseParticles[1].SetActive(true);
            gameController.ggc.increaseScore(750, explosions[1].transform, "score");
            explosions[1].Play();
        }else if(health == 500f)
        {
            boss_fase = 4;
            fase_step = 0;
            killBoss();
            nextStep();
            faseParticles[2].SetActive(true);
            explosions[2].Play();
            gameController.ggc.increaseScore(750, explosions[2].transform, "score");
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);
        }else if (health == 250f)
        {
            boss_fase = 5;
            fase_step = 0;
            killBoss();
            nextStep();
            faseParticles[3].SetActive(true);
            explosions[3].Play();
            gameController.ggc.increaseScore(750, explosions[3].transform, "score");
            gameController.ggc.sc.playSound(30);
            shakeManager.Shake(0.3f, 0.2f);
        }else
        {
            gameController.ggc.sc.playSound(31);
        }

        if(health <= 0f)
        {
            killBoss();

            int lc = 0;
            // Each explosion plays 0.1 s after the previous one and adds 750 score; the last also
            // adds 1500, refreshes UI stats, takes a screenshot and starts hideBoss.
            while (lc < explosions.Length)
            {
                explosions[lc].Play();
                gameController.ggc.increaseScore(750, explosions[lc].transform, "score");
                shakeManager.Shake(0.3f, 0.2f);
                if (lc >= explosions.Length - 1)
                {
                    gameController.ggc.increaseScore(1500, explosions[lc].transform, "score");
                    yield return new WaitForSeconds(0.2f);
                    gameController.ggc.char_obj.setUIStats();
                    StartCoroutine(gameController.ggc.char_obj.takeScreenShot("boss"));
                    shakeManager.Shake(0.5f,0.5f);
                    StartCoroutine(hideBoss());
                }
                yield return new WaitForSeconds(0.1f);
                lc++;
            }
        }
        else
        {
            if (health == 750f || health == 500f || health == 250f)
            {
                spawnStar((int)health,star_boss);
            }
            else
            {
                spawnPickup(star_boss);
            }

            if (currentStep == "spikes" || currentStep == "zaag" || currentStep == "stronk")
            {
                yield return new WaitForSeconds(0.3f);
                tryNewDoor();
            }
        }
    }
}
