/*
 * Drives one reusable shot: a spawn method places it, records its start and end points and
 * switches it on, then Update moves it in a straight line over laserSpeed seconds. The flight ends
 * in one of three ways: reaching the end point, where killLaser plays the explosion and breaks the
 * combo; entering a target trigger, which scores and hides the target; or a collision, which
 * scores known objects by tag or name. A shield collision is the only case that keeps the shot
 * alive, by respawning it in reverse from where it hit. Score, hit and fired counts live on gc.
 */
using UnityEngine;

public class laserController : MonoBehaviour
{

    public Transform laserTransform;

    /// <summary>
    /// Seconds the flight from spawn_pos to target_pos takes; Update advances t by deltaTime
    /// divided by this value.
    /// </summary>
    public float laserSpeed = 0.5f;

    public bool moveLaser;

    public gameController gc;

    public float laserDistance;

    public float max_distance = 75f;

    /// <summary>
    /// Gives the end point; its y is replaced by y_modifier, and reverse shots also replace its z.
    /// </summary>
    public Transform x_target;

    public float y_modifier = 1f;

    public Vector3 spawn_pos;

    public Vector3 target_pos;

    /// <summary>
    /// Flight progress, from 0 at spawn_pos to 1 at target_pos.
    /// </summary>
    public float t;

    public int damage = 25;

    public string type = "default";

    /// <summary>
    /// True while the shot flies back after a shield; OnCollisionEnter reads it to decide whether
    /// to switch the shot off.
    /// </summary>
    public bool reverse;

    public void spawnLaser(Vector3 spawnPos)
    {

        // Clears any reverse state left over from an earlier flight of this reused object.
        reverse = false;

        gc.shots_fired++;

        laserDistance = 0f;

        laserTransform.position = spawnPos;

        target_pos = x_target.position;

        target_pos.y = y_modifier;

        spawn_pos = spawnPos;

        t = 0f;

        moveLaser = true;

        gameController.ggc.sc.playSound(0);

        // Normal shots use layer 11 and reverse shots use 14, and each spawn sets its own layer.
        gameObject.layer = 11;

    }

    public void spawnReverseLaser(Vector3 spawnPos)
    {

        laserDistance = 0f;

        laserTransform.position = spawnPos;

        target_pos = x_target.position;

        target_pos.y = y_modifier;

        // The reverse end point lies 12.5 units behind the hit point on z, instead of at the
        // target's z.
        target_pos.z = spawnPos.z - 12.5f;

        spawn_pos = spawnPos;

        t = 0f;

        reverse = true;

        moveLaser = true;

        gameObject.layer = 14;

        gameController.ggc.sc.playSound(0);

    }

    void Update() {

        if (moveLaser) {

            if (t < 1f)
            {
                // With laserSpeed 0.5 at about 60 frames per second, t grows by about 0.033 per
                // frame and reaches 1 after half a second. Vector3.Lerp clamps t, so the position
                // never passes target_pos.
                t += Time.deltaTime / laserSpeed;
                transform.position = Vector3.Lerp(spawn_pos, target_pos, t);

            }
            else
            {
                // Reaching the end without a hit counts as a miss, because killLaser breaks the
                // combo.
                killLaser();
            }

            if (laserDistance > max_distance)
            {
                moveLaser = false;
                killLaser();
            }

        }

    }

    public void killLaser() {

        moveLaser = false;

        gc.pc.laserExplode(laserTransform.position, type);

        gc.killCombo();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Target hits go through a trigger, not a collision. The trigger child named "targetTrigger"
    /// hides its target through a coroutine run on the target, since the shot is switched off right
    /// after, while other targets hide at once.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "target")
        {
            if (other.gameObject.name == "targetTrigger")
            {
                targetHit target = other.gameObject.GetComponent<targetHit>();
                target.StartCoroutine(target.hideTarget());
            }
            else
            {
                other.gameObject.GetComponent<targetCol>().hideTarget();
            }

            // Stops Update from moving the shot before it is switched off.
            moveLaser = false;

            gc.pc.laserExplode(laserTransform.position, type);

            gameController.ggc.sc.playSound(6);

            shakeManager.Shake(0.1f, 0.1f);

            gc.increaseScore(damage, transform, "shot");

            gc.shots_hit++;

            gameObject.SetActive(false);

        }

    }

