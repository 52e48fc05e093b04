/*
 * Drives a turret that turns toward its current aim point and fires volleys of pooled lasers.
 * startTurret arms it. Update then rotates the base every frame and starts a shootTurret volley
 * whenever the shoot_timeout countdown reaches zero. Each volley re-aims through the targets array
 * and fires through shootLasers. hitTurret takes health, pauses firing and schedules
 * resumeShooting; at zero health destroyTurret removes the turret and adds score. All of these
 * share the delayed flag, and the countdown stops while it is true.
 */
using UnityEngine;
using System.Collections;

public class turretController : MonoBehaviour {
		public int     		health = 100;			//health
		public Transform	player_object;		//object to follow (player)
  public Transform turret_base;
		public bool 		  lookAtPlayer;			//follow player ?
		public bool 		  turretActive;		  //turret active ?
    public string turretType = "single";
    public GameObject turretObj;
    public Animator turret_hit;
    public Animation turretAnim;
    public GameObject[] lasers;
    public int lid;
    public float fire_rate = 0.01f;
    public float shoot_timeout = 0;
    public Transform spawmpoint_left;
    public Animator blaster_left;
    public Transform spawmpoint_right;
    public Animator blaster_right;
    public int max_bullets = 6;
    public Transform target1, target2;
    public Transform[] targets;
    public int tid;
    public float delay = 1.5f;
    public int bullets_shot;
    public bool delayed;

  void Update()
  {
    if (lookAtPlayer == true)
    {
                // Copying the base's height into the aim point keeps the rotation horizontal. The
                // Slerp factor 25*deltaTime is about 0.42 at 60 frames per second, and when it
                // reaches 1 or more the turn completes in that frame.
                Vector3 targetDir = player_object.position;
                targetDir.y = turret_base.position.y;
                Quaternion q = Quaternion.LookRotation(targetDir - turret_base.position);
                this.turret_base.rotation = Quaternion.Slerp(turret_base.rotation, q, 25 * Time.deltaTime);
      if (delayed == false && this.health > 0 )
      {
                    // The countdown drops by fire_rate per frame, not per second, so from 1 at
                    // 0.01 it takes about 100 frames. Floats rarely land on exactly 0, so a
                    // negative value is set to 0 on one frame and the volley starts on the next.
                    if (this.shoot_timeout > 0)
                    {
                        this.shoot_timeout-= this.fire_rate;
                    } else if (this.shoot_timeout == 0)
                    {
                        shoot_timeout = 1;
                        StartCoroutine(this.shootTurret());
                    }
                    else
        this.shoot_timeout = 0;
      }
     
    }
  }
  public IEnumerator shootTurret()
  {
    // delayed stays true for the whole volley and is cleared at the end only if the turret is
    // still active, so a stopped turret does not resume counting.
    delayed = true;
    if (health > 0)
    {
      if (this.turretType == "single")
      {
        // Reassigning player_object makes Update turn the base toward each target during the wait
        // before that shot. With the default 1.5 s delay, a full single or double volley lasts 4.8
        // s.
        player_object = targets[0];
        yield return new WaitForSeconds(delay);
        shootLasers(targets[0], 1);
        yield return new WaitForSeconds(0.1f);
        player_object = targets[1];
        yield return new WaitForSeconds(delay);
        shootLasers(targets[1], 1);
        yield return new WaitForSeconds(0.1f);
        player_object = targets[2];
        yield return new WaitForSeconds(delay);
        shootLasers(targets[2], 1);
        yield return new WaitForSeconds(0.1f);
      }
      else if (this.turretType == "double")
      {
        player_object = targets[0];
        yield return new WaitForSeconds(delay);
        shootLasers(targets[0], 2);
        yield return new WaitForSeconds(0.1f);
        player_object = targets[1];
        yield return new WaitForSeconds(delay);
        shootLasers(targets[1], 2);
        yield return new WaitForSeconds(0.1f);
        player_object = targets[2];
        yield return new WaitForSeconds(delay);
        shootLasers(targets[2], 2);
        yield return new WaitForSeconds(0.1f);
      }
      else
      {
        player_object = targets[1];
        shootLasers(targets[0], 1);
        shootLasers(targets[1], 1);
        shootLasers(targets[2], 1);
        yield return new WaitForSeconds(delay);
      }
      if (this.turretActive == true)
        delayed = false;
    }
  }
  private void shootLasers(Transform target, int amount)
  {
    if (this.turretActive == true)
    {
      if (amount == 1)
      {
        // lid advances before it is used, so starting from 0 the first laser taken is lasers[1].
        // tid alternates single shots between the left and right spawn points.
        lid++;
        if (lid >= this.lasers.Length)
        {
          lid = 0;
        }
        if (this.tid == 0)
        {
          turretAnim.Play("shoot_left");
          this.lasers[lid].SetActive(true);
          this.lasers[lid].GetComponent<TrailRenderer>().Clear();
          this.lasers[lid].GetComponent<enemyLaserController>().spawnLaser(this.spawmpoint_left, target);
          blaster_left.Play("flashEnemy");
          this.tid = 1;
        }
        else
        {
          turretAnim.Play("shoot_right");
          this.lasers[lid].SetActive(true);
          this.lasers[lid].GetComponent<TrailRenderer>().Clear();
          this.lasers[lid].GetComponent<enemyLaserController>().spawnLaser(this.spawmpoint_right, target);
          blaster_right.Play("flashEnemy");
          tid = 0;
        }
        bullets_shot++;
        shakeManager.Shake(0.15f, 0.2f);
      }
      else
      {
        lid++;
        if (lid >= this.lasers.Length)
        {
          lid = 0;
        }

        turretAnim.Play("shoot");
        blaster_left.Play("flashEnemy");
        blaster_right.Play("flashEnemy");
        this.lasers[lid].SetActive(true);
        this.lasers[lid].GetComponent<TrailRenderer>().Clear();
        this.lasers[lid].GetComponent<enemyLaserController>().spawnLaser(this.spawmpoint_left, target);
        lid++;
        if (lid >= this.lasers.Length)
        {
          lid = 0;
        }
        this.lasers[lid].SetActive(true);
        this.lasers[lid].GetComponent<TrailRenderer>().Clear();
        this.lasers[lid].GetComponent<enemyLaserController>().spawnLaser(this.spawmpoint_right, target);
        shakeManager.Shake(0.15f, 0.2f);
        bullets_shot += 2;
      }
    }
    // This is checked even when the turret is inactive, so a volley still running after the game
    // ends stops the turret at its next shot.
    if (gameController.ggc.char_obj.gameActive == false)
    {
      stopTurret();
    }
  }
  private void resumeShooting()
  {
    // Runs delay seconds after a hit. A turret that was stopped or destroyed in the meantime stays
    // paused; otherwise this call also cancels any calls still pending from earlier hits.
    if (turretActive == true && health > 0)
    {
      CancelInvoke("resumeShooting");
      bullets_shot = 0;

      delayed = false;
    }
  }
  //turret is activated, set to track player
  public void startTurret()
  {
    if (this.health > 0)
    {
      // Aim goes back to the player's strafe object because volleys leave player_object on one of
      // the targets. A shoot_timeout of 0 makes the first volley start on the next Update.
      player_object = gameController.ggc.char_obj.playerStrafeObject;
      CancelInvoke("resumeShooting");
      shoot_timeout = 0;
      this.lookAtPlayer = true;
      this.delayed = false;
      this.turretActive = true;
      for (int i = 0; i < this.lasers.Length; i++)
      {
        this.lasers[i].SetActive(false);
      }
    }
  }

