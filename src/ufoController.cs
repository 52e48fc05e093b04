/*
 * Drives a shooting UFO enemy. While lookAtPlayer is set, Update counts down shoot_timeout and
 * starts a shootLasers volley each time the count reaches zero. Volleys reuse the pooled lasers
 * array in turn, tracked by lid, and aim at target or, for "triple", at three targets. hitUfo
 * subtracts health and calls destroyUfo at zero or below, which stops shooting, drops the body
 * under gravity and reports the kill. resetUfo, run on every OnEnable, restores the UFO.
 */
using System.Collections;
using UnityEngine;
public class ufoController : MonoBehaviour
{
    public Transform player_object;
    public Transform ufo_base;
    public bool lookAtPlayer;
    public GameObject ufo_Obj;
    public Animator ufo_mover;
    public Animator ufo_hit;
    public Animation ufoAnim;
    public GameObject[] lasers;
    /// <summary>
    /// Index of the last laser fired. It is advanced before each shot and wraps to 0 at
    /// lasers.Length.
    /// </summary>
    public int lid;
    public Animator muzzle;
    /// <summary>
    /// Counted down by fire_rate once per frame, so the firing interval follows frame rate rather
    /// than time.
    /// </summary>
    public float shoot_timeout;
    public Transform spawnpoint;
    public Transform target;
    public Transform[] targets;
    public Rigidbody rb;
    public Transform pickup_obj;
    public Vector3 pickup_pos;
    public GameObject shadow;
    public int health = 100;
    public string move_type = "move_circle";
    public string gunType = "single";
    public float fire_rate = 0.01f;
    private void Update()
    {
        // A volley starts only when the value lands exactly on 0, and the timer then reloads to 1.
        // Float steps rarely hit 0 exactly, so a negative overshoot is clamped to 0 and fires on
        // the next frame. With fire_rate 0.01 this gives roughly a hundred frames between volleys.
        if (this.lookAtPlayer)
        {
            if (this.shoot_timeout > 0f)
            {
                this.shoot_timeout -= this.fire_rate;
            }
            else if (this.shoot_timeout == 0f)
            {
                this.shoot_timeout = 1f;
                base.StartCoroutine(this.shootLasers());
            }
            else
            {
                this.shoot_timeout = 0f;
            }
        }
    }

    public IEnumerator shootLasers()
    {
        // At 0 health or below, or with a gunType other than single, double or triple, no laser
        // fires and only the final check runs.
        if (this.health > 0)
        {
            if (this.gunType == "single")
            {
                this.lid++;
                // Advance then wrap: with three lasers and lid 0, shots use index 1, then 2, then
                // 0.
                if (this.lid >= this.lasers.Length)
                {
                    this.lid = 0;
                }
                this.ufoAnim.Play("shoot");
                this.lasers[this.lid].SetActive(true);
                // Clearing the trail keeps a reused laser from drawing a streak from its previous
                // position.
                this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
                this.lasers[this.lid].GetComponent<enemyLaserController>().spawnLaser(this.spawnpoint, this.target);
                this.muzzle.Play("flashEnemy");
                shakeManager.Shake(0.15f, 0.15f);
            }
            if (this.gunType == "double")
            {
                this.lid++;
                if (this.lid >= this.lasers.Length)
                {
                    this.lid = 0;
                }
                this.ufoAnim.Play("shoot");
                this.lasers[this.lid].SetActive(true);
                this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
                this.lasers[this.lid].GetComponent<enemyLaserController>().spawnLaser(this.spawnpoint, this.target);
                this.muzzle.Play("flashEnemy");
                shakeManager.Shake(0.15f, 0.15f);
                // The second shot comes 0.1 s later. destroyUfo's StopAllCoroutines cancels it if
                // the UFO dies in between.
                yield return new WaitForSeconds(0.1f);
                this.lid++;
                if (this.lid >= this.lasers.Length)
                {
                    this.lid = 0;
                }
                this.ufoAnim.Play("shoot");
                this.lasers[this.lid].SetActive(true);
                this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
                this.lasers[this.lid].GetComponent<enemyLaserController>().spawnLaser(this.spawnpoint, this.target);
                this.muzzle.Play("flashEnemy");
                shakeManager.Shake(0.15f, 0.15f);
            }
            if (this.gunType == "triple")
            {
                this.lid++;
                if (this.lid >= this.lasers.Length)
                {
                    this.lid = 0;
                }
                this.ufoAnim.Play("shoot");
                this.lasers[this.lid].SetActive(true);
                this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
                // All three shots fire in the same frame at targets[0], [1] and [2], so targets
                // needs three entries.
                this.lasers[this.lid].GetComponent<enemyLaserController>().spawnLaser(this.spawnpoint, this.targets[0]);
                this.muzzle.Play("flashEnemy");
                shakeManager.Shake(0.15f, 0.15f);
                this.lid++;
                if (this.lid >= this.lasers.Length)
                {
                    this.lid = 0;
                }
                this.ufoAnim.Play("shoot");
                this.lasers[this.lid].SetActive(true);
                this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
                this.lasers[this.lid].GetComponent<enemyLaserController>().spawnLaser(this.spawnpoint, this.targets[1]);
                this.muzzle.Play("flashEnemy");
                shakeManager.Shake(0.15f, 0.15f);
                this.lid++;
                if (this.lid >= this.lasers.Length)
                {
                    this.lid = 0;
                }
                this.ufoAnim.Play("shoot");
                this.lasers[this.lid].SetActive(true);
                this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
                this.lasers[this.lid].GetComponent<enemyLaserController>().spawnLaser(this.spawnpoint, this.targets[2]);
                this.muzzle.Play("flashEnemy");
                shakeManager.Shake(0.15f, 0.15f);
            }
        }
        // Checked after every volley: once the character's game is no longer active, the UFO stops
        // firing.
        if (!gameController.ggc.char_obj.gameActive)
        {
            this.stopShooting();
        }
    }

