/*
 * Runs a six-step tutorial in which currentStep decides which step container is active, which
 * title UI shows and how a step ends. loadTutorial is the entry point and startTutStep begins
 * play. nextStep either advances steps 1 and 2 through the showFade coroutine or finishes the
 * level for steps 3 to 6, while resetStep and resetTutLevel replay the current step. prepareLevel
 * and showTitle both read currentStep, so it must be set before they run. The reset flag is raised
 * during resetTutLevel so that showTitle skips the mission popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
public class tutController : MonoBehaviour
{
    public int targetsHit;
    public int currentStep = 1;
    public starInfo[] move_stars;
    public GameObject[] step1_targets;
    public GameObject step1_container;
    public GameObject[] step2_targets;
    public GameObject step2_container;
    public GameObject[] step3_targets;
    public GameObject step3_container;
    public laserPaal[] step3_palen;
    public laserPaal[] step4_palen;
    public GameObject[] step4_targets;
    public GameObject step4_container;
    public starInfo[] energy_stars;
    public GameObject step5_container;
    public crateInfo[] step5_crates;
    public targetController[] step5_targets;
    public energyInfo[] step5_energy;
    public coinInfo[] step5_coins;
    public starInfo[] shoot_stars;
    public GameObject[] step6_targets;
    public GameObject step6_container;
    public crateInfo[] step6_crates;
    public switchInfo[] step6_switches;
    public energyInfo[] step6_energy;
    public coinInfo[] step6_coins;
    public laserPaal[] step6_palen;
    public starInfo[] trigger_stars;
    public bool reset;
    public triggerCollider[] triggers;
    public void loadTutorial(int step)
    {
        gameController.ggc.ll.tutPopup.SetActive(true);
        gameController.ggc.ll.bgLarge.SetActive(true);
        // Set before the character reset, title and level build, because the last two read
        // currentStep.
        this.currentStep = step;
        gameController.ggc.char_obj.resetChar();
        this.showTitle();
        this.prepareLevel();
    }

    public void startTutStep()
    {
        // Layer -1 and normalized time 0 restart the hide animation even if it is already playing.
        gameController.ggc.ll.stepAnimator.Play("hide", -1, 0f);
        gameController.ggc.char_obj.startGame();
        gameController.ggc.startTimer();
        if (gameController.ggc.om.allow_recording)
        {
            // Recording is skipped on steps 2 and 3 even when allow_recording is set.
            if (this.currentStep != 2 && this.currentStep != 3)
            {
                gameController.ggc.mh.SendMessage("startRecording");
            }
        }
    }

    public IEnumerator finishTut()
    {
        gameController.ggc.ll.startBtnObject.SetActive(false);
        for (int i = 0; i < gameController.ggc.ll.stepContainers.Length; i++)
        {
            gameController.ggc.ll.stepContainers[i].SetActive(false);
        }
        // Only step 3 runs the finish sequence and bonus check, and steps 4 to 6 go straight to
        // the wait. Steps 1 and 2 show stepContainers[6] with popup button state 9, so
        // stepContainers needs at least seven entries.
        if (this.currentStep >= 3)
        {
            if (this.currentStep == 3)
            {
                base.StartCoroutine(gameController.ggc.char_obj.finishGame());
                gameController.ggc.char_obj.setUIStats();
                base.StartCoroutine(gameController.ggc.checkBonusScore(gameController.ggc.char_obj.energy, gameController.ggc.char_obj.flawless, gameController.ggc.char_obj.moveTarget.position.z));
            }
        }
        else
        {
            gameController.ggc.ll.bgLarge.SetActive(false);
            gameController.ggc.ll.stepAnimator.Play("show");
            gameController.ggc.ll.stepContainers[6].SetActive(true);
            base.StartCoroutine(gameController.ggc.nm.setPopupButtonState(9));
        }
        // For every step, after 0.5 s the character cheers, is stopped, and the tutorial text is
        // hidden.
        yield return new WaitForSeconds(0.5f);
        gameController.ggc.char_obj.char_anim.CrossFade("cheer", 0.1f);
        gameController.ggc.char_obj.stopChar();
        gameController.ggc.tutText.SetActive(false);
    }

    /// <summary>
    /// Replays the current step: currentStep is unchanged, so showFade rebuilds the same container
    /// and title.
    /// </summary>
    public void resetStep()
    {
        gameController.ggc.ll.stepAnimator.Play("hide");
        base.StartCoroutine(this.showFade());
    }

    public void nextStep()
    {
        // Steps 3 to 6 end the level. Steps 1 and 2 advance by one and reload through showFade;
        // for example, step 2 becomes 3 with that step's container and title.
        if (this.currentStep == 3 || this.currentStep == 4 || this.currentStep == 5 || this.currentStep == 6)
        {
            gameController.ggc.finishLevel("COMPLETED!");
            gameController.ggc.ll.stepAnimator.Play("hide");
        }
        else
        {
            gameController.ggc.ll.stepAnimator.Play("hide");
            this.currentStep++;
            base.StartCoroutine(this.showFade());
        }
    }

    /// <summary>
    /// Full restart of the current step. fadeUI covers the screen for 0.25 s before anything is
    /// reset, and the level counters and score go back to zero. The level is then rebuilt and the
    /// title and start button shown, about 0.7 s in all.
    /// </summary>
    public IEnumerator resetTutLevel()
    {
        // Raised first so that the showTitle call below does not start showCurrentMission again.
        // It is cleared only after the fade is hidden.
        this.reset = true;
        gameController.ggc.nm.fadeUI.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        gameController.ggc.char_obj.resetChar();
        gameController.ggc.camAnim.Play("camDefault");
        gameController.ggc.cam_shown = false;
        gameController.ggc.coins_level = 0;
        gameController.ggc.crates_level = 0;
        gameController.ggc.targets_level = 0;
        gameController.ggc.score = 0;
        gameController.ggc.stars = 0;
        // Assumes stars_collected has at least three slots.
        gameController.ggc.stars_collected[0] = 0;
        gameController.ggc.stars_collected[1] = 0;
        gameController.ggc.stars_collected[2] = 0;
        gameController.ggc.scoreText.text = gameController.ggc.score.ToString();
        gameController.ggc.shots_fired = 0f;
        gameController.ggc.shots_hit = 0f;
        gameController.ggc.levelCompleted = false;
        gameController.ggc.flawless = true;
        gameController.ggc.combo = 0f;
        gameController.ggc.gameCoins = 0;
        gameController.ggc.go_time_failed = false;
        gameController.ggc.time_played = 0;
        this.prepareLevel();
        yield return new WaitForSeconds(0.35f);
        this.showTitle();
        this.showStartBtn();
        yield return new WaitForSeconds(0.1f);
        gameController.ggc.nm.fadeUI.SetActive(false);
        this.reset = false;
    }

    /// <summary>
    /// Same fade and rebuild as resetTutLevel, without clearing scores or forcing the start button;
    /// showTitle only shows the button for steps 2 and 3.
    /// </summary>
    public IEnumerator showFade()
    {
        gameController.ggc.nm.fadeUI.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        gameController.ggc.char_obj.resetChar();
        this.prepareLevel();
        yield return new WaitForSeconds(0.35f);
        this.showTitle();
        yield return new WaitForSeconds(0.1f);
        gameController.ggc.nm.fadeUI.SetActive(false);
    }

    public void hitTutTarget()
    {
        // The count is cleared by every prepareLevel call.
        this.targetsHit++;
    }

    public void prepareLevel()
    {
        this.targetsHit = 0;
        // All containers are turned off first so that only the current step's container is left
        // active. A step outside 1 to 6 leaves none active.
        this.step1_container.SetActive(false);
        this.step2_container.SetActive(false);
        this.step3_container.SetActive(false);
        this.step4_container.SetActive(false);
        this.step5_container.SetActive(false);
        this.step6_container.SetActive(false);
        if (this.currentStep == 1)
        {
            this.step1_container.SetActive(true);
        }
        else if (this.currentStep == 2)
        {
            this.step2_container.SetActive(true);
        }
        else if (this.currentStep == 3)
        {
            this.step3_container.SetActive(true);
        }
        else if (this.currentStep == 4)
        {
            this.step4_container.SetActive(true);
        }
        else if (this.currentStep == 5)
        {
            this.step5_container.SetActive(true);
        }
        else if (this.currentStep == 6)
        {
            this.step6_container.SetActive(true);
        }
    }

    public void showTitle()
    {
        gameController.ggc.ll.stepAnimator.Play("show");
        // Every step container is hidden, then the one at index currentStep - 1 is shown with its
        // UI animation. The start button is hidden here and brought back only for steps 2 and 3.
        for (int i = 0; i < gameController.ggc.ll.stepContainers.Length; i++)
        {
            gameController.ggc.ll.stepContainers[i].SetActive(false);
        }
        gameController.ggc.ll.startBtn.Play("hidden", -1, 0f);
        gameController.ggc.ll.startBtnObject.SetActive(false);
        gameController.ggc.ll.bgLarge.SetActive(true);
        gameController.ggc.tutText.SetActive(true);
        if (this.currentStep == 1)
        {
            gameController.ggc.nm.gameUI.Play("startTutorial");
            gameController.ggc.tuttext_energy.SetActive(false);
            gameController.ggc.tuttext_triggers.SetActive(false);
            gameController.ggc.tuttext_shooting.SetActive(false);
            gameController.ggc.tuttext_intro.SetActive(false);
            gameController.ggc.ll.stepContainers[0].SetActive(true);
            gameController.ggc.tutStep_text.text = "THE NEXT STEPS WILL TEACH YOU HOW TO USE\nYOUR JETPACK AND SLIDE ACTIONS.";
            EventSystem.current.SetSelectedGameObject(gameController.ggc.ll.startBtnObject);
        }
        else if (this.currentStep == 2)
        {
            gameController.ggc.ll.stepContainers[1].SetActive(true);
            gameController.ggc.nm.gameUI.Play("showJP");
            gameController.ggc.tutStep_text.text = "YOU WILL RECEIVE BONUS POINTS AT THE FINISH LINE\n  WHEN YOU COLLECT ALL STARS AND COINS IN THE LEVEL.";
            this.showStartBtn();
        }
        else if (this.currentStep == 3)
        {
            gameController.ggc.nm.gameUI.Play("showSlide");
            gameController.ggc.ll.stepContainers[2].SetActive(true);
            gameController.ggc.tuttext_energy.SetActive(false);
            gameController.ggc.tuttext_triggers.SetActive(false);
            gameController.ggc.tuttext_shooting.SetActive(false);
            gameController.ggc.tuttext_intro.SetActive(false);
            this.showStartBtn();
        }
        else if (this.currentStep == 4)
        {
            gameController.ggc.nm.gameUI.Play("showEnergy");
            gameController.ggc.ll.stepContainers[3].SetActive(true);
            gameController.ggc.tuttext_energy.SetActive(false);
            gameController.ggc.tuttext_triggers.SetActive(false);
            gameController.ggc.tuttext_shooting.SetActive(false);
            gameController.ggc.tuttext_intro.SetActive(false);
        }
        else if (this.currentStep == 5)
        {
            gameController.ggc.nm.gameUI.Play("show");
            gameController.ggc.ll.stepContainers[4].SetActive(true);
            gameController.ggc.tuttext_energy.SetActive(false);
            gameController.ggc.tuttext_triggers.SetActive(false);
            gameController.ggc.tuttext_shooting.SetActive(false);
            gameController.ggc.tuttext_intro.SetActive(false);
        }
        else if (this.currentStep == 6)
        {
            gameController.ggc.tuttext_energy.SetActive(false);
            gameController.ggc.tuttext_triggers.SetActive(true);
            gameController.ggc.tuttext_shooting.SetActive(false);
            gameController.ggc.tuttext_intro.SetActive(false);
            gameController.ggc.nm.gameUI.Play("show");
            gameController.ggc.ll.stepContainers[5].SetActive(true);
        }
        // The mission popup shows for steps 1, 4, 5 and 6, but not while resetTutLevel has reset
        // set.
        if (this.currentStep != 2 && this.currentStep != 3 && !this.reset)
        {
            base.StartCoroutine(gameController.ggc.pg.showCurrentMission("show"));
        }
    }

    public void showStartBtn()
    {
        gameController.ggc.ll.startBtnObject.SetActive(true);
        gameController.ggc.ll.startBtn.Play("show");
        // Making the button the EventSystem's selected object lets it take navigation and submit
        // input without a pointer.
        EventSystem.current.SetSelectedGameObject(gameController.ggc.ll.startBtnObject);
    }
}
