/*
 * Switches between menu screens and the header above them. showWorldMode opens screen 1,
 * showWorldLevels screen 2 and showRobotWorkshop screen 3. Each of them starts goToMenu, which
 * plays the hide animation of the current screen, shows the new screen 0.2 s later and deactivates
 * the old one after 0.5 s. showHeader sets the header's title, subtitle, icons and star count.
 * current_ui holds the index of the visible screen and currentMenu holds a name for it; goBack
 * reads both to choose the screen to return to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class uiControllerPC : MonoBehaviour
{
  public string currentMenu = "";
  public GameObject[] btns;
  public GameObject[] uiScreens;
  public GameObject header;
  public int current_ui;
	public GameObject[] header_icons;
  public Text					header_title;	    //Title in header
	public Text					header_subtitle;	//Subtitle in header
  public Text         global_stars;     //number of stars
  public Text         global_coins;     //number of coins

  public Text         world_stars;      //number of stars
  public Text         world_stars_sub;  //number of stars

  public int					currentWorld;			    //id of current world 
	public worldInfo[]	worldContainers;	    //list of all worlds with information (see worldInfo.cs for more information)
  public int scroll_lvl,
        scroll_world;

  public GameObject[] levelContainers;
  public levelInfo[] levelInfoContainers; //list of all levels with information (see levelInfo.cs for more information)
	public RectTransform[]		level_scroll_containers;

  public progressController pg;
  public uiManager ui;

  private int max_stars;
  private int total_stars;

  public void setButtonState(int nmb)
  {
    if (nmb != 2)
    {
      if (UnityEngine.EventSystems.EventSystem.current != this.btns[nmb])
      {
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.btns[nmb]);
      }
    }
  }

  public void nextBtn()
  {
  }
  public void prevBtn()
  {
    AxisEventData axisEvent = new AxisEventData(UnityEngine.EventSystems.EventSystem.current);
    axisEvent.moveDir = MoveDirection.Left;
    print(axisEvent.selectedObject);
    print(axisEvent);
    print(UnityEngine.EventSystems.EventSystem.current);
    ExecuteEvents.Execute(axisEvent.selectedObject, axisEvent, ExecuteEvents.moveHandler);
  }
	
  public IEnumerator goToMenu(int menu_nmb)
  {
    // The hide animation starts from its first frame (layer -1, time 0), even if the clip was
    // partway through.
    uiScreens[current_ui].GetComponent<Animator>().Play("hide", -1, 0);
    StartCoroutine(hideMenu(this.current_ui));
    yield return new WaitForSeconds(0.2f);
    this.uiScreens[menu_nmb].SetActive(true);
    this.setButtonState(menu_nmb);
    // Screen 2 is skipped by setButtonState and instead selects the first button in the current
    // world's level list.
    if (menu_nmb == 2)
    {
      UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.levelContainers[this.currentWorld].GetComponent<scrollMover>().btns[0]);
    }
    this.uiScreens[menu_nmb].GetComponent<Animator>().Play("show", -1, 0);
    // hideMenu received the old index as an argument, so updating current_ui here cannot make it
    // hide the new screen.
    this.current_ui = menu_nmb;
  }
  public IEnumerator hideMenu(int nmb)
  {
    yield return new WaitForSeconds(0.5f);
    this.uiScreens[nmb].SetActive(false);
  }

  public IEnumerator showHeader(int nmb)
  {
    // nmb picks the header state. 0 hides the header, 1 shows it for world mode, and 2 switches it
    // back to world mode while it is visible. 3 shows the current world's title, and 4 shows the
    // robot workshop.
    if (nmb == 0)
    {
      //hide
      this.header.GetComponent<Animator>().Play("hide", -1, 0);
      yield return new WaitForSeconds(0.2f);
      this.header.SetActive(false);
    }
    if (nmb == 1 || nmb == 2)
    {
  for (int i = 0; i < this.header_icons.Length; i++)
        this.header_icons[i].SetActive(false);
      if (nmb == 1)
      {
        yield return new WaitForSeconds(0.2f);
        this.header.SetActive(true);
        this.header_icons[0].SetActive(true);
        this.header.GetComponent<Animator>().Play("Show", -1, 0);
      }
      else
      {
        this.header.SetActive(true);
        this.getProgress();
        this.header.GetComponent<Animator>().Play("switch", -1, 0);
        yield return new WaitForSeconds(0.1f);
    }
     // States 1 and 2 both end here, with the world mode texts and the total star count worked out
     // by getProgress.
     this.header_title.text = ("WORLD MODE");
     this.header_subtitle.text = ("CHOOSE A WORLD.");
      this.getProgress();
      this.global_stars.text = ("" + this.total_stars);
			this.header_icons [0].SetActive (true);
    }
    if (nmb == 3)
    {
      this.header.GetComponent<Animator>().Play("switch", -1, 0);
      yield return new WaitForSeconds(0.2f);
	     this.header_title.text = (this.worldContainers [currentWorld].world_nmb+". "+this.worldContainers [currentWorld].world_title);  
      this.header_subtitle.text = ("SELECT A LEVEL.");
      this.getProgress();

      for (int i = 0; i < this.header_icons.Length; i++)
        this.header_icons[i].SetActive(false);
      this.header_icons[1].SetActive(true);
    }
    if (nmb == 4)
    {
      yield return new WaitForSeconds(0.2f);
      this.header.SetActive(true);
      this.header.GetComponent<Animator>().Play("Show", -1, 0);
      this.header_title.text = ("ROBOT WORKSHOP");
      this.header_subtitle.text = ("SELECT AND UPGRADE YOUR ROBOTS.");
      this.getProgress();
      for (int i = 0; i < this.header_icons.Length; i++)
        this.header_icons[i].SetActive(false);
      this.header_icons[2].SetActive(true);
    }
  }

  public void goBack()
  {
    int nmb = 0;
    bool goBack = true;
    // Screen 1 goes back to screen 0 and hides the header, and screen 2 goes back to world select.
    // Other screens are matched by currentMenu: the workshop returns to screen 0, while the
    // upgrade view only switches back to robot selection on the same screen.
    if (this.current_ui == 1)
    {
      nmb = 0;
      StartCoroutine(this.showHeader(0));
    }
    else if (this.current_ui == 2)
    {
      nmb = 1;
      StartCoroutine(this.showHeader(2));
    }
    else if (this.currentMenu == "robot_workshop")
    {
      nmb = 0;
      StartCoroutine(this.showHeader(0));
    } else if (this.currentMenu == "robot_upgrade")
    {
      this.showRobotSelect();
      goBack = false;
    }
    if (nmb != this.current_ui && goBack == true)
    {
      StartCoroutine(this.goToMenu(nmb));
    }
  }


  public void showWorldMode()
  {
    StartCoroutine(this.goToMenu(1));
    StartCoroutine(this.showHeader(1));
    this.currentMenu = "world_select";
    // goToMenu runs straight through to its first wait, so the old screen has already started
    // hiding before current_ui changes here.
    this.current_ui = 1;
    for (int i = 0; i < this.worldContainers.Length; i++)
    {
      this.worldContainers[i].loadLevelInfo();
    }
  }
  public void showWorldLevels(int id)
  {
   
    StartCoroutine(this.goToMenu(2));
    this.currentMenu = "level_select";
    this.current_ui = 2;
    this.currentWorld = id;
    for (int i = 0; i < this.levelContainers.Length; i++)
    {
      this.levelContainers[i].SetActive(false);
    }
    // Every level container is turned off first, so only the chosen world's list stays active.
    this.levelContainers[this.currentWorld].SetActive(true);

    worldInfo wo = this.worldContainers[this.currentWorld];
    wo.loadLevelInfo();
    // This local max_stars is the world's own total and does not change the field that getProgress
    // fills.
    int max_stars = wo.max_stars;
    int stars = wo.world_stars;
    this.world_stars.text = stars + " / " + max_stars;


    StartCoroutine(this.showHeader(3));
    // The saved scroll position is stored per world as a float and truncated to an int.
    // PlayerPrefs returns 0 when the key is missing.
    this.scroll_lvl = (int)PlayerPrefs.GetFloat("rr_scroller_pos_world_" + this.currentWorld);

  }

  public void showStats()
  {
    this.pg.loadProgress();
  }

  public void showRobotWorkshop()
  {
    StartCoroutine(this.goToMenu(3));
    this.pg.showStartRobot();
    this.currentMenu = "robot_workshop";
    this.current_ui = 3;
    StartCoroutine(this.showHeader(4));

  }

  public void showRobotUpgrade(string type)
  {
    this.pg.showUpgrade(type);
    this.currentMenu = "robot_upgrade";
    this.uiScreens[3].GetComponent<Animator>().Play("switch_upgrade", -1, 0);
    // The upgrade and select views share screen 3. They differ only in the animation state and the
    // selected button: btns[4] here, btns[3] in showRobotSelect.
    UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.btns[4]);
  }

  public void showRobotSelect()
  {
    this.pg.showRobotSelect_so();
    this.currentMenu = "robot_workshop";
    this.uiScreens[3].GetComponent<Animator>().Play("switch_select", -1, 0);
    UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.btns[3]);

  }

  public void getProgress()
  {
    // Both totals restart from zero on each call, so repeated calls do not add up. Each world's
    // level info is reloaded before the per-level stars are summed.
    max_stars = 0;
    total_stars = 0;
    for (int i = 0; i < this.worldContainers.Length; i++)
    {
      this.worldContainers[i].loadLevelInfo();

    }

    for (int i = 0; i < this.levelInfoContainers.Length; i++)
    {
      total_stars += this.levelInfoContainers[i].level_stars;
      max_stars += this.levelInfoContainers[i].max_stars;

    }
  }

}