    public void startShooting()
    {
        // Ignored while the UFO is already shooting or dead. Setting shoot_timeout to 0 makes the
        // first volley fire on the next Update, and the whole laser pool is deactivated first.
        if (!this.lookAtPlayer && this.health > 0)
        {
            this.player_object = gameController.ggc.char_obj.playerStrafeObject;
            this.shoot_timeout = 0f;
            this.lookAtPlayer = true;
            for (int i = 0; i < this.lasers.Length; i++)
            {
                this.lasers[i].SetActive(false);
            }
        }
    }

    public void stopShooting()
    {
        this.lookAtPlayer = false;
    }

    public void switchUfo(string type)
    {
        if (type == "activate")
        {
            if (!this.lookAtPlayer && this.health > 0)
            {
                this.startShooting();
            }
        }
        else
        {
            // Any type other than "activate" stops shooting.
            this.stopShooting();
        }
    }

    public void hitUfo(int damage)
    {
        // Any hit that takes health to 0 or below destroys the UFO; for example, 100 health
        // followed by hits of 60 and 40.
        this.health -= damage;
        if (this.health <= 0)
        {
            this.ufo_hit.Play("hit");
            shakeManager.Shake(0.15f, 0.05f);
            this.destroyUfo();
        }
        else
        {
            shakeManager.Shake(0.1f, 0.05f);
            this.ufo_hit.Play("hit");
        }
    }

    public void destroyUfo()
    {
        // Stopping the mover Animator and all coroutines first ends movement and any unfinished
        // double volley. The body is then hidden, 250 points are awarded, gravity is enabled and X
        // and Z are frozen, so the rigidbody can only fall straight down.
        this.ufo_mover.StopPlayback();
        this.ufo_mover.enabled = false;
        this.stopShooting();
        base.StopAllCoroutines();
        gameController.ggc.pc.spawnExplosion(this.ufo_base.position);
        this.ufo_Obj.SetActive(false);
        gameController.ggc.sc.playSound(40);
        gameController.ggc.increaseScore(250, base.transform, "score");
        this.shadow.SetActive(false);
        this.rb.useGravity = true;
        this.rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        gameController.ggc.destroyEnemy("ufo");
    }

    public void resetUfo()
    {
        // Undoes destroyUfo: health returns to 100, the visuals come back, position is fully
        // frozen without gravity, pickup_obj returns to its stored local position, and the
        // move_type animation restarts.
        base.StopAllCoroutines();
        this.stopShooting();
        this.health = 100;
        this.shadow.SetActive(true);
        this.ufo_Obj.SetActive(true);
        this.rb.constraints = RigidbodyConstraints.FreezePosition;
        this.rb.useGravity = false;
        this.pickup_obj.localPosition = this.pickup_pos;
        this.ufo_mover.enabled = true;
        this.ufo_mover.Play(this.move_type);
        this.ufo_hit.Play("idle");
    }
    private void OnEnable()
    {
        this.resetUfo();
    }
}
