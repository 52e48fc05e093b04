/*
 * Shows and hides the loading overlay around scene changes. The overlay is activated with
 * nm.hitarea set active, then faded out, then the game UI is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadManager : MonoBehaviour
{
    // Objects
    public levelLoader ll;
	public navManager nm;
	public progressController pg;
    public gameController gc;
    public statsManager sm;
    public optionsManager om;
    public cbSystemManager cbs;

    // UI Elements
    public GameObject loading_ui;

    // Scene Elements
    public string[] world_scenes;
    /// <summary>
    /// Scene name assumed current at start; setupLevel compares it with world_scenes to decide
    /// whether loading is needed.
    /// </summary>
    public string current_scene = "cb_world_hangar";

    public void showLoadingUI()
    {
        // Activates nm.hitarea and the overlay, then hides the current menu behind it.
        nm.hitarea.SetActive(true);
        nm.currentMenu = "loading";
        loading_ui.SetActive(true);

        loading_ui.GetComponent<Animator>().Play("show");
        StartCoroutine(nm.hideCurrentMenu());
    }

    public IEnumerator hideLoadingUI()
    {
        loading_ui.GetComponent<Animator>().Play("hide");

        // Game UI follows for endless or for any level index above 2. World levels below 2 also
        // set currentMenu to "game".
        if (gc.currentLevel > 2 || gc.gameType == "endless")
        {
            StartCoroutine(nm.showGameUI());
        }
        else if( gc.currentLevel < 2 && gc.gameType == "world" )
        {
            StartCoroutine(nm.showGameUI());
            nm.currentMenu = "game";
        }

        // Waits 0.4 s so the hide animation can finish before the overlay and nm.hitarea are
        // deactivated.
        yield return new WaitForSeconds(0.4f);
        loading_ui.SetActive(false);
        nm.hitarea.SetActive(false);
    }
}