    void OnCollisionEnter(Collision other)
    {
        // Only the collision that bounces the shot keeps it flying; reverse is set again below for it.
        reverse = false;

        switch (other.gameObject.tag)
        {

            case "crate":

                // Each scoring case uses the same order: add the score, pass the damage to the hit
                // object's component, then count a hit.
                gc.increaseScore(damage, transform, "shot");

                other.gameObject.GetComponent<crateInfo>().hitCrate(damage);

                gc.shots_hit += 1;

                break;

            case "vaas":


                gc.increaseScore(damage, transform, "shot");

                other.gameObject.GetComponent<vaasInfo>().hitVaas(damage);

                gc.shots_hit += 1;


                break;

            case "vat":

                gc.increaseScore(damage, transform, "shot");

                other.gameObject.GetComponent<vatCollider>().hitVat(damage);

                gc.shots_hit += 1;

                break;

            case "enemy":


                if (other.gameObject.name == "spike_tyre")
                {


                    gc.increaseScore(damage, transform, "shot");

                    other.gameObject.GetComponent<tyreHealth>().hitTyre(damage);

                    gc.shots_hit += 1;

                } else if (other.gameObject.name == "TurretBody")
                {

                    gc.increaseScore(damage, transform, "shot");

                    other.gameObject.GetComponent<turretCollider>().hitTurret(damage);

                    gc.shots_hit += 1;

                } else if (other.gameObject.name == "flying_pickup")
                {

                    gc.increaseScore(damage, transform, "shot");

                    other.gameObject.GetComponent<ufoCollider>().hitUfo(damage);

                    gc.shots_hit += 1;

                } else if(other.gameObject.name == "Katapult")
                {

                    gc.increaseScore(damage, transform, "shot");

                    other.gameObject.GetComponent<kpController>().hitKatapult(damage);

                    gc.shots_hit += 1;

                } else if (other.gameObject.name == "Spookje")
                {

                    gc.increaseScore(damage, transform, "shot");

                    other.gameObject.GetComponent<ghostHit>().hitGhost(damage);

                    gc.shots_hit += 1;

                } else
                {

                    // An enemy with an unlisted name only breaks the combo, and the shot still
                    // explodes below.
                    gc.killCombo();

                }


                break;

            case "bat":

                gc.increaseScore(damage, transform, "shot");

                other.gameObject.GetComponent<batHit>().hitBat(damage);

                gc.shots_hit += 1;

                break;

            case "spin":

                gc.increaseScore(damage, transform, "shot");

                other.gameObject.GetComponent<spinHit>().hitSpin(damage);

                gc.shots_hit += 1;

                break;

            case "bossTarget":

                gc.increaseScore(damage, transform, "shot");

                other.gameObject.GetComponent<bossTarget>().hitTarget(damage);

                gc.shots_hit += 1;

                break;

            case "shield":

                gc.killCombo();

                // This sets reverse back to true, so the block at the end is skipped and the shot
                // stays active on its way back.
                spawnReverseLaser(transform.position);

                other.gameObject.GetComponent<shieldInfo>().deflectLaser();


                break;

            default:

                gc.killCombo();

                break;

        }

        // Every collision except a shield deflection ends the shot here, with the explosion and
        // the hit sound.
        if (!reverse)
        {

            moveLaser = false;

            gc.pc.laserExplode(laserTransform.position, type);

            gameController.ggc.sc.playSound(6);

            gameObject.SetActive(false);

        }
        
    }

}