  //turret is deactivated, reset
  public void stopTurret()
  {
    CancelInvoke("resumeShooting");
    StopAllCoroutines();
    this.lookAtPlayer = false;
    this.turretActive = false;
  }

  //turret is destroyed, spawn explosion and sound and wait for restart
  private void destroyTurret()
  {
      this.stopTurret();
      StopAllCoroutines();
      gameController.ggc.pc.spawnExplosion(this.turret_base.position);
      this.turretObj.SetActive(false);
      gameController.ggc.destroyEnemy("turret");
    gameController.ggc.sc.playSound(40);
    gameController.ggc.increaseScore(250, this.transform, "score");
  }
  //restart turret
  public void resetTurret()
  {
    this.stopTurret();
    this.health = 100;
    this.turretObj.SetActive(true);
    this.lookAtPlayer = false;
    for ( int i = 0; i < this.lasers.Length; i++)
    {
      this.lasers[i].SetActive(false);
        }
  }
  private void OnEnable()
  {
    resetTurret();
  }

  public void switchTurret(string type)
  {
    if (type == "activate")
    {
      // Activating a turret that is already active is ignored, and any type string other than
      // activate stops it.
      if (this.turretActive == false)
      {
        this.startTurret();
      }
    }
    else
    {
      this.stopTurret();
    }
  }

  public void hitTurret(int damage)
  {
    this.health -= damage;
    this.delayed = true;
    // A hit ends the running volley, so it can neither fire on nor clear the pause at its end.
    StopAllCoroutines();
    // StopAllCoroutines does not cancel Invoke, so this call survives the line above. Each hit
    // schedules its own call, and the first one to run on a living, active turret cancels the
    // rest.
    Invoke("resumeShooting", this.delay);
    if (this.health <= 0)
    {
      this.turret_hit.Play("hit");
      shakeManager.Shake(0.15f, 0.05f);
      this.destroyTurret();
    }
    else
    {
      shakeManager.Shake(0.1f, 0.05f);
      this.turret_hit.Play("hit");
    }
  }
}
