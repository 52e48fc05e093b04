/*
 * Runs a timed switch puzzle. The switches are shown one after another every half second, and only
 * the switch whose index equals the randomly chosen correct_trigger gets the second sprite. A hit
 * goes through hitTrigger, which stops the cycle and disables every trigger. A correct hit then
 * opens the obstacle for the current switch_type; a wrong hit sets off the spike or trap
 * animations. resetSwitch restores the closed state for that type and restarts the cycle, and it
 * runs on every enable and disable.
 */
using UnityEngine;
using System.Collections;

public class switchInfo : MonoBehaviour {
		public int 			correct_trigger;				//id of the trigger that will open the door
		public SpriteRenderer[]		switches;					//gameobjects of switches
		public Animator[]			switchAnim;						//animator for switches
		public Sprite[]	switchStates; //sprites for switch
		public Collider[]			triggers;							//colliders for switches
  public string switch_type = "door";
		public Animation 	door;								//animation of door
		public GameObject	container;						//door container, disables collider on close
		public Animation[]		spikes;							//animation of spikes
  public Animation rotator;
  public Rigidbody rb;
  public Transform pickup_obj;
  public Vector3 pickup_pos;
  public ParticleSystem[] smoke;
  public Transform[] spikes_pos;
  public bool switch_of;

  //reset step switches on switch enable
  void OnEnable ()
  {
    resetSwitch ();
  }
  void OnDisable ()
  {
    resetSwitch ();
    // Still needed after resetSwitch, because resetSwitch ends by calling cycleSwitches, which
    // schedules the next cycle.
    CancelInvoke ("cycleSwitches");
    StopAllCoroutines ();
  }
  //reset switch
  public void resetSwitch ()
  {
    CancelInvoke ("cycleSwitches");
    // Random.Range with ints excludes the upper bound, so the correct switch is 0, 1 or 2. cs is
    // not reset here, so the cycle resumes from wherever it stopped.
    this.correct_trigger = Random.Range (0, 3); 
        if (this.switch_type == "door")
        {
          this.door.Play ("default_closed");
          for (int i = 0; i < this.spikes.Length; i++)
            this.spikes [i].Play ("hidden");
          this.container.SetActive (true);
        }else  if (this.switch_type == "spikes")
        {
          for (int i = 0; i < this.spikes.Length; i++)
            this.spikes [i].Play ("hidden");
          this.container.SetActive (true);
        }else  if (this.switch_type == "kooi")
        {
          for (int i = 0; i < this.spikes.Length; i++)
            this.spikes [i].Play ("hidden");
          this.rb.constraints = RigidbodyConstraints.FreezePosition;
          this.rb.useGravity = false;
          this.pickup_obj.localPosition = this.pickup_pos;
          this.door.Play ("idle");
          this.rotator.Play ("loop");
        }
        else if (this.switch_type == "plank")
        {
          door.Play("idle");
          container.SetActive(true);
        }
    for (int i = 0; i < this.triggers.Length; i++)
    {
			this.triggers [i].enabled = true;
		}
		this.cycleSwitches ();
	}

  public int cs,old_cs;
		//loop for switches, enable/disable next switch
		public void cycleSwitches(){
    // Cancelling first keeps a direct call, such as the one from resetSwitch, from leaving two
    // cycles scheduled.
    CancelInvoke ("cycleSwitches");
    // The hide and show animations play only while the game is active; the sprite below is updated
    // either way.
    if (gameController.ggc.char_obj.gameActive)
      this.switchAnim [this.old_cs].Play ("hide");
		if (this.cs == this.correct_trigger) {
				this.switches [this.cs].sprite = this.switchStates[1];
		} else {
        this.switches [this.cs].sprite = this.switchStates[0];
		}
    if (gameController.ggc.char_obj.gameActive)
      this.switchAnim [this.cs].Play ("show");
    this.nextSwitch ();
	}

		public void nextSwitch()
		{
    // With 3 switches, cs 2 becomes 0 and old_cs becomes 2, so the next call hides switch 2 and
    // shows switch 0.
    this.old_cs = this.cs;
    this.cs ++;
			if (this.cs >= this.switches.Length)
				cs = 0;
			Invoke ("cycleSwitches", 0.5f);
		}
    //a switch has been hit
		public IEnumerator hitTrigger(int nmb ){
    
    CancelInvoke ("cycleSwitches");
    // The cycle is cancelled so no switch is shown or hidden while the result plays. The triggers
    // disabled below are turned back on by resetSwitch.
    if (nmb == this.correct_trigger)
    {
      if (this.switch_type == "door")
      {
        this.smoke [0].Play ();
        this.container.SetActive (false);
      }
      if (this.switch_type == "spikes")
      {
        this.smoke [0].Play ();
        this.container.SetActive (false);
      }
      if (this.switch_type == "kooi")
      {
        this.smoke [0].Play ();
        this.rotator.Stop ();
        this.door.Play ("open");
        this.rb.useGravity = true;
        // With gravity on and only X and Z frozen, the body falls straight down.
        this.rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
      }
      if (this.switch_type == "plank")
      {
          this.smoke[0].Play();
          this.container.SetActive(false);
      }
      for (int i = 0; i < this.switches.Length; i++)
      {
          this.switches[i].sprite = switchStates[1];
          this.switchAnim [i].Play ("show_end");
          this.triggers [i].enabled = false;
      }
      shakeManager.Shake (0.25f, 0.1f);
      gameController.ggc.sc.playSound (14);
    } else
    {
      shakeManager.Shake (0.25f, 0.1f);
      gameController.ggc.sc.playSound (18);
      for (int i = 0; i < this.switches.Length; i++)
      {
          this.switches[i].sprite = switchStates[0];
          this.switchAnim [i].CrossFade ("show_end", 0.1f);
          this.triggers [i].enabled = false;
      }
      if (this.switch_type == "door")
      {
        this.door.Play ("open");
        this.smoke [1].Play ();
        this.container.SetActive (false);
        for (int i = 0; i < this.spikes.Length; i++)
        {
          this.spikes [i].Play ("fast");
          // Each spike starts 0.1 s after the one before it, so with 5 spikes the last starts 0.4
          // s after the first.
          yield return new WaitForSeconds (0.1f);
        }
      }
      if (this.switch_type == "plank")
      {
          door.Play("enable");
          this.smoke[1].Play();
      }
      if (this.switch_type == "spikes")
      {
        // counter alternates between 0 and 1, so even-indexed spikes play fast and odd-indexed
        // ones play medium, all in the same frame.
        int counter = 0;
        for (int i = 0; i < this.spikes.Length; i++)
        {
          if (counter == 0)
          {
            this.spikes [i].Play ("fast");
            counter ++;
          } else
          {
            this.spikes [i].Play ("medium");
            counter = 0;

          }
        }
        this.smoke [1].Play ();
      }
      if (this.switch_type == "kooi")
      {
        int counter = 0;
        for (int i = 0; i < this.spikes.Length; i++)
        {
          if (counter == 0)
          {
            this.spikes [i].Play ("default");
            counter ++;
          } else
          {
            this.spikes [i].Play ("schuin");
            counter = 0;

          }
          shakeManager.Shake (0.1f, 0.1f);
          // spikes_pos is read with the same index, so it needs at least as many entries as
          // spikes.
          gameController.ggc.pc.spawnExplosionSoft (this.spikes_pos[i].position);
          yield return new WaitForSeconds (0.1f);
        }
      }
		}
		//switch is hit, disable trigggers and either open door or play wrong sound to indicate that the other trigger is the correct one
	}

  private void stopSwitch()
  {

  }
}
