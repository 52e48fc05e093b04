/*
 * Lays out a pool of background objects along z for a boss level and moves the oldest one 50 units
 * past the last as triggers fire, pushing a finish marker ahead by the same step. resetBackGrounds
 * runs on every enable and starts the layout from a world-specific z; showFinish stops further
 * moves and reports the boss as complete.
 */
using UnityEngine;

public class bossLevelController : MonoBehaviour
{
    public GameObject[] backgrounds;
    public BoxCollider[] background_triggers;
    /// <summary>
    /// Holds the z of the most recently placed background; each move adds 50 to it.
    /// </summary>
    public float background_z;
    public int background_index;
    public int cooldown;
    public Transform finishLevel;
    public float last_bg;
    public bool completed;
    public int currentWorld = 1;

    public void spawnNextBackGround(int id)
    {
        if (!completed)
        {
            // The first call after a reset only raises the cooldown, so the earliest trigger moves
            // nothing.
            if (cooldown > 0)
            {
                background_z += 50f;
                // Deactivating and then reactivating runs the object's OnDisable and OnEnable
                // callbacks before it is moved.
                backgrounds[background_index].SetActive(false);
                backgrounds[background_index].SetActive(true);

                Vector3 newPosition = backgrounds[background_index].GetComponent<Transform>().position;
                newPosition.z = background_z;
                backgrounds[background_index].GetComponent<Transform>().position = newPosition;

                background_triggers[background_index].enabled = true;

                Vector3 finishPosition = finishLevel.position;
                finishPosition.z += 50f;
                finishLevel.position = finishPosition;

                last_bg = id;
                background_index++;

                if (background_index >= backgrounds.Length)
                {
                    background_index = 0;
                }
            }
            else
            {
                cooldown++;
            }
        }
    }

    public void resetBackGrounds()
    {
        completed = false;
        Vector3 finishPosition = finishLevel.position;

        if (currentWorld == 3)
        {
            background_z = 35.55f;
            finishPosition.z = 271.288f;
        }
        else
        {
            background_z = 36.15f;
            finishPosition.z = 222.1f;
        }

        finishLevel.position = finishPosition;

        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].SetActive(true);

            Vector3 newPosition = backgrounds[i].GetComponent<Transform>().position;
            newPosition.z = background_z;
            backgrounds[i].GetComponent<Transform>().position = newPosition;
            background_triggers[i].enabled = true;

            background_z += 50f;
        }

        // Undoes the loop's last step so background_z names the final placed one: with three
        // backgrounds outside world 3 they sit at 36.15, 86.15 and 136.15, and the next move uses
        // 186.15.
        background_z -= 50f;
        background_index = 0;
        cooldown = 0;
    }

    public void showFinish()
    {
        completed = true;
        gameController.ggc.completeBoss(0);
    }

    public void OnEnable()
    {
        resetBackGrounds();
    }
}
