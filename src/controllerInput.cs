/*
 * Each frame, reads Unity input and turns it into movement, shooting, jet, slide and pause calls
 * on the character and navigation objects. A flag set while steering makes the stop run only once
 * after the stick returns to neutral.
 */
using UnityEngine;

public class controllerInput : MonoBehaviour
{

    public charController player_obj;
    public navManager nm;


    public float controller_sensitivity = 0.25f;

    public UnityEngine.UI.Text cinfo;
    public bool resetControls;

    void Update()
    {
        // Axis values within plus or minus controller_sensitivity count as neutral; with the
        // default 0.25, an input of 0.2 does nothing.
        if (Input.GetAxis("Horizontal") > controller_sensitivity)
        {
            resetControls = true;
            
            player_obj.moveRight(true);

        }
        else if (Input.GetAxis("Horizontal") < -controller_sensitivity)
        {
            resetControls = true;
            player_obj.moveLeft(true);

        }
        else if (resetControls)
        {
            resetMovement();
        }
        if (Input.GetButtonDown("Fire"))
        {
            player_obj.shootLaser();
        }
        if (Input.GetButtonUp("Fire"))
        {
            player_obj.stopShooting();
        }
        if (Input.GetButtonUp("Jump"))
        {
            player_obj.cancelJet();
        }
        // startJump is called on every frame that Jump is held, not just once.
        if (Input.GetButton("Jump"))
        {
            player_obj.startJump();
        }
        if (Input.GetButtonDown("Slide"))
        {
            player_obj.startSlide();
        }
        // Options pauses only while currentMenu is "game".
        if (Input.GetButtonUp("Options") && (nm.currentMenu== "game"))
        {
            nm.go.pm.pauseGame();
        
        }


    }

    /// <summary>
    /// Clears the flag and stops both directions.
    /// </summary>
    public void resetMovement()
    {
        resetControls = false;
        player_obj.moveLeft(false);
        player_obj.moveRight(false);
    }
}
