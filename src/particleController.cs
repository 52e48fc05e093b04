/*
 * Holds one prebuilt instance of each effect and replays it on request: each method moves that
 * effect's transform and calls Play. Because the instance is reused, a second call made before the
 * first has finished moves the same effect. laserExplode picks the impact effect from the shot's
 * type string and adds a camera shake for two of the types.
 */
using UnityEngine;

public class particleController : MonoBehaviour {

    public GameObject p_laser_explode;

    public GameObject p_laser_explode_yellow;

    public GameObject p_laser_explode_green;

    public GameObject p_laser_explode_mg;

    public GameObject p_collect;

    public Vector3 outerCoinPos;

    public GameObject explosionFX;

    public GameObject softExplosionFX;

    public GameObject smoke_puf_particle;

    public GameObject confetti;

    public GameObject deathExplosion;

    public GameObject waterSplash;

    public GameObject rockExplode;

    public GameObject rockExplodeBig;

    public GameObject canonSpray;

    public GameObject objectSpawn;

    /// <summary>
    /// Any type not listed, including "default", falls through to the plain p_laser_explode.
    /// </summary>
    public void laserExplode(Vector3 pos, string type)
    {

        if (type == "toy")
        {

            p_laser_explode_yellow.GetComponent<Transform>().position = pos;
            p_laser_explode_yellow.GetComponent<ParticleSystem>().Play();

        }
        else if (type == "pig") {

            p_laser_explode_green.GetComponent<Transform>().position = pos;
            p_laser_explode_green.GetComponent<ParticleSystem>().Play();

        }
        else if (type == "canon") {

            // Plays the same effect as spawnCanonSpray, with a stronger shake than mg uses.
            canonSpray.GetComponent<Transform>().position = pos;
            canonSpray.GetComponent<ParticleSystem>().Play();

            shakeManager.Shake(0.075f, 0.1f);

        }
        else if (type == "mg") {

            p_laser_explode_mg.GetComponent<Transform>().position = pos;
            p_laser_explode_mg.GetComponent<ParticleSystem>().Play();

            shakeManager.Shake(0.005f, 0.1f);

        }
        else {

            p_laser_explode.GetComponent<Transform>().position = pos;
            p_laser_explode.GetComponent<ParticleSystem>().Play();

        }

    }

    public void collectObject(Vector3 pos) {
        // The effect is shown one unit above the pickup point.
        pos.y++;

        p_collect.GetComponent<Transform>().position = pos;

        p_collect.GetComponent<ParticleSystem>().Play();
    }

    public void spawnExplosion(Vector3 pos) {

        explosionFX.GetComponent<Transform>().position = pos;

        explosionFX.GetComponent<ParticleSystem>().Play();
    }

    public void spawnExplosionSoft(Vector3 pos)
    {
        // Keeps the effect's own height and takes only x and z from pos.
        Vector3 new_pos = softExplosionFX.GetComponent<Transform>().position;

        new_pos.x = pos.x;

        new_pos.z = pos.z;

        softExplosionFX.GetComponent<Transform>().position = new_pos;

        softExplosionFX.GetComponent<ParticleSystem>().Play();
    }

    public void smokePuf(Vector3 pos) {

        smoke_puf_particle.GetComponent<Transform>().position = pos;

        // Clear removes particles still alive from the last play, so the effect starts fresh at
        // its new position.
        smoke_puf_particle.GetComponent<ParticleSystem>().Clear();
        smoke_puf_particle.GetComponent<ParticleSystem>().Play();

    }

    public void spawnConfetti(Vector3 pos) {

        // The height is fixed at 1.95, whatever pos.y is.
        pos.y = 1.95f;

        confetti.GetComponent<Transform>().position = pos;

        confetti.GetComponent<ParticleSystem>().Clear();
        confetti.GetComponent<ParticleSystem>().Play();

    }

    public void spawnDeathExplosion(Vector3 pos) {

        deathExplosion.GetComponent<Transform>().position = pos;

        deathExplosion.GetComponent<ParticleSystem>().Play();

    }

    public void spawnSplash(Vector3 pos) {

        waterSplash.GetComponent<Transform>().position = pos;

        waterSplash.GetComponent<ParticleSystem>().Play();

    }

    public void spawnRockExplode(Vector3 pos)
    {

        rockExplode.GetComponent<Transform>().position = pos;

        rockExplode.GetComponent<ParticleSystem>().Play();

    }

    public void spawnRockExplodeBig(Vector3 pos)
    {

        rockExplodeBig.GetComponent<Transform>().position = pos;

        rockExplodeBig.GetComponent<ParticleSystem>().Play();

    }

    public void spawnCanonSpray(Vector3 pos)
    {

        canonSpray.GetComponent<Transform>().position = pos;

        canonSpray.GetComponent<ParticleSystem>().Play();

    }

    public void spawnObject(Vector3 pos)
    {

        objectSpawn.GetComponent<Transform>().position = pos;

        objectSpawn.GetComponent<ParticleSystem>().Play();

    }

}
