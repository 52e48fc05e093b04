/*
 * Trigger step in a boss level: either starts the selected boss's forward move or asks the level
 * controller to move a background, then disables its own collider so it acts once.
 */
using UnityEngine;

public class bossLevelMover : MonoBehaviour
{
    public int id;

    public bossLevelController parent;
    public hangarBoss bm;
    public forestBossController bm2;
    public hhBoss bm3;
    public int boss_nmb = 1;

    public string type = "default"; //other type "move_back"

    public void nextLevel()
    {
        
        if (type == "move_back")
        {
            if(boss_nmb == 1)
            {
                // The coroutine runs on this component, so it stops if this object is deactivated.
                StartCoroutine(bm.moveBoss("forward", 1.5f));
            } else if(boss_nmb == 2)
            {
                StartCoroutine(bm2.moveBoss("forward", 1.5f));
            } else if(boss_nmb == 3)
            {
                StartCoroutine(bm3.moveBoss("forward", 1.5f));
            }
        }
        else
        {
            parent.spawnNextBackGround(id);
        }

        GetComponent<BoxCollider>().enabled = false;
    }
}
