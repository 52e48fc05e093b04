/*
 * Starts levels and endless runs, moves on to the next level, and drives the tutorial panels.
 * setupLevel records whether the level is the world's last, and nextLevel and
 * goManager.checkNextWorld read that value back. Both then decide whether to go straight to the
 * game UI or go through the loading screen of loadManager.
 */
using System.Collections;
using UnityEngine;

public class levelLoader : MonoBehaviour
{
	// Containers
	public GameObject[] levelContainers;
    /// <summary>
    /// Indexed by nm.currentWorld; the length bounds moves to a next world.
    /// </summary>
    public worldInfo[] worldContainers;
    /// <summary>
    /// Indexed by level index, which is what goManager's lvl parameter and gc.currentLevel refer to
    /// here.
    /// </summary>
    public levelInfo[] levelInfoContainers;
    public GameObject[] headerBtns;

    public endlessWorldInfo[] endlessWorldContainers;

    // Scripts
    public loadManager lm;
	public navManager nm;
    public gameController gc;
    public goManager go;

	/// <summary>
	/// Each boss is paused in setupLevel and killed in goManager.showGameOver on levels 28, 53 and
	/// 78.
	/// </summary>
	public hangarBoss boss1;
    public forestBossController boss2;
    public hhBoss boss3;

    // Tutorial UI
    public Animator stepAnimator;
    public GameObject tutPopup;

    public GameObject bgLarge;

    public Animator startBtn;
    public GameObject startBtnObject;
    public GameObject[] stepContainers;

    public GameObject tutHelp;

    // Setup level
    public void setupLevel(int lid, bool last)
    {
        // nextLevel and goManager.checkNextWorld read this to choose between world-based and
        // level-based unlock checks.
        nm.lastLevel = last;

        // Bosses are paused only in world mode.
        if(gc.gameType == "world")
        {
            if (gc.currentLevel == 28)
            {
                boss1.pauseBoss();
            }
            else if (gc.currentLevel == 53)
            {
                boss2.pauseBoss();
            }
            else if (gc.currentLevel == 78)
            {
                boss3.pauseBoss();
            }
        }

        // Set Scroller Position
        PlayerPrefs.SetFloat("rr_scroller_pos_world_" + nm.currentWorld, lid);

        // Load World
        gc.loadWorld(nm.currentWorld);

        // Load Level Variables
        StartCoroutine(gc.loadLevel(lid));

        // Show Loading UI
        if (lm.current_scene == lm.world_scenes[nm.currentWorld])
        {
            // If the world's scene is already the current one, the game UI is shown directly;
            // otherwise the loading screen takes over.
            StartCoroutine(nm.showGameUI());
        }
        else
        {
            lm.showLoadingUI();
        }
    }


    // Go to the next level
    public void nextLevel()
    {
        // Get Information
        int nextLevel = gc.currentLevel + 1;
        
        // Uses the same rules as goManager.checkNextWorld: a next world must exist and be
        // unlocked, or the next level must be unlocked.
        bool unlocked = false;

        if (nm.lastLevel == true)
        {
            // Next World
            int next_world = nm.currentWorld + 1;

            if (next_world >= worldContainers.Length)
            {
                unlocked = false;
            }
            else
            {
                if (worldContainers[next_world].locked == false)
                {
                    unlocked = true;
                    // The world index changes here, before the next level is played.
                    nm.currentWorld = next_world;
                }
                else
                {
                    unlocked = false;
                }
            }
        }
        else
        {
            // Requires gc.currentLevel + 1 to be a valid index.
            if (levelInfoContainers[nextLevel].locked == true)
            {
                unlocked = false;
            }
            else
            {
                unlocked = true;
            }
        }
                
        // Check Unlock Status
        if (unlocked == true)
        {
            // Hide Game Over Screen
            if (nm.controls_blocked == false)
            {
                // Show Hitarea
                nm.hitarea.SetActive(true);

                // Setup New Level
                levelInfoContainers[nextLevel].playLevel();
            }
        }
        else
        {
            gc.pg.showErrorPopup("YOU HAVEN'T UNLOCKED THE NEXT LEVEL YET.");
        }
    }


    // Start Tutorial
    public void startTutorial()
    {
        // Both tutorial calls go through the static levelContainer.wlc, not through fields of this
        // class.
        levelContainer.wlc.tut.startTutStep();
    }

    // Proceed Tutorial
    public void nextTutorial()
    {
        levelContainer.wlc.tut.nextStep();
    }

    // Show Tut Help
    public void showTutHelp()
    {
        tutHelp.SetActive(true);
        tutHelp.GetComponent<Animator>().Play("show", -1, 0);
    }

    // Hide Tut Help
    public IEnumerator hideTutHelp()
    {
        tutHelp.GetComponent<Animator>().Play("hide", -1, 0);

        // Waits 0.5 s so the hide animation can play before the panel is deactivated.
        yield return new WaitForSeconds(0.5f);

        tutHelp.SetActive(false);
    }

    // Endless Mode
    public void showEndless()
    {
        // UI index 5 is the endless world-select screen. Every world card is refreshed when it
        // opens.
        nm.currentMenu = "endless_world_select";
        nm.current_ui = 5;

        // Update Worlds
        for(int a = 0; a < endlessWorldContainers.Length; a++)
        {
            endlessWorldContainers[a].loadWorldInfo();
        }
    }

    public void playEndless(int wid)
    {
        // The loading screen appears only the first time endless is entered; after that the game
        // UI is shown directly, and setupEndlessMode starts in both cases.
        if (gc.endlessLoaded == false)
        {
            lm.showLoadingUI();
        }
        else
        {
            StartCoroutine(nm.showGameUI());
        }

        StartCoroutine(gc.setupEndlessMode(wid));
    }

    public void playEndlessLocked()
    {
        // Shown for endless worlds that are still locked.
        gc.pg.showErrorPopup("" + "YOU HAVEN'T UNLOCKED THIS GAME MODE YET." +
                "\nCOMPLETE THE " + "<color=\"#FF9E24FF\">" + "TUTORIAL" + "</color>" + " " +
                "UNLOCK IT." + "");
    }
}
