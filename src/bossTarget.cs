/*
 * Models a damageable door on a boss: spawnTarget opens it at full health, and hitTarget applies
 * damage with a short lockout, tints a hit overlay and, at zero health, closes the door, damages
 * the owning boss and adds score. boss_nmb picks which of the three boss references is used, so
 * only the matching one needs to be set. closeDoor and resetDoor return the door to an inactive
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bossTarget : MonoBehaviour
{

    public bool active;
    public float health = 100f;
    public float max_health = 100f;
    public int speed = 1;

    public hangarBoss parent;
    public forestBossController parent2;
    public hhBoss parent3;

    public Animation anim;

    public MeshRenderer hitMat;

    public bool timed_out;

    public int boss_nmb = 1;

    public void spawnTarget()
    {
        health = max_health;
        // The overlay starts fully transparent; hits raise its alpha.
        Color c = hitMat.material.color;
        c.a = 0f;
        hitMat.material.color = c;

        if (boss_nmb == 2)
        {
            // Boss 2 plays every animation of this door at double rate, since speed is reused for
            // the hit and close clips.
            speed = 2;
        }

        anim["open"].speed = speed;
        anim["open"].time = 0f;
        anim.Play("open");

        active = true;
    }

    public void hitTarget(int damage)
    {
        if (active && !timed_out)
        {
            health -= damage;
            // Further hits are ignored until resetTimeOut clears this 0.1 seconds later, even when
            // several arrive in one frame.
            timed_out = true;

            anim["hit"].speed = speed;
            anim["hit"].time = 0f;
            anim.Play("hit");
            shakeManager.Shake(0.15f, 0.15f);

            if (health > 0f)
            {
                Color c = hitMat.material.color;

                // Ratio of maximum to current health, clamped into 0..1 before it is applied to
                // the overlay.
                c.a = max_health / health;

                if (c.a >= 1f)
                {
                    c.a = 1f;
                }
                else if (c.a <= 0f)
                {
                    c.a = 0f;
                }

                hitMat.material.color = c;
            }
            else if (health <= 0f)
            {
                active = false;
                anim["close"].speed = speed;
                anim["close"].time = 0f;
                anim.Play("close");
                if (boss_nmb == 1)
                {
                    parent.doors_closed = true;
                    gameController.ggc.pc.spawnExplosion(parent.particleSpawnPoints[parent.activeDoor].position);
                    // The damage coroutine is hosted on this door rather than on the boss.
                    StartCoroutine(parent.damageBoss());
                }
                else if (boss_nmb == 2)
                {
                    parent2.doors_closed = true;
                    gameController.ggc.pc.spawnExplosion(parent2.particleSpawnPoints[parent2.activeDoor].position);
                    StartCoroutine(parent2.damageBoss());
                }
                else if (boss_nmb == 3)
                {
                    parent3.doors_closed = true;
                    gameController.ggc.pc.spawnExplosion(parent3.particleSpawnPoints[parent3.activeDoor].position);
                    StartCoroutine(parent3.damageBoss());
                }

                gameController.ggc.increaseScore(150, transform, "score");
            }

            StartCoroutine(resetTimeOut());
        }
    }

    IEnumerator resetTimeOut()
    {
        yield return new WaitForSeconds(0.1f);
        timed_out = false;
    }

    public void closeDoor()
    {
        active = false;
        health = 0;
        anim["close"].speed = speed;
        anim["close"].time = 0f;
        anim.Play("close");
    }

    public void resetDoor()
    {
        if (active)
        {
            closeDoor();
        }
        else
        {
            // Speed 0 at time 0 holds the open clip on its first frame, posing the door without
            // playing it.
            anim["open"].speed = 0;
            anim["open"].time = 0f;
            anim.Play("open");
        }

        active = false;
        health = max_health;
    }
}
