/*
 * Runs a boss fight in which the boss hovers a set distance ahead of the player along z and works
 * through a looping list of attack steps. resetBoss caches scene references and calls nextStep,
 * which picks an action from boss_fase and fase_step. Obstacle spawning, gun volleys, sneeze spike
 * tyres and backward moves run as coroutines and Invoke chains, and most of them raise fase_step
 * and call nextStep again when they finish. damageBoss removes 50 health per hit and moves to the
 * next phase at 750, 500 and 250. Pooled objects are spawned by moving an inactive instance to a
 * lane spawn point and activating it, and cleanObjects hides the ones the player has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Most state is held in public fields that the coroutines share. Pending Invoke calls are
/// cancelled by their method name as a string, so renaming retryGuns, spawnNewObstacle, spawnCrate,
/// spawnLaserObstacle, spawnPickup or tryNewDoor means changing every matching string as well.
/// </summary>
public class hangarBoss : MonoBehaviour
{
    /// <summary>
    /// Ranges from 1 to 4. damageBoss raises it at the health thresholds, and nextStep uses it to
    /// choose which step list to run.
    /// </summary>
    public int boss_fase = 1;
    /// <summary>
    /// Index into the current phase's step list in nextStep. The last index of each list resets it
    /// to 0, so every phase repeats until damageBoss changes boss_fase.
    /// </summary>
    public int fase_step;
    public bool fight_active;
    public Transform player_object;
    public float spawnTimer = 5.0f;
    /// <summary>
    /// Target gap between the player's z and the boss's z, read by FixedUpdate. moveBoss eases it
    /// to 20, 25 or 40.
    /// </summary>
    public float distance = 20.0f;
    public float fire_rate = 0.01f;
    public bool lookAtPlayer;
    /// <summary>
    /// Point that Update turns the guns toward while lookAtPlayer is set. setupGuns switches it
    /// between the live player and the frozen tempTransform.
    /// </summary>
    public Transform bt_pos;
    public Transform[] obj_spawnpoints;
    public Transform[] particleSpawnPoints;
    public Transform[] bullet_spawnpoints;
    public Transform[] bullet_targets;
    /// <summary>
    /// Number of bullets at which setupGuns ends the gun step. startGuns sets it.
    /// </summary>
    public int max_bullets = 12;
    public float delay = 1.5f;

    public GameObject[] bullets;
    /// <summary>
    /// Ring index into the bullets pool. It is advanced before each use and wraps to 0 at
    /// bullets.Length.
    /// </summary>
    public int lid;
    /// <summary>
    /// For single shots, picks the firing gun and flips after each shot: 0 fires from the left
    /// spawn point, 1 from the right.
    /// </summary>
    public int tid;
    public float shoot_timeout;

    public Animator blaster_left;
    public Animator blaster_right;
    public int bullets_shot;
    public bool delayed;
    public Transform gun_left;
    public Transform gun_right;
    /// <summary>
    /// Progress counter from 0 to 40 used during a backward move to trigger spawns at fixed points.
    /// lastDistance holds the last value that caused a spawn, so each point fires once.
    /// </summary>
    public int objectDistance;
    public int lastDistance;
    /// <summary>
    /// z cursor for laser obstacles and crates during a backward move. It starts at the boss's z
    /// and grows by 4 with each spawn.
    /// </summary>
    public float newObjDistance;
    /// <summary>
    /// z of the most recent spawn. spawnObstacle keeps new obstacles at least 4 units beyond it,
    /// and FixedUpdate keeps the boss clear of it.
    /// </summary>
    public float lastObject_pos;
    /// <summary>
    /// Distance an object may fall behind the player's z before cleanObjects deactivates it.
    /// </summary>
    public float cleanDistance = 3f;
    public GameObject[] pickups;
    public GameObject[] crate_pickups;
    public GameObject[] obstacles;
    public GameObject[] moveObstacles;
    public GameObject[] spikeObjects;
    public int obstacles_spawned;
    /// <summary>
    /// Number of obstacles after which an obstacle step ends. startObstacleSpawn sets it.
    /// </summary>
    public int max_obstacles;
    public Animator boss_anim;
    public Animator bossHit_anim;

    public Transform moveForward_obj;
    public BoxCollider moveForward_obj_trigger;

    public bossTarget[] targetDoors;
    /// <summary>
    /// Index of the target door that is open. spawnObstacle skips the lane with the same index, and
    /// damageBoss spawns its reward at the spawn point with this index.
    /// </summary>
    public int activeDoor;
    public Image healthbar;
    public GameObject[] faseParticles;
    public ParticleSystem[] explosions;

    public bool firstDoor = true;
    public GameObject bossObject;
    /// <summary>
    /// Takes the values "spikes", "guns", "moving" and "sneeze". tryNewDoor and damageBoss only
    /// open doors while it is "spikes" or "guns".
    /// </summary>
    public string currentStep = "spikes";
    public float doorTimer = 5f;

    /// <summary>
    /// Starts at 1000 and drops in steps of 50 in damageBoss, so the exact checks against 750, 500
    /// and 250 can be met.
    /// </summary>
    public float health = 1000f;
    /// <summary>
    /// Lane index from 0 to 2 used for laser obstacles and crates during a backward move.
    /// spawnCrate cycles it.
    /// </summary>
    public int randomMoveSpawnPos;
    /// <summary>
    /// Holds a snapshot of the player's position, so a volley flies at where the player was rather
    /// than following them.
    /// </summary>
    public Transform tempTransform;
    public bossLevelController parent;
    public Animator bossUI;

    public Vector3 target_pos;
    public float smoothTime = .3f;
    private Vector3 velocity = Vector3.zero;
    public ParticleSystem[] spitParticles;
    public GameObject[] Stars;

    /// <summary>
    /// Cleared by pauseBoss and hideBoss. The retry and reschedule methods check it, so clearing it
    /// ends their loops.
    /// </summary>
    public bool bossActive;

    /// <summary>
    /// True when no target door is open. It lets spawnNewTargetDoor and closeDoor skip closing a
    /// door.
    /// </summary>
    public bool doors_closed;
    public ParticleSystem[] uitlaten;

    /// <summary>
    /// Must run before the fight starts. It caches the player and UI references that FixedUpdate
    /// and the spawn methods read, places the boss, clears every pool and pending Invoke, then
    /// starts phase 1 at step 0 through nextStep.
    /// </summary>
    public void resetBoss()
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
        spawnTimer = 1.0f;
        // The boss is placed 20 units ahead, matching the distance set below, so the first
        // SmoothDamp starts with no jump.
        Vector3 new_pos = transform.position;
        new_pos.z = player_object.position.z + 20.0f;
        transform.position = new_pos;
        distance = 20.0f;
        health = 1000;
        bossActive = true;
        gameController.ggc.ll.boss1 = this;
        firstDoor = true;
        // At full health, 1000 / 1000 fills the bar completely.
        healthbar.fillAmount = health / 1000;
        bossUI.Play("defaultBoss", -1, 0f);
        moveForward_obj_trigger.enabled = false;
        bossObject.SetActive(true);
        faseParticles[0].SetActive(false);
        faseParticles[1].SetActive(false);
        faseParticles[2].SetActive(false);
        // The spawn methods skip pooled objects that are already active, so the pools are cleared
        // before nextStep starts spawning.
        resetObjects();
        CancelInvoke("retryGuns");
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");
        nextStep();
    }

    public void Update()
    {
        if (lookAtPlayer == true)
        {
            // Each target's y is replaced with the gun's own y, so the guns only turn about the
            // vertical axis. Slerp by 25 × deltaTime covers about 42% of the remaining turn per
            // frame at 60 fps.
            Vector3 targetPos = bt_pos.position;
            targetPos.y = gun_left.position.y;
            Quaternion targetRotation = Quaternion.LookRotation(targetPos - gun_left.position);
            gun_left.rotation = Quaternion.Slerp(gun_left.rotation, targetRotation, 25.0f * Time.deltaTime);
            Vector3 targetPos2 = bt_pos.position;
            targetPos2.y = gun_right.position.y;
            Quaternion targetRotation2 = Quaternion.LookRotation(targetPos2 - gun_right.position);
            gun_right.rotation = Quaternion.Slerp(gun_right.rotation, targetRotation2, 25.0f * Time.deltaTime);
        }
    }

    public void FixedUpdate()
    {
        if (fight_active == true)
        {
            // Example: with the player at z 100 and distance 20 the target z is 120. If
            // lastObject_pos is 116, then 115 <= 116 and the target moves to 126, keeping the boss
            // ahead of its last spawn.
            target_pos = transform.position;
            target_pos.z = player_object.position.z + distance;

            if(target_pos.z - 5 <= lastObject_pos)
            {
                target_pos.z += 6;
            }

            if (gameController.ggc.char_obj.pushback == false)
            {
                // While the player is pushed back the boss holds still. Otherwise SmoothDamp eases
                // it toward the target over about smoothTime seconds.
                transform.position = Vector3.SmoothDamp(transform.position, target_pos, ref velocity, smoothTime);
            }
        }
    }

    /// <summary>
    /// Eases distance from its current value to a target over the given seconds. "forward" and
    /// "reset" move to 20, "sneeze" to 25, and any other type to 40 with a random lane. Only "back"
    /// spawns objects on the way, and only "forward" advances fase_step when it ends.
    /// </summary>
    public IEnumerator moveBoss(string type, float seconds)
    {
        float newDistance = 20.0f;
        float tempDistance = distance;
        // currentStep becomes "moving" before closeDoor runs. closeDoor calls tryNewDoor, which
        // does nothing outside "spikes" and "guns", so no new door opens during the move.
        CancelInvoke("tryNewDoor");
        currentStep = "moving";
        closeDoor();
        StartCoroutine(showUitlaat());
        lastDistance = 0;
        objectDistance = 40;
        boss_anim.Play("spawn");
        shakeManager.Shake(0.3f, 0.2f);
        // Spawns during a backward move start at the boss's current z and move outward from there.
        newObjDistance = transform.position.z;
        if (type == "forward" || type == "reset")
        {
            newDistance = 20.0f;
        }
        else if(type == "sneeze")
        {
            newDistance = 25f;
        }
        else
        {
            randomMoveSpawnPos = Random.Range(0, 3);
            newDistance = 40f;
        }

        float t = 0f;
        while (t <= 1.0f)
        {
            // Uses unscaled time, so the move lasts the given seconds whatever timeScale is.
            // Example: 1.5 seconds at 60 fps adds about 0.011 to t per frame.
            t += Time.unscaledDeltaTime / seconds;
            // SmoothStep eases the start and end of the move. Lerp clamps t, so distance stops
            // exactly at newDistance.
            distance = Mathf.Lerp(tempDistance, newDistance, Mathf.SmoothStep(0f, 1f, t));
            // Example: t = 0.3 gives round(12) = 12, a crate point for a backward move.
            objectDistance = (int)Mathf.Round(Mathf.Lerp(0, 40, t));

            if (type == "back")
            {
                if (objectDistance == 4 || objectDistance == 12 || objectDistance == 20 || objectDistance == 28)
                {
                    // Several frames can round to the same integer. The lastDistance check makes
                    // sure each point spawns only once.
                    if (lastDistance != objectDistance)
                    {
                        lastDistance = objectDistance;
                        StartCoroutine(spawnLaserObstacle());
                    }
                }

                if (objectDistance == 8 || objectDistance == 16 || objectDistance == 24)
                {
                    if (lastDistance != objectDistance)
                    {
                        lastDistance = objectDistance;
                        StartCoroutine(spawnCrate());
                    }
                }
            }

            // When the move has finished or the player is being pushed back, the loop waits one
            // extra frame.
            if (t >= 1f || gameController.ggc.char_obj.pushback == true)
            {
                yield return 0;
            }
            yield return 0;
        }

        StartCoroutine(showUitlaat());
        if (type == "back")
        {
            // A backward move ends by placing the trigger object 10 units behind the boss and
            // enabling it. fase_step is not advanced here.
            Vector3 new_pos = moveForward_obj.position;
            new_pos.z = transform.position.z - 10f;
            moveForward_obj.position = new_pos;
            moveForward_obj_trigger.enabled = true;
        }
        else if (type == "forward")
        {
            // The forward move is how a sneeze step ends: it advances to the next step.
            fase_step += 1;
            nextStep();
        }
    }

    /// <summary>
    /// Closes the open door, pushes the boss to distance 25, and about 1.05 seconds after the
    /// sneeze animation starts, spawns spike tyres. Type 1 spawns a single tyre, 2 a double and any
    /// other value a triple. One second later it starts the forward move that advances fase_step.
    /// It does nothing if the boss is inactive.
    /// </summary>
    public IEnumerator sneezeAttack(int type)
    {
        CancelInvoke("tryNewDoor");
        if (bossActive == true)
        {
            currentStep = "sneeze";
            closeDoor();
            StartCoroutine(showUitlaat());
            StartCoroutine(moveBoss("sneeze", 0.5f));
            // moveBoss marks the step as moving; the sneeze stays the step until the move forward.
            currentStep = "sneeze";
            shakeManager.Shake(0.2f, 0.15f);
            gameController.ggc.sc.playSound(29);
            boss_anim.Play("sneeze", -1, 0f);
            yield return new WaitForSeconds(0.9f);
            gameController.ggc.sc.playSound(27);
            shakeManager.Shake(0.4f, 0.2f);
            yield return new WaitForSeconds(0.15f);
            StartCoroutine(showUitlaat());

            if (type == 1)
            {
                spawnSpikeTyre("single");
            }
            else if (type == 2)
            {
                spawnSpikeTyre("double");
            }
            else
            {
                spawnSpikeTyre("triple");
            }

            yield return new WaitForSeconds(1f);

            StartCoroutine(moveBoss("forward", 0.5f));
        }
    }

    /// <summary>
    /// Each variant uses fixed pool slots: single uses slot 0, double uses slots 1 and 2, and
    /// triple uses slots 3 to 5. Each tyre is placed 2 units beyond its lane's spawn point at
    /// height 0.74 and reset with resetPushTyre.
    /// </summary>
    public void spawnSpikeTyre(string type)
    {
        if (type == "single")
        {
            int rpos = Random.Range(0, 3);
            spitParticles[rpos].Play();
            spikeObjects[0].SetActive(true);
            Vector3 pos1 = spikeObjects[0].GetComponent<Transform>().position;
            pos1.z = obj_spawnpoints[rpos].position.z + 2f;
            pos1.y = 0.74f;
            pos1.x = obj_spawnpoints[rpos].position.x;
            spikeObjects[0].GetComponent<Transform>().position = pos1;
            spikeObjects[0].GetComponent<spikeTyre>().resetPushTyre();
        }
        else if (type == "double")
        {
            // Picks two of the three lanes. rpos 0 keeps the defaults 0 and 2, rpos 1 gives 1 and
            // 2, and rpos 2 gives 0 and 1.
            int rpos = Random.Range(0, 3);
            int rpos2 = 0;
            int rpos3 = 2;

            if (rpos == 1)
            {
                rpos2 = 1;
                rpos3 = 2;
            }
            else if (rpos == 2)
            {
                rpos2 = 0;
                rpos3 = 1;
            }

            spitParticles[rpos2].Play();

            spikeObjects[1].SetActive(true);
            Vector3 pos1 = spikeObjects[1].GetComponent<Transform>().position;
            pos1.z = obj_spawnpoints[rpos2].position.z + 2f;
            pos1.y = 0.74f;
            pos1.x = obj_spawnpoints[rpos2].position.x;
            spikeObjects[1].GetComponent<Transform>().position = pos1;
            spikeObjects[1].GetComponent<spikeTyre>().resetPushTyre();

            spitParticles[rpos3].Play();

            spikeObjects[2].SetActive(true);
            Vector3 pos2 = spikeObjects[2].GetComponent<Transform>().position;
            pos2.z = obj_spawnpoints[rpos3].position.z + 2f;
            pos2.y = 0.74f;
            pos2.x = obj_spawnpoints[rpos3].position.x;
            spikeObjects[2].GetComponent<Transform>().position = pos2;
            spikeObjects[2].GetComponent<spikeTyre>().resetPushTyre();
            cleanObjects();
        }
        else if (type == "triple")
        {
            spitParticles[0].Play();
            spikeObjects[3].SetActive(true);
            Vector3 pos1 = spikeObjects[3].GetComponent<Transform>().position;
            pos1.z = obj_spawnpoints[0].position.z + 2f;
            pos1.y = 0.74f;
            pos1.x = obj_spawnpoints[0].position.x;
            spikeObjects[3].GetComponent<Transform>().position = pos1;
            spikeObjects[3].GetComponent<spikeTyre>().resetPushTyre();

            spitParticles[1].Play();

            spikeObjects[4].SetActive(true);
            Vector3 pos2 = spikeObjects[4].GetComponent<Transform>().position;
            pos2.z = obj_spawnpoints[1].position.z + 2f;
            pos2.y = 0.74f;
            pos2.x = obj_spawnpoints[1].position.x;
            spikeObjects[4].GetComponent<Transform>().position = pos2;
            spikeObjects[4].GetComponent<spikeTyre>().resetPushTyre();

            spitParticles[2].Play();

            spikeObjects[5].SetActive(true);
            Vector3 pos3 = spikeObjects[5].GetComponent<Transform>().position;
            pos3.z = obj_spawnpoints[2].position.z + 2f;
            pos3.y = 0.74f;
            pos3.x = obj_spawnpoints[2].position.x;
            spikeObjects[5].GetComponent<Transform>().position = pos3;
            spikeObjects[5].GetComponent<spikeTyre>().resetPushTyre();
        }

        // Records lane 0's spawn z as the last spawn position, which FixedUpdate and spawnObstacle
        // use for spacing.
        lastObject_pos = obj_spawnpoints[0].position.z;
        cleanObjects();
    }

    public void tryNewSpike(string type)
    {
        spawnSpikeTyre(type);
    }

    /// <summary>
    /// Runs one aiming round. Each volley tracks the live player for delay seconds, freezes the
    /// player's position into tempTransform, waits 0.5 seconds and fires both guns at that point.
    /// It then either ends the gun step or schedules retryGuns.
    /// </summary>
    public IEnumerator setupGuns()
    {
        if (bossActive == true)
        {
            // The round only runs once the boss is past z 30 and the player is not pushed back.
            // Otherwise bullets_shot does not change and the round is retried every second.
            if (transform.position.z > 30.0f && gameController.ggc.char_obj.pushback == false)
            {
                bt_pos = player_object;
                delayed = true;
                lookAtPlayer = true;
                yield return new WaitForSeconds(delay);
                tempTransform.position = player_object.position;
                bt_pos = tempTransform;
                yield return new WaitForSeconds(0.5f);
                // Each two-gun volley adds 2 to bullets_shot, so a full round adds 6. Example:
                // with max 10, the first round reaches 6 and the second reaches 12, which ends the
                // step.
                shootLasers(tempTransform, 2);
                bt_pos = player_object;
                yield return new WaitForSeconds(delay);

                tempTransform.position = player_object.position;
                bt_pos = tempTransform;
                yield return new WaitForSeconds(0.5f);
                shootLasers(tempTransform, 2);
                bt_pos = player_object;
                yield return new WaitForSeconds(delay);

                tempTransform.position = player_object.position;
                bt_pos = tempTransform;
                yield return new WaitForSeconds(0.5f);
                shootLasers(tempTransform, 2);
                bt_pos = player_object;
            }

            if (bullets_shot >= max_bullets)
            {
                lookAtPlayer = false;
                fase_step += 1;
                // The gun step also spawns obstacles through startGuns, so that chain is stopped
                // here before moving on.
                CancelInvoke("spawnNewObstacle");
                nextStep();
            }
            else
            {
                Invoke("retryGuns", 1);
            }
        }
    }

    public void retryGuns()
    {
        if (bossActive == true)
        {
            // Cancels any pending retry first, so only one setupGuns chain runs at a time.
            CancelInvoke("retryGuns");
            StartCoroutine(setupGuns());
        }
    }

    /// <summary>
    /// Fires pooled lasers from the gun spawn points at target. amount 1 fires one laser from the
    /// gun chosen by tid. Any other amount fires two lasers, one from each gun, using two
    /// consecutive pool slots.
    /// </summary>
    public void shootLasers(Transform target, int amount)
    {
        if (amount == 1)
        {
            // Example: with 12 bullets and lid at 11, the increment gives 12, which wraps to slot
            // 0.
            lid += 1;
            if (lid >= bullets.Length)
            {
                lid = 0;
            }

            if (tid == 0)
            {
                bullets[lid].SetActive(true);
                bullets[lid].GetComponent<TrailRenderer>().Clear();
                bullets[lid].GetComponent<enemyLaserController>().spawnLaser(bullet_spawnpoints[0], target);
                blaster_left.Play("flashEnemy");
                tid = 1;
            }
            else
            {
                bullets[lid].SetActive(true);
                bullets[lid].GetComponent<TrailRenderer>().Clear();
                bullets[lid].GetComponent<enemyLaserController>().spawnLaser(bullet_spawnpoints[1], target);
                blaster_right.Play("flashEnemy");
                tid = 0;
            }

            bullets_shot += 1;
            gameController.ggc.sc.playSound(0);
            shakeManager.Shake(0.05f, 0.05f);
        }
        else
        {
            lid += 1;
            if (lid >= bullets.Length)
            {
                lid = 0;
            }
            blaster_left.Play("flashEnemy");
            blaster_right.Play("flashEnemy");
            bullets[lid].SetActive(true);
            bullets[lid].GetComponent<TrailRenderer>().Clear();
            bullets[lid].GetComponent<enemyLaserController>().spawnLaser(bullet_spawnpoints[0], target);
            gameController.ggc.sc.playSound(0);
            lid += 1;
            if (lid >= bullets.Length)
            {
                lid = 0;
            }
            bullets[lid].SetActive(true);
            bullets[lid].GetComponent<TrailRenderer>().Clear();
            bullets[lid].GetComponent<enemyLaserController>().spawnLaser(bullet_spawnpoints[1], target);
            shakeManager.Shake(0.05f, 0.05f);
            gameController.ggc.sc.playSound(0);
            bullets_shot += 2;
        }
    }

    /// <summary>
    /// Spawns one obstacle in a random lane and then reschedules itself through Invoke, retries at
    /// once, or ends the obstacle step. Nothing spawns while the boss is at z 30 or less or the
    /// player is pushed back.
    /// </summary>
    public IEnumerator spawnObstacle()
    {
        int spawnPoint = Random.Range(0, 3);
        if (gameController.ggc.char_obj.pushback == false)
        {
            if (transform.position.z > 30.0f)
            {
                // Limits the pool slots that can be picked: 10 in phase 1, 20 in phase 2 and 30 in
                // phase 3, and 20 during a gun step. In phase 4 the whole pool is used unless the
                // step is guns.
                int range = obstacles.Length;
                if (boss_fase == 1)
                {
                    range = 10;
                }
                else if (boss_fase == 2) 
                {
                    range = 20;
                }
                else if (boss_fase == 3)
                {
                    range = 30;
                }

                if(currentStep == "guns")
                {
                    range = 20;
                }
                int ro = Random.Range(0, range);
                CancelInvoke("spawnLaserObstacle");
                float newPos = obj_spawnpoints[spawnPoint].position.z;
                // Spawns only if this lane's z is at least 4 units beyond the last spawn.
                // Otherwise it tries again after spawnTimer.
                if (newPos - lastObject_pos >= 4f)
                {
                    // If the picked obstacle is already in use or the lane has the open door's
                    // index, a new pick is made at once.
                    if (!obstacles[ro].activeSelf && spawnPoint != activeDoor)
                    {
                        if (boss_anim.GetCurrentAnimatorStateInfo(0).nameHash == -178524345)
                        {
                            boss_anim.Play("spawn", -1, 0f);
                        }
                        StartCoroutine(showUitlaat());
                        shakeManager.Shake(0.1f, 0.1f);
                        Vector3 pos = obstacles[ro].GetComponent<Transform>().position;
                        pos.z = obj_spawnpoints[spawnPoint].position.z;
                        pos.x = obj_spawnpoints[spawnPoint].position.x;
                        obstacles[ro].GetComponent<Transform>().position = pos;
                        obstacles[ro].SetActive(true);
                        lastObject_pos = obj_spawnpoints[spawnPoint].position.z;
                        gameController.ggc.pc.spawnObject(obj_spawnpoints[spawnPoint].position);
                        gameController.ggc.sc.playSound(28);
                        // Only obstacles from slot 25 up that spawn in the middle lane get a
                        // random spawn animation.
                        if (spawnPoint == 1 && ro >= 25)
                        {
                            int rn = Random.Range(0, 4);
                            if (rn == 0)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_big";
                            }
                            else if (rn == 1)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_big_loop";
                            }
                            else if (rn == 2)
                            {
                                obstacles[ro].GetComponent<animController>().type = "spawn_right";
                            }
                            else if (rn == 3)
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
                        obstacles_spawned += 1;

                        // Only an obstacle step ends here. During a gun step obstacles keep coming
                        // until setupGuns cancels spawnNewObstacle.
                        if (obstacles_spawned >= max_obstacles && currentStep == "spikes")
                        {
                            yield return new WaitForSeconds(0.5f);
                            fase_step += 1;
                            nextStep();
                        }
                        else
                        {
                            Invoke("spawnNewObstacle", spawnTimer);
                        }
                    }
                    else
                    {
                        tryNewObstacle("default");
                    }
                }
                else
                {
                    Invoke("spawnNewObstacle", spawnTimer);
                }
                yield break;
            }

        }
        // Reached while the player is being pushed back or the boss is not yet 30 units along z;
        // every path inside the block above reschedules itself.
        Invoke("spawnNewObstacle", spawnTimer);
    }

    /// <summary>
    /// Places a laser obstacle at newObjDistance in lane randomMoveSpawnPos, then moves the cursor
    /// on by 4, so repeated calls during a backward move line up 4 units apart along z. If the
    /// picked obstacle is busy, it retries through tryNewObstacle.
    /// </summary>
    public IEnumerator spawnLaserObstacle()
    {
        int ro = Random.Range(0, moveObstacles.Length);
        if (!moveObstacles[ro].activeSelf)
        {
            yield return new WaitForSeconds(0.25f);
            boss_anim.Play("spawn", -1, 0f);
            StartCoroutine(showUitlaat());
            Vector3 pos = moveObstacles[ro].GetComponent<Transform>().position;
            pos.z = newObjDistance;
            pos.x = obj_spawnpoints[randomMoveSpawnPos].position.x;
            moveObstacles[ro].GetComponent<Transform>().position = pos;
            moveObstacles[ro].SetActive(true);
            gameController.ggc.pc.spawnObject(moveObstacles[ro].GetComponent<Transform>().position);
            gameController.ggc.sc.playSound(28);
            lastObject_pos = newObjDistance;
            shakeManager.Shake(0.1f, 0.1f);
            newObjDistance += 4f;

            if(randomMoveSpawnPos == 1)
            {
                // The middle lane gets a random spawn animation; Random.Range(0,4) gives 0 to 3,
                // so the last branch is never taken.
                int rn = Random.Range(0, 4);
                if (rn == 0)
                {
                    moveObstacles[ro].GetComponent<animController>().type = "spawn_big";
                }
                else if (rn == 1)
                {
                    moveObstacles[ro].GetComponent<animController>().type = "spawn_big_loop";
                }
                else if (rn == 2)
                {
                    moveObstacles[ro].GetComponent<animController>().type = "spawn_right";
                }
                else if (rn == 3)
                {
                    moveObstacles[ro].GetComponent<animController>().type = "spawn_left";
                }
                else
                {
                    moveObstacles[ro].GetComponent<animController>().type = "spawn_small";
                }
                moveObstacles[ro].GetComponent<animController>().resetAnim();
            }
            else
            {
                // Outside the middle lane the small spawn animation is always used.
                moveObstacles[ro].GetComponent<animController>().type = "spawn_small";
                moveObstacles[ro].GetComponent<animController>().resetAnim();
            }


            cleanObjects();
        }
        else
        {
            tryNewObstacle("laser");
        }
    }

    /// <summary>
    /// Any type other than "default" starts the laser spawner. Nothing happens once the boss is
    /// inactive, which ends the retry loops.
    /// </summary>
    public void tryNewObstacle(string type)
    {
        if (bossActive == true)
        {
            if (type == "default")
            {
                StartCoroutine(spawnObstacle());
            }
            else
            {
                StartCoroutine(spawnLaserObstacle());
            }
        }
    }

    /// <summary>
    /// This is the target of the spawnNewObstacle Invoke calls. Cancelling first stops two spawn
    /// chains from running side by side.
    /// </summary>
    public void spawnNewObstacle()
    {
        if (bossActive == true)
        {
            CancelInvoke("spawnNewObstacle");
            StartCoroutine(spawnObstacle());
        }
    }

    /// <summary>
    /// Cancels every pending Invoke first, so timers from the previous step cannot fire during the
    /// new one. fase_step is advanced by spawnObstacle for obstacle steps, setupGuns for gun steps
    /// and the forward move after a sneeze. Backward moves do not advance it here.
    /// </summary>
    public void nextStep()
    {
        CancelInvoke("retryGuns");
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");

        if (boss_fase == 1)
        {
            if (fase_step == 0)
            {
                // Phase 1 alternates 8 obstacles with a backward move.
                startObstacleSpawn(8);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 2)
            {
                // The last step of each list resets to 0 and calls nextStep again, so the phase
                // loops.
                fase_step = 0;
                nextStep();
            }
        }
        else if (boss_fase == 2)
        {
            if (fase_step == 0)
            {
                // Phase 2 runs 8 obstacles, a single spike tyre, a backward move and a double
                // spike tyre.
                startObstacleSpawn(8);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(sneezeAttack(1));
            }
            else if (fase_step == 2)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 3)
            {
                StartCoroutine(sneezeAttack(2));
            }
            else if (fase_step == 4)
            {
                fase_step = 0;
                nextStep();
            }
        }
        else if (boss_fase == 3)
        {
            if (fase_step == 0)
            {
                // Phase 3 runs a double sneeze, 6 bullets, a backward move, 10 obstacles, and then
                // the sneeze, guns and backward move again.
                StartCoroutine(sneezeAttack(2));
            }
            else if(fase_step == 1)
            {
                startGuns(6);
            }
            else if(fase_step == 2)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 3)
            {
                startObstacleSpawn(10);
            }
            else if (fase_step == 4)
            {
                StartCoroutine(sneezeAttack(2));
            }
            else if (fase_step == 5)
            {
                startGuns(6);
            }
            else if (fase_step == 6)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 7)
            {
                fase_step = 0;
                nextStep();
            }
        }

        else if (boss_fase == 4)
        {
            if (fase_step == 0)
            {
                // Phase 4 runs guns, sneezes and obstacle steps in a nine-step list before
                // looping.
                startGuns(10);
            }
            else if (fase_step == 1)
            {
                StartCoroutine(sneezeAttack(2));
            }
            else if (fase_step == 2)
            {
                startObstacleSpawn(12);
            }
            else if (fase_step == 3)
            {
                StartCoroutine(sneezeAttack(3));
            }
            else if (fase_step == 4)
            {
                startGuns(8);
            }
            else if (fase_step == 5)
            {
                StartCoroutine(moveBoss("back", 1.5f));
            }
            else if (fase_step == 6)
            {
                StartCoroutine(sneezeAttack(3));
            }
            else if (fase_step == 7)
            {
                StartCoroutine(sneezeAttack(2));
            }
            else if (fase_step == 8)
            {
                startObstacleSpawn(12);
            }
            else if (fase_step == 9)
            {
                fase_step = 0;
                nextStep();
            }
        }
    }

    /// <summary>
    /// Starts a gun step. It resets both counters, opens a door, starts obstacle spawning and runs
    /// the first aiming round. The step ends when setupGuns counts max bullets.
    /// </summary>
    public void startGuns(int max)
    {
        bullets_shot = 0;
        obstacles_spawned = 0;
        max_bullets = max;
        currentStep = "guns";
        // Marking the doors closed stops spawnNewTargetDoor from trying to close the previous door
        // before it opens a new one.
        doors_closed = true;
        StartCoroutine(spawnNewTargetDoor());
        shoot_timeout = 1f;
        delay = 1.5f;
        Invoke("spawnNewObstacle", spawnTimer);
        delayed = false;
        StartCoroutine(setupGuns());
    }

    /// <summary>
    /// Starts an obstacle step that ends when spawnObstacle has placed max obstacles while the step
    /// is still "spikes".
    /// </summary>
    public void startObstacleSpawn(int max)
    {
        bullets_shot = 0;
        obstacles_spawned = 0;
        max_obstacles = max;
        currentStep = "spikes";
        doors_closed = true;
        StartCoroutine(spawnNewTargetDoor());
        Invoke("spawnNewObstacle", spawnTimer);
    }

    /// <summary>
    /// Spawns a random pickup at spawn point nmb. If the picked pickup is already active, nothing
    /// spawns and no retry is made.
    /// </summary>
    public void spawnPickup(int nmb)
    {
        int rpos = Random.Range(0, pickups.Length);
        if (!pickups[rpos].activeSelf)
        {
            pickups[rpos].SetActive(true);
            StartCoroutine(showUitlaat());
            shakeManager.Shake(0.2f, 0.2f);
            Vector3 pos1 = pickups[rpos].GetComponent<Transform>().position;
            pos1.z = obj_spawnpoints[nmb].position.z;
            pos1.x = obj_spawnpoints[nmb].position.x;
            pickups[rpos].GetComponent<Transform>().position = pos1;

            gameController.ggc.pc.spawnObject(obj_spawnpoints[nmb].position);
            gameController.ggc.sc.playSound(28);
            cleanObjects();
        }
    }

    /// <summary>
    /// Maps the threshold health to a star: 750 gives star 0, 500 star 1 and 250 star 2. Any other
    /// value falls back to star 0.
    /// </summary>
    public void spawnStar(int health, int nmb)
    {
        int star_nmb = 0;
        if (health == 750)
        {
            star_nmb = 0;
        }else if(health == 500)
        {
            star_nmb = 1;
        }
        else if (health == 250)
        {
            star_nmb = 2;
        }

        StartCoroutine(showUitlaat());
        boss_anim.Play("spawn", -1, 0f);
        shakeManager.Shake(0.2f, 0.2f);
        Vector3 pos1 = Stars[star_nmb].GetComponent<Transform>().position;
        pos1.x = obj_spawnpoints[nmb].position.x;
        pos1.z = obj_spawnpoints[nmb].position.z;
        Stars[star_nmb].GetComponent<Transform>().position = pos1;
        Stars[star_nmb].SetActive(true);

        gameController.ggc.pc.spawnObject(obj_spawnpoints[nmb].position);
        gameController.ggc.sc.playSound(28);
        cleanObjects();
    }

    /// <summary>
    /// Places a crate at newObjDistance and moves on to the next lane. Example: with
    /// randomMoveSpawnPos at 2, the crate goes in lane 2 and the next one in lane 0. Crates share
    /// the z cursor with laser obstacles, so the two interleave 4 units apart.
    /// </summary>
    public IEnumerator spawnCrate()
    {
        int rp = Random.Range(0, crate_pickups.Length);
        if (!crate_pickups[rp].activeSelf)
        {
            yield return new WaitForSeconds(0.25f);
            StartCoroutine(showUitlaat());
            boss_anim.Play("spawn", -1, 0f);
            shakeManager.Shake(0.1f, 0.1f);
            crate_pickups[rp].SetActive(true);
            Vector3 pos = crate_pickups[rp].GetComponent<Transform>().position;
            pos.x = obj_spawnpoints[randomMoveSpawnPos].position.x;
            pos.z = newObjDistance;
            crate_pickups[rp].GetComponent<Transform>().position = pos;
            gameController.ggc.pc.spawnObject(crate_pickups[rp].GetComponent<Transform>().position);
            gameController.ggc.sc.playSound(28);
            randomMoveSpawnPos++;

            if (randomMoveSpawnPos > 2)
            {
                randomMoveSpawnPos = 0;
            }

            lastObject_pos = newObjDistance;
            newObjDistance += 4;
            cleanObjects();
        }
        else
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
    /// Deactivates any pooled object more than cleanDistance behind the player. Example: with the
    /// player at z 110, an object at z 106 is 4 behind, which exceeds 3, so it is hidden.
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
            if (crate_pickups[i].activeSelf == true)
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
            if (obstacles[i].activeSelf == true)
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
            if (moveObstacles[i].activeSelf == true)
            {
                dist = player_object.position.z - moveObstacles[i].GetComponent<Transform>().position.z;
                if (dist > cleanDistance)
                {
                    moveObstacles[i].SetActive(false);
                }
            }
        }

        // Spikes, pickups and stars are checked whether or not they are active. The crates,
        // obstacles and laser obstacles are only checked when active.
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
    }

    /// <summary>
    /// Deactivates every pooled object so the activeSelf checks in the spawn methods treat all of
    /// them as free.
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
    }

    /// <summary>
    /// Applies one hit of 50. At a threshold it stops the current step, moves to the next phase and
    /// spawns a star. Otherwise it spawns a pickup. At zero health it plays the death sequence.
    /// During obstacle and gun steps it reopens a door 0.3 seconds later.
    /// </summary>
    public IEnumerator damageBoss()
    {
        health -= 50;
        // Example: 950 health fills 0.95 of the bar.
        healthbar.fillAmount = health / 1000;
        shakeManager.Shake(0.3f, 0.2f);
        bossHit_anim.Play("hit", -1, 0f);
        bossUI.Play("popBoss", -1, 0f);
        if (currentStep != "sneeze")
        {
            // Random.Range with ints excludes the upper bound, so this plays one of hit1 to hit4.
            boss_anim.Play("hit" + Random.Range(1, 5), -1, 0f);
        }
        // The hit door is captured before nextStep runs, because nextStep can start
        // spawnNewTargetDoor, which changes activeDoor at once.
        int star_boss = activeDoor;

        // Five hits of 50 take 1000 to exactly 750, so each threshold is met by one hit.
        if (health == 750)
        {
            boss_fase = 2;
            fase_step = 0;
            // killBoss stops the current step's coroutines and timers before nextStep starts step
            // 0 of the new phase.
            killBoss();
            nextStep();
            faseParticles[0].SetActive(true);
            explosions[0].Play();
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);
        }
        else if (health == 500)
        {
            boss_fase = 3;
            fase_step = 0;
            killBoss();
            nextStep();
            shakeManager.Shake(0.3f, 0.2f);
            faseParticles[1].SetActive(true);
            explosions[1].Play();
            gameController.ggc.sc.playSound(30);
        }
        else if (health == 250)
        {
            boss_fase = 4;
            fase_step = 0;
            killBoss();
            nextStep();
            faseParticles[2].SetActive(true);
            explosions[2].Play();
            shakeManager.Shake(0.3f, 0.2f);
            gameController.ggc.sc.playSound(30);
        }
        else
        {
            gameController.ggc.sc.playSound(31);
        }
        // Plays each explosion 0.1 seconds apart, adding 750 score each, with 1500 more on the
        // last one. Example: three explosions give 3 × 750 + 1500 = 3750.
        if (health <= 0)
        {
            killBoss();
            int i = 0;
            while (i < explosions.Length)
            {
                explosions[i].Play();
                gameController.ggc.increaseScore(750, explosions[i].transform, "score");
                gameController.ggc.sc.playSound(11);
                shakeManager.Shake(0.3f, 0.2f);

                if (i >= explosions.Length - 1)
                {
                    gameController.ggc.increaseScore(1500, explosions[i].transform, "score");
                    gameController.ggc.sc.playSound(30);
                    yield return new WaitForSeconds(0.2f);
                    gameController.ggc.char_obj.setUIStats();
                    StartCoroutine(gameController.ggc.char_obj.takeScreenShot("boss"));
                    shakeManager.Shake(0.5f, 0.5f);
                    StartCoroutine(hideBoss());
                }
                yield return new WaitForSeconds(0.1f);
                i++;
            }
        }
        else
        {
            if (health == 750 || health == 500 || health == 250)
            {
                spawnStar((int)health, star_boss);
            }
            else
            {
                spawnPickup(star_boss);
            }

            // A hit during an obstacle or gun step leads to a new door opening after a short
            // pause.
            if (currentStep == "spikes" || currentStep == "guns")
            {
                yield return new WaitForSeconds(0.3f);
                tryNewDoor();
            }
        }
    }

    /// <summary>
    /// Clearing bossActive first makes any pending retries stop. The pools are cleared, the boss is
    /// hidden after 0.125 seconds, and the finish is shown 0.25 seconds later.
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
    /// Stops coroutines and cancels Invokes but leaves bossActive set, so nextStep can start the
    /// next phase right away.
    /// </summary>
    public void killBoss()
    {
        StopAllCoroutines(); //stop the current step
        CancelInvoke("retryGuns");
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");
    }

    /// <summary>
    /// Like killBoss, but it also clears bossActive so no retry can restart anything. It closes the
    /// open door during obstacle and gun steps.
    /// </summary>
    public void pauseBoss()
    {
        bossActive = false;
        StopAllCoroutines();
        CancelInvoke("retryGuns");
        CancelInvoke("spawnCrate");
        CancelInvoke("spawnLaserObstacle");
        CancelInvoke("spawnNewObstacle");
        CancelInvoke("spawnPickup");
        CancelInvoke("tryNewDoor");

        if (currentStep == "spikes" || currentStep == "guns")
        {
            closeDoor();
        }
    }

    /// <summary>
    /// Clears the pools and the spacing state, waits 3.5 seconds, then restarts the current phase.
    /// Phase 3 resumes at step 3 (10 obstacles) and the other phases at step 0.
    /// </summary>
    public IEnumerator resumeBoss()
    {
        resetObjects();
        lastObject_pos = 0;
        distance = 20;
        if(boss_fase != 3)
        {
            fase_step = 0;
        }
        else
        {
            fase_step = 3;
        }
        moveForward_obj_trigger.enabled = false;
        yield return new WaitForSeconds(3.5f);
        bossActive = true;
        doors_closed = true;
        // Lanes are 0 to 2, so an activeDoor of 5 blocks no lane in spawnObstacle until a door
        // opens.
        activeDoor = 5;
        nextStep();
    }

    /// <summary>
    /// Opens a random target door once the boss is past z 30, or waits doorTimer and tries again.
    /// Picking the door that is already open leads to an immediate reroll through tryNewDoor.
    /// </summary>
    public IEnumerator spawnNewTargetDoor()
    {
        int rd = Random.Range(0, targetDoors.Length);
        if (transform.position.z > 30.0f)
        {
            if (rd != activeDoor)
            {
                // If another door is open, it is closed first and the new door opens 0.5 seconds
                // later. No closing happens on the first door of a fight.
                if (doors_closed == false && targetDoors[activeDoor].active == true && firstDoor == false)
                {
                    targetDoors[activeDoor].closeDoor();
                    yield return new WaitForSeconds(0.5f);
                }

                targetDoors[rd].spawnTarget();
                gameController.ggc.sc.playSound(32);
                doors_closed = false;
                activeDoor = rd;
                firstDoor = false;
                // Doors rotate every doorTimer seconds until the step changes or a pending
                // tryNewDoor is cancelled.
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
    /// Cancels the pending door rotation and, if a door is open, closes it and calls tryNewDoor.
    /// That call only opens a new door during obstacle and gun steps.
    /// </summary>
    public void closeDoor()
    {
        CancelInvoke("tryNewDoor");
        if (doors_closed == false && targetDoors[activeDoor].active == true)
        {
            targetDoors[activeDoor].closeDoor();
            targetDoors[activeDoor].active = true;
            doors_closed = true;
            tryNewDoor();
        }
    }

    /// <summary>
    /// Only opens doors while the boss is active and the step is "spikes" or "guns". Cancelling
    /// first leaves one rotation chain.
    /// </summary>
    public void tryNewDoor()
    {
        if (bossActive == true)
        {
            if (currentStep == "spikes" || currentStep == "guns")
            {
                CancelInvoke("tryNewDoor");
                StartCoroutine(spawnNewTargetDoor());
            }
        }
    }

    /// <summary>
    /// Plays the particle systems in pairs with 0.25 seconds between pairs. Example: five systems
    /// play as 0 and 1, a wait, 2 and 3, a wait, then 4.
    /// </summary>
    public IEnumerator showUitlaat()
    {
        int cooldown = 0;
        for (int i = 0; i < uitlaten.Length; i++)
        {
            cooldown++;
            uitlaten[i].Play();

            if (cooldown == 2)
            {
                yield return new WaitForSeconds(0.25f);
                cooldown = 0;
            }
        }
    }
}
