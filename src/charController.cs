/*
 * Moves a runner character along z: Update reads keys for shooting, jetpack, sliding and strafe
 * release and drains energy, while FixedUpdate strafes, steers toward lookTarget, raises or lowers
 * the jetpack, moves toward moveTarget and keeps the camera behind. Collision and trigger handlers
 * branch on tags and object names to damage, knock back, collect pickups, pause the character or
 * finish the level. Flags such as gameActive, pushback, jetpack_ready, sliding, charPaused,
 * platform and controls_blocked gate these actions, and coroutines set them and clear them again
 * after fixed waits. Energy is capped at 1 and serves as health; when it reaches zero, Update
 * starts killGame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class charController : MonoBehaviour
{
	public void Start()
	{
		// The camera position is cached once, so FixedUpdate and the reset methods only rewrite
		// its z and leave x and y as placed in the scene.
		this.cam_pos = this.cameraObject.position;
		// All pooled lasers start hidden; shootLaser activates them one at a time from this ring.
		for (int i = 0; i < this.lasers.Length; i++)
		{
			this.lasers[i].SetActive(false);
		}
	}

	public void Update()
	{
		// Input and energy drain are skipped entirely while timeScale is 0.5 or lower, so a
		// timeScale of 0 freezes shooting, jetpack, slide and drain together.
		if (Time.timeScale > 0.5f)
		{
			// The cooldown falls by 9 units per second and shootLaser fires only when it is
			// exactly 0, so a value that overshoots below zero is snapped to 0 one frame later.
			// With base_shoot_timeout 1 at 60 fps, 0.15 is removed per frame: after 7 frames it is
			// -0.05, the 8th frame sets 0, and the next shot can fire on the frame after that.
			if (this.shoot_timeout > 0f)
			{
				this.shoot_timeout -= 9f * Time.deltaTime;
			}
			else
			{
				this.shoot_timeout = 0f;
			}
			if (this.gameActive)
			{
				// While the shooting latch is set by shootLaser and not yet cleared by
				// stopShooting, a shot is attempted every frame and the cooldown limits the real
				// rate; the key check below repeats the attempt and also sets the latch.
				if (this.shooting)
				{
					this.shootLaser();
				}
				if (Input.GetKeyDown(KeyCode.X) || Input.GetKey(KeyCode.RightControl))
				{
					this.shootLaser();
				}
				if (Input.GetKeyUp(KeyCode.X) || Input.GetKeyUp(KeyCode.RightControl))
				{
					this.stopShooting();
				}
				// The release check runs before the hold check, so a key released this frame stops
				// the jetpack and is not also seen as held; a held key calls startJump every
				// frame, which acts only while jetpack is false and jetpack_ready is true.
				if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
				{
					this.cancelJet();
				}
				if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
				{
					this.startJump();
				}
				// A slide starts when the down key is released, not when it is pressed.
				if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S))
				{
					this.startSlide();
				}
				// A release is seen in the frame it happens, which may run no physics step.
				if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D))
				{
					this.controls.controller_sensitivity = 0.25f;
					this.moveRight(false);
				}
				if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
				{
					this.controls.controller_sensitivity = 0.25f;
					this.moveLeft(false);
				}
				// Drain is per frame, not per second: with the default energy_drain of 0.01 at 60
				// fps, a full bar of 1 empties in 100 frames, about 1.7 seconds. The drain stops
				// while the character is paused or riding a platform.
				if (!this.charPaused && !this.platform)
				{
					this.energy -= this.energy_drain;
					this.energybar.fillAmount = this.energy;
					// The animator parameter is updated only at full time scale, with positive
					// energy and on levels above 1, while the bar fill follows energy on every
					// frame.
					if (Time.timeScale >= 1f && this.energy > 0f && this.gc.currentLevel > 1)
					{
						this.energyAnim.SetFloat("energy", this.energy);
					}
					// game_finished stops a finished level from being killed. In most cases
					// killGame clears gameActive, which ends this block, but on level 0 or below
					// of a world game it adds 1 to energy instead.
					if (this.energy <= 0f && !this.game_finished)
					{
						base.StartCoroutine(this.killGame());
					}
				}
			}
		}
	}

	public void startSlide()
	{
		// A slide needs the character grounded, not already sliding and not knocked back, so it
		// cannot be chained while resetSliding is still running.
		if (!this.pushback && this.isGrounded && !this.sliding && this.gameActive)
		{
			// Sliding out of a pause or platform restores moveTarget through resumeChar, but the
			// "slide" type skips the run animation and sound that "move" would start.
			if (this.charPaused || this.platform)
			{
				this.resumeChar("slide");
			}
			if (this.turboSpeed > 0f)
			{
				base.StartCoroutine(this.disableSpeedTrail());
			}
			this.gc.sc.playSound(9);
			this.btns[1].sprite = this.btnSprites[1];
			// jetpack_ready false blocks startJump during the first half of the slide;
			// resetSliding restores it after 0.5 seconds.
			this.jetpack_ready = false;
			this.sliding = true;
			this.char_anim.CrossFade("slide", 0.1f);
			this.adjustEnergy(-this.slideCost);
			this.resetLook = true;
			this.spark_particles.Play();
			// The velocity change adds slideSpeed along playerObject.forward and another
			// slideSpeed on world z. When forward is +z, the default slideSpeed of 5 gives a boost
			// of 10 along z.
			this.char_jump.AddForce(this.slideSpeed * this.playerObject.forward + new Vector3(0f, 0f, this.slideSpeed), ForceMode.VelocityChange);
			this.energyAnim.SetFloat("energy", this.energy);
			base.StartCoroutine(this.resetSliding());
		}
	}

	/// <summary>
	/// The slide ends in two 0.5 second stages: the first re-enables the jetpack, button sprite and
	/// sparks, and the second restores run audio or a cheer, stops the slide motion and clears
	/// sliding.
	/// </summary>
	public IEnumerator resetSliding()
	{
		yield return new WaitForSeconds(0.5f);
		this.btns[1].sprite = this.btnSprites[0];
		this.jetpack_ready = true;
		this.spark_particles.Stop();
		yield return new WaitForSeconds(0.5f);
		if (this.gameActive)
		{
			base.StartCoroutine(this.gc.sc.playRun());
			this.energyAnim.SetFloat("energy", this.energy);
		}
		else
		{
			// If the game ended during the slide, a cheer plays only while energy remains, so a
			// character that has run out of energy is not shown cheering.
			if (this.energy > 0f)
			{
				this.char_anim.CrossFade("cheer", 0.2f);
			}
			this.gc.sc.stopRun();
		}
		// Zeroing the velocity removes what is left of the slide impulse; it is skipped during
		// pushback, so a knockback force is not cancelled, and while turbo is active.
		if (!this.pushback && this.turboSpeed <= 0f)
		{
			this.char_jump.velocity = new Vector3(0f, 0f, 0f);
		}
		// sliding must be cleared before enableSpeedTrail starts, because that coroutine does
		// nothing while sliding is true.
		this.sliding = false;
		if (this.turboSpeed > 0f && this.gameActive)
		{
			base.StartCoroutine(this.enableSpeedTrail());
		}
	}

	public void cancelJet()
	{
		// Restoring gravity lets the body fall, and FixedUpdate then lowers jetpack_height each
		// step until landRobot runs.
		if (this.jetpack)
		{
			this.btns[0].sprite = this.btnSprites[0];
			// Only the first jp_length jetpack particle systems are stopped; the same count is
			// used wherever jetpack particles are started or stopped.
			for (int i = 0; i < this.jp_length; i++)
			{
				this.jetpack_particles[i].Stop();
			}
			base.StartCoroutine(this.gc.sc.stopJetPack());
			this.char_anim.CrossFade("land", 0.2f);
			this.jetpack = false;
			this.char_jump.useGravity = true;
		}
	}

	public void shootLaser()
	{
		// The button shows the held sprite on every call, even when the cooldown or a state flag
		// keeps a shot from firing.
		this.btns[2].sprite = this.btnSprites[1];
		if (!this.shooting && this.gameActive)
		{
			this.shooting = true;
		}
		// A shot fires only when the cooldown is exactly 0 and the character is neither sliding
		// nor knocked back.
		if (this.shoot_timeout == 0f && !this.sliding && this.gameActive && !this.pushback)
		{
			this.shoot_timeout = this.base_shoot_timeout;
			// The lasers array is a ring: lid advances before use and wraps to 0, so the first
			// shot uses index 1, and with three lasers the order is 1, 2, 0, 1. Once the ring
			// wraps, the oldest laser object is reused.
			this.lid++;
			if (this.lid >= this.lasers.Length)
			{
				this.lid = 0;
			}
			// shoot_type selects the weapon: 1 uses a single muzzle, 2 alternates right and left
			// arms through shoot_int, 3 adds a body shoot animation on the ground, 4 cycles four
			// launch points and 5 cycles five launch points with machine gun effects.
			if (this.shoot_type == 1)
			{
				this.lasers[this.lid].SetActive(true);
				// Clearing the trail drops the points left from the laser's previous flight, so no
				// streak is drawn from the old spot to the new launch point.
				this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
				// Playing from normalized time 0 restarts the flash, so rapid shots each replay it
				// from the beginning instead of continuing a running clip.
				this.blaster_muzzles[0].Play("flash", -1, 0f);
				this.lasers[this.lid].GetComponent<laserController>().spawnLaser(this.shoot_launch[0].position);
				shakeManager.Shake(0.025f, 0.1f);
			}
			else if (this.shoot_type == 2)
			{
				if (this.shoot_int == 0)
				{
					this.right_arm.Play("shoot");
					this.lasers[this.lid].SetActive(true);
					this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
					this.blaster_muzzles[0].Play("flash");
					this.lasers[this.lid].GetComponent<laserController>().spawnLaser(this.shoot_launch[0].position);
					this.shoot_int = 1;
				}
				else
				{
					// The left arm's shoot clip plays at double speed, while the right arm uses
					// its default speed.
					this.left_arm["shoot"].speed = 2f;
					this.left_arm.Play("shoot");
					this.lasers[this.lid].SetActive(true);
					this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
					this.blaster_muzzles[1].Play("flash");
					this.lasers[this.lid].GetComponent<laserController>().spawnLaser(this.shoot_launch[1].position);
					this.shoot_int = 0;
				}
				shakeManager.Shake(0.05f, 0.1f);
			}
			else if (this.shoot_type == 3)
			{
				this.lasers[this.lid].SetActive(true);
				this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
				this.blaster_muzzles[0].Play("flash", -1, 0f);
				this.lasers[this.lid].GetComponent<laserController>().spawnLaser(this.shoot_launch[0].position);
				shakeManager.Shake(0.05f, 0.1f);
				if (this.isGrounded && !this.sliding && this.gameActive && !this.charPaused)
				{
					this.char_anim.Play("shoot", -1, 0f);
				}
			}
			else if (this.shoot_type == 4)
			{
				// shoot_int indexes canonParticles, blaster_muzzles and shoot_launch together, so
				// each of these needs at least four entries for this weapon. Counting 0, 1, 2, 3,
				// 0 spreads the shots over the four barrels.
				this.canonParticles[this.shoot_int].Play();
				this.blaster_muzzles[this.shoot_int].Play("shoot", -1, 0f);
				this.lasers[this.lid].SetActive(true);
				this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
				this.lasers[this.lid].GetComponent<laserController>().spawnLaser(this.shoot_launch[this.shoot_int].position);
				this.shoot_int++;
				if (this.shoot_int >= 4)
				{
					this.shoot_int = 0;
				}
				shakeManager.Shake(0.075f, 0.1f);
			}
			else if (this.shoot_type == 5)
			{
				this.mg_particle.Play();
				// The machine gun loop is crossfaded in only if it is not already playing, so
				// holding fire keeps one running clip instead of restarting it on every shot.
				if (!this.mg_anim.IsPlaying("shoot"))
				{
					this.mg_anim.CrossFade("shoot");
				}
				if (this.isGrounded && !this.sliding && this.gameActive && !this.charPaused)
				{
					this.char_anim.Play("shoot", -1, 0f);
				}
				this.blaster_muzzles[0].Play("shoot", -1, 0f);
				this.lasers[this.lid].SetActive(true);
				this.lasers[this.lid].GetComponent<TrailRenderer>().Clear();
				// Type 5 cycles shoot_launch through indices 0 to 4, while the muzzle flash always
				// plays on muzzle 0.
				this.lasers[this.lid].GetComponent<laserController>().spawnLaser(this.shoot_launch[this.shoot_int].position);
				this.shoot_int++;
				if (this.shoot_int >= 5)
				{
					this.shoot_int = 0;
				}
				shakeManager.Shake(0.035f, 0.1f);
			}
		}
	}

	public void stopShooting()
	{
		// Releasing fire clears the latch that Update uses to repeat shots; only the machine gun
		// type has a stop effect and a stop animation.
		this.btns[2].sprite = this.btnSprites[0];
		this.shooting = false;
		if (this.shoot_type == 5)
		{
			this.mg_particle.Stop();
			this.mg_anim.CrossFade("stop");
		}
	}

	public void startJump()
	{
		// The jetpack starts only when it is not already on, jetpack_ready is true (false during
		// slides, knockback and after resets) and the game is active.
		if (!this.pushback && !this.jetpack && this.jetpack_ready && this.gameActive)
		{
			if (this.charPaused || this.platform)
			{
				this.resumeChar("jet");
			}
			this.btns[0].sprite = this.btnSprites[1];
			// Starting in the air resets thrust and height, so the climb builds up again from zero
			// instead of continuing an earlier value.
			if (!this.isGrounded)
			{
				this.thrust = 0f;
				this.jetpack_height = 0f;
			}
			if (this.jetpack_height < 0f)
			{
				this.jetpack_height = 0f;
			}
			for (int i = 0; i < this.jp_length; i++)
			{
				this.jetpack_particles[i].Play();
			}
			this.char_anim.CrossFade("jump", 0.1f);
			this.gc.sc.stopRun();
			this.jetpack = true;
			// With gravity off, FixedUpdate raises charJetPack's transform directly instead of
			// using physics forces.
			this.char_jump.useGravity = false;
			this.isGrounded = false;
			base.StartCoroutine(this.gc.sc.startJetPack());
		}
	}

	public void landRobot()
	{
		// The guard makes landing run once: FixedUpdate calls landRobot on every step with no
		// height left, and the sound and sprite reset happen only on the first call.
		if (!this.isGrounded)
		{
			this.jetpack_height = 0f;
			this.gc.sc.playSound(8);
			this.isGrounded = true;
			this.btns[0].sprite = this.btnSprites[0];
			this.energyAnim.SetFloat("energy", this.energy);
		}
	}

	public void moveRight(bool active)
	{
		// While controls_blocked is set (the first second of a pause or platform), strafe input
		// changes neither the touch flag nor the button.
		if (!this.controls_blocked)
		{
			this.touchRight = active;
			if (active)
			{
				// btns[3] is the right-hand button; btnSprites[3] is shown while held and
				// btnSprites[2] after release, the same pair moveLeft uses for btns[4].
				this.btns[3].sprite = this.btnSprites[3];
			}
			else
			{
				this.btns[3].sprite = this.btnSprites[2];
			}
			// Any move input, held or released, ends a pause or platform ride and restarts the
			// run.
			if (this.charPaused || this.platform)
			{
				this.resumeChar("move");
			}
			// On release, FixedUpdate snaps the look target back in line with the strafe object,
			// so the character faces straight ahead again.
			if (!active)
			{
				this.resetLook = true;
			}
		}
	}

	public void moveLeft(bool active)
	{
		if (!this.controls_blocked)
		{
			this.touchLeft = active;
			if (active)
			{
				this.btns[4].sprite = this.btnSprites[3];
			}
			else
			{
				this.btns[4].sprite = this.btnSprites[2];
			}
			if (this.charPaused || this.platform)
			{
				this.resumeChar("move");
			}
			if (!active)
			{
				this.resetLook = true;
			}
		}
	}

	public void FixedUpdate()
	{
		if (this.gameActive)
		{
			if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
			{
				// Keyboard input raises controller sensitivity to 2. Releasing the key restores
				// 0.25 in Update.
				this.controls.controller_sensitivity = 2f;
				this.moveRight(true);
			}
			if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
			{
				this.controls.controller_sensitivity = 2f;
				this.moveLeft(true);
			}
			// Strafing moves the strafe object's local x by strafeSpeed per physics step and
			// pushes the look target twice as fast, so the body turns toward the side it moves to.
			if (this.touchLeft && !this.pushback)
			{
				if (this.charPaused)
				{
					this.resumeChar("move");
				}
				this.playerstrafe_pos = this.playerStrafeObject.localPosition;
				this.playerstrafe_pos.x = this.playerstrafe_pos.x - this.strafeSpeed;
				this.playerStrafeObject.localPosition = this.playerstrafe_pos;
				// The look target keeps moving only while its world x is within limitX of zero;
				// this check does not stop the strafe object itself.
				if (this.lookTarget.position.x > -this.limitX)
				{
					// If the look target is still on the other side of the strafe object, it is
					// first snapped to the strafe x, so the turn starts from straight ahead.
					// Example: with strafe x 0.5 and look x 1.0, pressing left gives strafe 0.49,
					// the look target snaps to 0.49 and then moves to 0.47 with strafeSpeed 0.01.
					if (this.lookTarget.localPosition.x > this.playerStrafeObject.localPosition.x)
					{
						this.lt_pos = this.lookTarget.localPosition;
						this.lt_pos.x = this.playerStrafeObject.localPosition.x;
						this.lookTarget.localPosition = this.lt_pos;
					}
					this.lt_pos = this.lookTarget.localPosition;
					this.lt_pos.x = this.lt_pos.x - this.strafeSpeed * 2f;
					this.lookTarget.localPosition = this.lt_pos;
				}
			}
			if (this.touchRight && !this.pushback)
			{
				if (this.charPaused)
				{
					this.resumeChar("move");
				}
				this.playerstrafe_pos = this.playerStrafeObject.localPosition;
				this.playerstrafe_pos.x = this.playerstrafe_pos.x + this.strafeSpeed;
				this.playerStrafeObject.localPosition = this.playerstrafe_pos;
				if (this.lookTarget.position.x < this.limitX)
				{
					if (this.lookTarget.localPosition.x < this.playerStrafeObject.localPosition.x)
					{
						this.lt_pos = this.lookTarget.localPosition;
						this.lt_pos.x = this.playerStrafeObject.localPosition.x;
						this.lookTarget.localPosition = this.lt_pos;
					}
					this.lt_pos = this.lookTarget.localPosition;
					this.lt_pos.x = this.lt_pos.x + this.strafeSpeed * 2f;
					this.lookTarget.localPosition = this.lt_pos;
				}
			}
			if (this.resetLook)
			{
				this.lt_pos = this.lookTarget.localPosition;
				this.lt_pos.x = this.playerStrafeObject.localPosition.x;
				this.lookTarget.localPosition = this.lt_pos;
				this.resetLook = false;
			}
			// The heading is flattened to the horizontal plane, and Slerp turns only part of the
			// way each step. With a physics step of 0.02 and steerDamping 3, that is 6% of the
			// remaining angle per step.
			Vector3 forward = this.lookTarget.position - this.playerStrafeObject.position;
			forward.y = 0f;
			Quaternion lookRotation = Quaternion.LookRotation(forward);
			this.playerStrafeObject.rotation = Quaternion.Slerp(this.playerStrafeObject.rotation, lookRotation, Time.deltaTime * this.steerDamping);
			if (!this.pushback)
			{
				// Thrust grows by gas each step up to jetpack_speed. With gas 0.01 and
				// jetpack_speed 0.05 it reaches full speed after 5 steps, and charJetPack climbs
				// until it is within 0.1 of jetpack_limit, where it is clamped to the limit.
				if (this.jetpack && this.jetpack_ready)
				{
					if (this.charJetPack.position.y < this.jetpack_limit - 0.1f)
					{
						this.thrust += this.gas;
						if (this.thrust >= this.jetpack_speed)
						{
							this.thrust = this.jetpack_speed;
						}
						this.jp_pos = this.charJetPack.position;
						this.jp_pos.y = this.jp_pos.y + this.thrust;
						this.charJetPack.position = this.jp_pos;
						// jetpack_height grows by jetpack_speed and not by the real rise, so it
						// can run ahead of the actual y during the first steps of thrust.
						this.jetpack_height += this.jetpack_speed;
					}
					else
					{
						this.jp_pos = this.charJetPack.position;
						this.jp_pos.y = this.jetpack_limit;
						this.charJetPack.position = this.jp_pos;
						this.jetpack_height = this.jetpack_limit;
					}
					// The jetpack costs thrust divided by jpCost per physics step, for example
					// 0.05 / 50 = 0.001 at full thrust, on top of the per-frame drain in Update.
					this.energy -= this.thrust / this.jpCost;
					this.energybar.fillAmount = this.energy;
					if (Time.timeScale >= 1f && this.energy > 0f && this.gc.currentLevel > 1)
					{
						this.energyAnim.SetFloat("energy", this.energy);
					}
				}
				else if (this.jetpack_height > 0f)
				{
					// Without jetpack, the remaining height decays faster (twice the speed) than it is
					// counted down in y (1.5 times the speed), then landRobot fires.
					this.jetpack_height -= this.jetpack_speed * 2f;
					this.jp_pos = this.charJetPack.position;
					this.jp_pos.y = this.jp_pos.y - this.jetpack_speed * 1.5f;
					this.charJetPack.position = this.jp_pos;
					if (this.jetpack_height < 0f)
					{
						this.jetpack_height = 0f;
					}
				}
				else
				{
					this.landRobot();
				}
				if (!this.charPaused)
				{
					// Only the z difference is used, and normalizing it gives a direction of +1,
					// -1 or zero along z. Forward speed is movementSpeed plus turboSpeed in units
					// per second, applied through MovePosition.
					Vector3 moveDirection = new Vector3(0f, 0f, this.moveTarget.position.z - this.playerObject.position.z).normalized;
					this.char_jump.MovePosition(this.playerObject.position + moveDirection * (this.movementSpeed + this.turboSpeed) * Time.deltaTime);
				}
				// On a platform, the body is placed at the platform's x and z, and the strafe and
				// look targets take its x, so steering has no effect while riding.
				if (this.platform)
				{
					Vector3 platformPosition = new Vector3(this.moving_platform.position.x, this.playerObject.position.y, this.moving_platform.position.z);
					this.char_jump.MovePosition(platformPosition);
					this.playerstrafe_pos = this.playerStrafeObject.localPosition;
					this.playerstrafe_pos.x = platformPosition.x;
					this.playerStrafeObject.localPosition = this.playerstrafe_pos;
					this.lt_pos = this.lookTarget.localPosition;
					this.lt_pos.x = platformPosition.x;
					this.lookTarget.localPosition = this.lt_pos;
				}
			}
			else if (this.jetpack_height >= 0f)
			{
				this.jetpack_height -= this.jetpack_speed * 1.5f;
				this.jp_pos = this.charJetPack.position;
				this.jp_pos.y = this.jp_pos.y - this.jetpack_speed;
				this.charJetPack.position = this.jp_pos;
			}
			else
			{
				this.landRobot();
			}
			this.char_anim.SetFloat("jp", this.jetpack_height);
		}
		// The camera follows z camera_distance behind the player even when the game is not active,
		// so it keeps up with reset positions as well.
		this.cam_pos.z = this.playerObject.position.z - this.camera_distance;
		this.cameraObject.position = this.cam_pos;
	}

	public void adjustEnergy(float amount)
	{
		// Energy is raised before it is clamped, so the animator can see a value above 1 once.
		// Example: 0.9 + 0.25 sends 1.15 to the animator and stores 1.
		this.energy += amount;
		this.energyAnim.SetFloat("energy", this.energy);
		// The sound is picked by exact float equality with 0.1 and 0.25, the two pickup values
		// OnTriggerEnter tells apart; any other amount, such as the negative slide cost, plays no
		// sound.
		if (amount == 0.1f)
		{
			this.gc.sc.playSound(3);
		}
		else if (amount == 0.25f)
		{
			this.gc.sc.playSound(4);
		}
		if (this.energy > 1f)
		{
			this.energy = 1f;
		}
	}

	public void adjustHealth(float amount, string direction)
	{
		this.energyAnim.Play("popHit");
		// Armor is taken off each hit, so damage 0.2 with armor 0.05 removes 0.15 energy, and the
		// cap at 1 keeps a larger armor value from overfilling the bar.
		this.energy -= amount - this.armor;
		this.energybar.fillAmount = this.energy;
		this.energyAnim.SetFloat("energy", this.energy);
		if (this.energy > 1f)
		{
			this.energy = 1f;
		}
		// Every call to adjustHealth resets the mission status, including lethal water and death
		// hits.
		this.gc.pg.resetMissionStatus();
		// Knockback runs only while energy remains; at zero, Update's energy check starts
		// killGame, although that check is skipped while paused or on a platform.
		if (this.energy > 0f)
		{
			base.StartCoroutine(this.playerHit(direction));
		}
	}

	/// <summary>
	/// Gravity is turned back on before the downward impulse, so a character on the jetpack falls
	/// instead of hovering.
	/// </summary>
	public void pushDown()
	{
		this.char_jump.useGravity = true;
		this.char_jump.AddForce(new Vector3(0f, -7.5f, 0f), ForceMode.Impulse);
	}

	public void pushForward()
	{
		// A bump from behind ends turbo right away and cancels the pending lowerSpeed, so the
		// decay chain does not run on a speed that is already zero.
		base.CancelInvoke("lowerSpeed");
		this.turboSpeed = 0f;
		this.char_anim.speed = 1f;
		base.StartCoroutine(this.disableSpeedTrail());
		this.char_jump.useGravity = true;
		this.isGrounded = true;
		// The forward impulse of 20 along z is the same strength a hit from behind applies in
		// playerHit.
		this.char_jump.AddForce(new Vector3(0f, 0f, 20f), ForceMode.Impulse);
		this.jetpack_ready = true;
	}

	public IEnumerator pushBack()
	{
		// Cancelling lowerSpeed and setting turboSpeed to zero ends any boost before the
		// knockback.
		base.CancelInvoke("lowerSpeed");
		this.turboSpeed = 0f;
		this.char_anim.speed = 1f;
		base.StartCoroutine(this.disableSpeedTrail());
		this.jetpack_ready = false;
		// For 0.6 seconds pushback blocks input, strafing, jetpack climbing, slides, shots and
		// further crate or enemy damage; the velocity is then zeroed so the -35 impulse does not
		// carry on.
		this.pushback = true;
		this.char_jump.useGravity = true;
		this.isGrounded = true;
		this.char_jump.AddForce(new Vector3(0f, 0f, -35f), ForceMode.Impulse);
		yield return new WaitForSeconds(0.6f);
		this.pushback = false;
		this.char_jump.velocity = new Vector3(0f, 0f, 0f);
		this.jetpack_ready = true;
	}

	public IEnumerator playerHit(string dir)
	{
		this.char_jump.useGravity = true;
		this.gc.sc.playSound(2);
		// "back" means the contact was behind midpoint, so the character is thrown forward by +20;
		// any other value throws it back by -35. On the jetpack, a -15 vertical impulse is added
		// to drop it.
		if (this.jetpack)
		{
			if (dir == "back")
			{
				this.char_jump.AddForce(new Vector3(0f, -15f, 20f), ForceMode.Impulse);
			}
			else
			{
				this.char_jump.AddForce(new Vector3(0f, -15f, -35f), ForceMode.Impulse);
			}
		}
		else if (dir == "back")
		{
			this.char_jump.AddForce(new Vector3(0f, 0f, 20f), ForceMode.Impulse);
		}
		else
		{
			this.char_jump.AddForce(new Vector3(0f, 0f, -35f), ForceMode.Impulse);
		}
		// Any hit clears flawless. The goal fail animations play once per run, because gc.flawless
		// is false after the first hit in a world game.
		this.flawless = false;
		if (this.gc.flawless && this.gc.gameType == "world")
		{
			this.gc.flawless = this.flawless;
			this.gc.ui_goals[3].GetComponent<Animator>().Play("fail");
			this.gc.ui_goals[4].GetComponent<Animator>().Play("fail");
		}
		// If a knockback is already running, only the impulse and flawless change apply; otherwise
		// the full 0.7 second stun runs, which stops the jetpack, turbo and jetpack_ready.
		if (!this.pushback)
		{
			this.gc.damagePos = this.playerStrafeObject.position.z;
			this.char_hit_anim.Play("hit");
			this.gc.sc.stopRun();
			this.vignette.Play("hit");
			base.CancelInvoke("lowerSpeed");
			this.turboSpeed = 0f;
			this.char_anim.speed = 1f;
			base.StartCoroutine(this.disableSpeedTrail());
			this.jetpack_ready = false;
			this.pushback = true;
			if (this.jetpack)
			{
				this.jetpack = false;
				base.StartCoroutine(this.gc.sc.stopJetPack());
			}
			for (int i = 0; i < this.jp_length; i++)
			{
				this.jetpack_particles[i].Stop();
			}
			this.char_jump.useGravity = true;
			this.char_anim.Play("hit");
			this.isGrounded = true;
			this.chargeEnergy();
			yield return new WaitForSeconds(0.7f);
			this.pushback = false;
			base.StartCoroutine(this.gc.sc.playRun());
			this.char_jump.velocity = new Vector3(0f, 0f, 0f);
			this.jetpack_ready = true;
		}
	}

	public void startGame()
	{
		// The run starts only when nm.currentMenu is "game"; moveTarget is reset from gameType,
		// and energy is refilled to 1.
		if (this.gc.nm.currentMenu == "game")
		{
			this.energy = 1f;
			base.StartCoroutine(this.disableSpeedTrail());
			this.energybar.fillAmount = this.energy;
			this.energyAnim.SetFloat("energy", this.energy);
			this.jetpack_ready = true;
			this.char_jump.useGravity = true;
			this.game_finished = false;
			if (this.gc.gameType == "world")
			{
				this.moveTarget = this.startTarget;
			}
			else
			{
				this.moveTarget = this.startEndlessTarget;
			}
			this.gameActive = true;
			this.char_anim.CrossFade("run", 0.1f);
			base.StartCoroutine(this.gc.sc.playRun());
		}
	}

	/// <summary>
	/// Unlike startGame, this method does not check the menu or reset moveTarget, so the character
	/// continues toward the target it already had.
	/// </summary>
	public void resumeGame()
	{
		this.energy = 1f;
		this.energybar.fillAmount = this.energy;
		this.energyAnim.SetFloat("energy", this.energy);
		this.jetpack_ready = true;
		this.char_jump.useGravity = true;
		this.gameActive = true;
		this.char_anim.CrossFade("run", 0.1f);
		base.StartCoroutine(this.gc.sc.playRun());
	}

	public void OnCollisionEnter(Collision other)
	{
		string tag = other.collider.tag;
		string name = other.gameObject.name;
		// Only the first contact point is used; its z compared with midpoint's z decides whether
		// the hit counts as front or back.
		float z = other.contacts[0].point.z;
		if (tag == "enemy" || tag == "bat" || tag == "spin" || tag == "bullet")
		{
			// While a knockback runs, enemy contacts do no damage, so one bump cannot remove
			// energy twice.
			if (!this.pushback)
			{
				shakeManager.Shake(0.3f, 0.3f);
				this.impact_particle.Play();
				if (z > this.midpoint.position.z)
				{
					// Bullets, spin objects and the named obstacles listed here deal a fixed 0.28;
					// any other enemy deals the damage field, 0.2 by default.
					if (tag == "bullet" || name == "spike_tyre" || tag == "spin" || name == "Mol" || name == "Worm_2" || name == "Kogel" || name == "Spookje" || name == "Bot")
					{
						this.adjustHealth(0.28f, "front");
					}
					else
					{
						this.adjustHealth(this.damage, "front");
					}
				}
				else if (tag == "bullet" || name == "spike_tyre" || tag == "spin" || name == "Mol" || name == "Worm_2" || name == "Kogel" || name == "Spookje" || name == "Bot")
				{
					this.adjustHealth(0.28f, "back");
				}
				else
				{
					this.adjustHealth(this.damage, "back");
				}
				if (name == "spike_tyre")
				{
					shakeManager.Shake(0.3f, 0.3f);
					// A spike tyre is hit back with 105 in addition to the damage the player
					// takes.
					other.gameObject.GetComponent<tyreHealth>().hitTyre(105);
					this.chargeEnergy();
				}
				else if (name == "Kogel")
				{
					other.gameObject.SetActive(false);
					// A Kogel is hidden on contact, and its explosion spawns only if the player
					// still has energy.
					if (this.energy > 0f)
					{
						gameController.ggc.pc.spawnExplosion(other.gameObject.transform.position);
					}
				}
				else if (name == "Steen")
				{
					shakeManager.Shake(0.3f, 0.3f);
					other.gameObject.SetActive(false);
					this.impact_particle.Play();
					gameController.ggc.pc.spawnRockExplodeBig(other.gameObject.transform.position);
				}
				// A crash that empties the energy sends trackEvent with the colliding object's
				// name.
				if (this.energy <= 0f)
				{
					this.gc.mh.SendMessage("trackEvent", "Crash : " + name);
				}
			}
		}
		else if (tag == "crate" || tag == "vaas")
		{
			// Crates and vases do no damage: a contact ahead of midpoint starts pushBack, and a
			// contact behind it gives a forward push.
			if (!this.pushback)
			{
				if (z > this.midpoint.position.z)
				{
					base.StartCoroutine(this.pushBack());
				}
				else
				{
					this.pushForward();
				}
				shakeManager.Shake(0.2f, 0.2f);
			}
		}
		else if (tag == "death")
		{
			shakeManager.Shake(0.3f, 0.3f);
			this.pushDown();
			this.impact_particle.Play();
			if (name == "rol")
			{
				gameController.ggc.pc.spawnRockExplode(base.transform.position);
			}
			this.adjustHealth(1f, "back");
		}
		else if (tag == "vat")
		{
			if (!this.pushback)
			{
				if (z > this.midpoint.position.z)
				{
					this.adjustHealth(this.damage, "front");
				}
				else
				{
					this.adjustHealth(this.damage, "back");
				}
				shakeManager.Shake(0.3f, 0.3f);
				this.impact_particle.Play();
			}
		}
		else if (tag == "plank")
		{
			shakeManager.Shake(0.3f, 0.3f);
			this.pushDown();
			other.gameObject.GetComponent<plankController>().breekPlank();
		}
		else if (tag == "enemy_projectile")
		{
			// Enemy projectiles are hidden on contact and deal 0.3 even during a knockback, since
			// this branch has no pushback check.
			other.gameObject.SetActive(false);
			this.adjustHealth(0.3f, "front");
			shakeManager.Shake(0.3f, 0.3f);
			this.impact_particle.Play();
		}
		else if (tag == "ground")
		{
			// Ground contact lands the character only when it is airborne, which restarts the run
			// sound after jetpack flights and falls.
			if (!this.isGrounded)
			{
				this.landRobot();
				shakeManager.Shake(0.2f, 0.2f);
				this.land_particle.Play();
				base.StartCoroutine(this.gc.sc.playRun());
			}
		}
		else if (tag == "moving_platform")
		{
			base.StartCoroutine(this.moveOverPlatform(other.gameObject.transform));
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		string tag = other.gameObject.tag;
		if (tag == "coin")
		{
			other.gameObject.GetComponent<coinInfo>().collectCoin();
			// The coin's value from coinInfo feeds both the score and the coin count.
			this.gc.increaseScore(other.gameObject.GetComponent<coinInfo>().value, other.gameObject.transform, "score");
			this.gc.collectCoin(other.gameObject.GetComponent<coinInfo>().value);
			this.gc.pc.collectObject(other.gameObject.transform.position);
			shakeManager.Shake(0.05f, 0.1f);
		}
		else if (tag == "star")
		{
			other.gameObject.GetComponent<starInfo>().collectStar();
			this.gc.increaseScore(250, other.gameObject.transform, "score");
			this.gc.collectStar(other.gameObject.GetComponent<starInfo>().star_nmb);
			this.gc.sc.playSound(5);
			this.gc.pc.collectObject(other.gameObject.transform.position);
			shakeManager.Shake(0.1f, 0.1f);
		}
		else if (tag == "energy")
		{
			// Energy pickups are ignored at zero energy, so they cannot revive a character that
			// has already run out.
			if (this.energy > 0f)
			{
				other.gameObject.GetComponent<energyInfo>().collectEnergy();
				this.energyAnim.Play("pop");
				this.adjustEnergy(other.gameObject.GetComponent<energyInfo>().value);
				// The score and label depend on exact equality with 0.25; any other value is
				// labelled "+10% Energy" and scores 75.
				if (other.gameObject.GetComponent<energyInfo>().value == 0.25f)
				{
					this.gc.increaseScore(125, other.gameObject.transform, "+25% Energy");
					shakeManager.Shake(0.1f, 0.1f);
				}
				else
				{
					this.gc.increaseScore(75, other.gameObject.transform, "+10% Energy");
					shakeManager.Shake(0.05f, 0.1f);
				}
				this.gc.pc.collectObject(other.gameObject.transform.position);
				this.gc.collectEnergy(other.gameObject.GetComponent<energyInfo>().value);
				this.chargeEnergy();
			}
		}
		else if (tag == "turbo")
		{
			// turboSpeed is read after increaseSpeed has raised it, so the first pickup from 0
			// scores 8 × 2.5 = 20 points, and at the cap of 10 a pickup scores 80.
			this.increaseSpeed(2.5f);
			this.gc.sc.playSound(13);
			this.gc.increaseScore((int)(8f * this.turboSpeed), other.gameObject.transform, "score");
			other.gameObject.GetComponent<triggerCollider>().disableTrigger();
			shakeManager.Shake(0.1f, 0.1f);
		}
		else if (tag == "pause")
		{
			if (this.energy > 0f)
			{
				this.energyAnim.Play("pop");
				// pauseChar moves the character to this trigger's position and stops it there
				// until movement input resumes it.
				base.StartCoroutine(this.pauseChar(other.gameObject.transform));
				this.gc.sc.playSound(14);
				other.gameObject.GetComponent<triggerCollider>().disableTrigger();
				shakeManager.Shake(0.1f, 0.1f);
			}
		}
		else if (tag == "bomb")
		{
			this.gc.sc.playSound(40);
			shakeManager.Shake(0.3f, 0.3f);
			this.adjustHealth(0.38f, "front");
			this.impact_particle.Play();
			this.chargeEnergy();
			this.gc.pc.spawnExplosion(other.gameObject.transform.position);
			other.gameObject.GetComponent<triggerCollider>().disableTrigger();
		}
		else if (tag == "robotPart")
		{
			shakeManager.Shake(0.1f, 0.1f);
			this.resetLook = true;
			this.touchRight = false;
			this.touchLeft = false;
			this.moveRight(false);
			this.moveLeft(false);
			other.gameObject.GetComponent<robotPartInfo>().collectPart();
		}
		else if (tag == "setTarget")
		{
			this.moveTarget = other.gameObject.GetComponent<setTarget>().endTarget;
		}
		else if (tag == "bossMover")
		{
			// Boss movers and safeZone triggers both record a respawn point for resetToSafeZone,
			// and killGame uses it to choose its end flow.
			this.safeZone = other.transform.position;
			other.gameObject.GetComponent<bossLevelMover>().nextLevel();
		}
		else if (tag == "katapult")
		{
			other.gameObject.GetComponent<kpCollider>().switchKatapult();
		}
		else if (tag == "safeZone")
		{
			this.safeZone = other.transform.position;
		}
		else if (tag == "pushDown")
		{
			this.pushDown();
		}
		else if (tag == "water")
		{
			this.pushDown();
			shakeManager.Shake(0.3f, 0.3f);
			this.gc.pc.spawnSplash(this.playerStrafeObject.position);
			this.adjustHealth(1f, "back");
		}
		else if (tag == "death")
		{
			this.pushDown();
			shakeManager.Shake(0.3f, 0.3f);
			this.adjustHealth(1f, "back");
		}
		else if (tag == "enterSector")
		{
			this.moveTarget = other.gameObject.GetComponent<setTarget>().endTarget;
			other.gameObject.GetComponent<setTarget>().finishLevel();
		}
		else if (tag == "exitSector")
		{
			other.gameObject.GetComponent<levelExit>().pasSector();
		}
		else if (tag == "tutTarget")
		{
			other.gameObject.SetActive(false);
			this.tut.hitTutTarget();
			this.gc.increaseScore(25, other.gameObject.transform, "score");
		}
		else if (tag == "hangar_light")
		{
			base.StartCoroutine(this.gc.changeLights("hangar", 0.25f));
		}
		else if (tag == "forest_light")
		{
			base.StartCoroutine(this.gc.changeLights("forest", 0.25f));
		}
		else if (tag == "hhLight")
		{
			base.StartCoroutine(this.gc.changeLights("haunted_house", 0.25f));
		}
		else if (tag == "vallende_boom")
		{
			base.StartCoroutine(other.gameObject.GetComponent<boomVal>().laatBoomVallen());
		}
		else if (tag == "steenRol")
		{
			other.gameObject.GetComponent<steenRol>().laatSteenRollen();
		}
		else if (tag == "target")
		{
			shakeManager.Shake(0.3f, 0.3f);
			this.adjustHealth(this.damage, "front");
			this.impact_particle.Play();
			this.chargeEnergy();
		}
		else if (tag == "forbidden")
		{
			shakeManager.Shake(0.15f, 0.2f);
			base.StartCoroutine(this.pushBack());
		}
		else if (tag == "tutFinish")
		{
			this.gc.pc.spawnConfetti(other.gameObject.transform.position);
			this.gc.sc.playSound(26);
			base.StartCoroutine(levelContainer.wlc.tut.finishTut());
			this.gc.stopTimer();
			// This branch shares the finish flow with the Finish tag: levels above 0 run
			// finishGame and the bonus check, while level 0 completes the tutorial level at
			// moveTarget's z.
			if (this.gc.currentLevel > 0)
			{
				base.StartCoroutine(this.finishGame());
				this.setUIStats();
				base.StartCoroutine(this.gc.checkBonusScore(this.energy, this.flawless, this.moveTarget.position.z));
			}
			else
			{
				base.StartCoroutine(this.gc.completeTutorialLevel(this.moveTarget.position.z));
			}
		}
		else if (tag == "tyre_trigger")
		{
			other.gameObject.GetComponent<spikeTyre>().pushTyre();
		}
		else if (tag == "switch")
		{
			shakeManager.Shake(0.1f, 0.1f);
			other.gameObject.GetComponent<switchCollider>().hitTrigger();
		}
		else if (tag == "turret_switch")
		{
			other.gameObject.GetComponent<turretSwitch>().switchTurret();
		}
		else if (other.gameObject.tag == "ufo_switch")
		{
			other.gameObject.GetComponent<ufoSwitch>().switchUfo();
		}
		else if (tag == "Finish")
		{
			// On level 0 the nested level check is false, so Finish there always completes the
			// tutorial level.
			if (this.gc.currentLevel == 0)
			{
				this.gc.pc.spawnConfetti(other.gameObject.transform.position);
				this.gc.sc.playSound(26);
				base.StartCoroutine(levelContainer.wlc.tut.finishTut());
				this.gc.stopTimer();
				if (this.gc.currentLevel > 0)
				{
					base.StartCoroutine(this.finishGame());
					this.setUIStats();
					base.StartCoroutine(this.gc.checkBonusScore(this.energy, this.flawless, this.moveTarget.position.z));
				}
				else
				{
					base.StartCoroutine(this.gc.completeTutorialLevel(this.moveTarget.position.z));
				}
			}
			else if (this.energy > 0f)
			{
				this.gc.stopTimer();
				base.StartCoroutine(this.finishGame());
				this.setUIStats();
				shakeManager.Shake(0.2f, 0.2f);
				base.StartCoroutine(this.gc.checkBonusScore(this.energy, this.flawless, this.moveTarget.position.z));
				this.gc.pc.spawnConfetti(other.gameObject.transform.position);
				this.gc.sc.playSound(26);
			}
		}
	}

	public void resumePause()
	{
		// Resuming from pause also clears both touch flags and realigns the look target, so a held
		// direction does not carry over.
		if (this.charPaused || this.platform)
		{
			this.resetLook = true;
			this.touchRight = false;
			this.touchLeft = false;
			this.resumeChar("move");
		}
	}

	public void startDrag(PointerEventData e)
	{
		this.resetLook = true;
		this.touchRight = false;
		this.touchLeft = false;
		this.joyStick_obj.Play("spawn");
		if (this.charPaused || this.platform)
		{
			this.resumeChar("move");
		}
		// The joystick is placed at the press point, with x clamped to at least 65.
		Vector3 pressPosition = e.pressPosition;
		if (pressPosition.x < 65f)
		{
			pressPosition.x = 65f;
		}
		this.joystick_position = pressPosition;
		this.joystick_position.x = 0f;
		this.joyStick_obj.GetComponent<Transform>().position = pressPosition;
		// startPos records the press x; moveDrag compares the finger's current x with it to choose
		// a direction.
		this.startPos = e.pressPosition.x;
	}

	public void moveDrag(PointerEventData e)
	{
		if (!this.pushback && !this.controls_blocked)
		{
			// The direction comes only from which side of the starting press the finger is now on.
			if (this.startPos - e.position.x > 0f)
			{
				this.touchRight = false;
				this.touchLeft = true;
			}
			else
			{
				this.touchRight = true;
				this.touchLeft = false;
			}
			this.joystick_position = this.joyStick_pos.position;
			this.joystick_position.x = 0f;
			// The knob follows the finger's x only while its local x is within ±66, and it is
			// clamped back to ±65 at the edges.
			if (this.joyStick_pos.localPosition.x >= -66f && this.joyStick_pos.localPosition.x <= 66f)
			{
				this.joystick_position.x = e.position.x;
				// strafeSpeed depends on how far the knob sits from the centre. With
				// maxStrafeSpeed 0.1 and moveSensitivity 1, the band within ±10 gives 0.09, the
				// band within ±30 gives 0.08 and anything farther gives 0.1.
				if (this.joyStick_pos.localPosition.x >= -10f && this.joyStick_pos.localPosition.x <= 10f)
				{
					this.strafeSpeed = this.maxStrafeSpeed - 0.01f * this.moveSensitivity;
				}
				else if (this.joyStick_pos.localPosition.x >= -30f && this.joyStick_pos.localPosition.x <= 30f)
				{
					this.strafeSpeed = this.maxStrafeSpeed - 0.02f * this.moveSensitivity;
				}
				else
				{
					this.strafeSpeed = this.maxStrafeSpeed * this.moveSensitivity;
				}
				if (this.joyStick_pos.localPosition.x <= -65f)
				{
					this.joystick_position.x = -65f;
				}
				if (this.joyStick_pos.localPosition.x >= 65f)
				{
					this.joystick_position.x = 65f;
				}
				this.joyStick_obj.GetComponent<Transform>().position = this.joystick_position;
			}
		}
	}

	public void endDrag()
	{
		// Releasing the stick stops strafing, hides the joystick and straightens the heading on
		// the next physics step.
		this.touchRight = false;
		this.touchLeft = false;
		this.joyStick_obj.Play("hide");
		this.resetLook = true;
	}

	public void increaseSpeed(float amount)
	{
		// Each call replaces the pending lowerSpeed, so only the last scheduled decay runs.
		base.CancelInvoke("lowerSpeed");
		this.turboSpeed += amount;
		// Turbo is capped at maxTurboSpeed; animation speed changes by amount / 15 only below the
		// cap and is floored at 1.
		if (this.turboSpeed >= this.maxTurboSpeed)
		{
			this.turboSpeed = this.maxTurboSpeed;
		}
		else
		{
			this.char_anim.speed += amount / 15f;
		}
		base.StartCoroutine(this.enableSpeedTrail());
		if (this.char_anim.speed < 1f)
		{
			this.char_anim.speed = 1f;
		}
		// A boost holds for 2.25 seconds, and then lowerSpeed steps down by 1.5 every 0.25
		// seconds. Example: 2.5 becomes 1.0, then -0.5, and the next call resets turbo to 0 with
		// normal animation speed.
		if (amount < 0f)
		{
			base.Invoke("lowerSpeed", 0.25f);
		}
		else
		{
			base.Invoke("lowerSpeed", 2.25f);
		}
	}

	public void lowerSpeed()
	{
		base.CancelInvoke("lowerSpeed");
		if (this.turboSpeed > 0f)
		{
			this.increaseSpeed(-1.5f);
			base.StartCoroutine(this.enableSpeedTrail());
		}
		else
		{
			this.turboSpeed = 0f;
			this.char_anim.speed = 1f;
			base.StartCoroutine(this.disableSpeedTrail());
		}
	}

	public IEnumerator killGame()
	{
		// A world game on level 0 or below does not end: it adds 1 to energy, which refills the
		// bar. All other cases stop the character and run the failure flow.
		if (this.gc.currentLevel > 0 || this.gc.gameType != "world")
		{
			this.stopChar();
			this.gc.stopTimer();
			if (this.gc.gameType != "endless")
			{
				// Levels 28, 53 and 78 each pause the matching boss object in non-endless games.
				if (this.gc.currentLevel == 28)
				{
					this.gc.ll.boss1.pauseBoss();
				}
				else if (this.gc.currentLevel == 53)
				{
					this.gc.ll.boss2.pauseBoss();
				}
				else if (this.gc.currentLevel == 78)
				{
					this.gc.ll.boss3.pauseBoss();
				}
			}
			this.platform = false;
			this.energyAnim.Play("finish");
			this.gameActive = false;
			this.char_jump.useGravity = true;
			this.char_jump.AddForce(new Vector3(0f, -15f, 0f), ForceMode.Impulse);
			this.char_anim.CrossFade("die", 0.1f);
			this.gc.sc.playSound(10);
			this.gc.sc.stopRun();
			this.chargeEnergy();
			this.gc.pc.spawnDeathExplosion(this.playerStrafeObject.position);
			this.vignette.Play("hit");
			shakeManager.Shake(0.3f, 0.2f);
			if (cbSystemManager.platform == "mobile")
			{
				// On mobile the failure screenshot waits a random 0.1 to 0.4 seconds.
				yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));
				base.StartCoroutine(this.takeScreenShot("fail"));
			}
			this.gc.nm.gameUI.Play("hide");
			if (cbSystemManager.iphonex)
			{
				this.gc.camAnim.Play("show_x");
			}
			else
			{
				this.gc.camAnim.Play("show");
			}
			this.gc.cam_shown = true;
			yield return new WaitForSeconds(0.3f);
			// resetChar sets safeZone to (0, 1.2, 0), so a different value means a safeZone or
			// bossMover trigger was passed. Mobile then calls rm.showEnergyPopup instead of
			// ending; every other case shows the energy-lost title and calls endGame after 0.9
			// seconds.
			if (this.safeZone != new Vector3(0f, 1.2f, 0f))
			{
				if (cbSystemManager.platform == "mobile")
				{
					this.rm.showEnergyPopup();
				}
				else
				{
					this.gc.energyLost_title.SetActive(true);
					this.gc.energyLost_title.GetComponent<Animator>().Play("showEnergyLost", -1, 0f);
					yield return new WaitForSeconds(0.9f);
					this.endGame();
				}
			}
			else
			{
				this.gc.energyLost_title.SetActive(true);
				this.gc.energyLost_title.GetComponent<Animator>().Play("showEnergyLost", -1, 0f);
				yield return new WaitForSeconds(0.9f);
				this.endGame();
			}
		}
		else if (this.gc.currentLevel <= 0)
		{
			this.energy += 1f;
		}
	}

	public void endGame()
	{
		if (this.gc.gameType == "world")
		{
			// For world games, game_finished keeps a finished level from also being recorded as
			// failed. World 0 resets the tutorial level instead of saving progress.
			if (!this.game_finished)
			{
				if (this.gc.currentWorld == 0)
				{
					base.StartCoroutine(levelContainer.wlc.tut.resetTutLevel());
				}
				else
				{
					// Distance is the strafe object's z at failure, added to the running total
					// before the robot's progress is saved.
					this.gc.pg.distance_covered += this.playerStrafeObject.position.z;
					this.gc.pg.time_played += this.gc.time_played;
					this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().time_played += this.gc.time_played;
					this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().saveProgress();
					this.gc.finishLevel("FAILED!");
				}
			}
		}
		else
		{
			this.gc.finishLevel("endless");
		}
	}

	public IEnumerator finishGame()
	{
		if (this.gc.gameType == "world")
		{
			this.char_anim.CrossFade("cheer", 0.2f);
		}
		this.gc.sc.stopRun();
		this.gc.stopTimer();
		this.gc.checkGoalsCompleted();
		this.game_finished = true;
		this.platform = false;
		this.energyAnim.Play("finish");
		shakeManager.Shake(0.2f, 0.2f);
		// With gravity off, the character stays at its height while it cheers, and gameActive
		// remains true for ss_complete_timer plus 0.25 seconds, so FixedUpdate keeps moving it
		// until then.
		this.char_jump.useGravity = false;
		yield return new WaitForSeconds(this.ss_complete_timer);
		// No completion screenshot is taken on levels 28, 53 and 78, the three levels that
		// killGame treats as boss levels.
		if (this.gc.currentLevel != 28 && this.gc.currentLevel != 53 && this.gc.currentLevel != 78)
		{
			base.StartCoroutine(this.takeScreenShot("complete"));
		}
		yield return new WaitForSeconds(0.25f);
		this.gameActive = false;
	}

	public void finishBoss()
	{
		// stopChar clears gameActive and zeroes the velocity, so the character stays at the boss
		// position.
		this.stopChar();
		this.char_anim.CrossFade("cheer", 0.2f);
		this.gc.sc.stopRun();
		this.gc.stopTimer();
		this.gc.checkGoalsCompleted();
		this.gc.pc.spawnConfetti(this.playerObject.position);
		this.right_arm.Play("shoot");
		this.platform = false;
		this.energyAnim.Play("finish");
		this.gameActive = false;
	}

	public IEnumerator moveOverPlatform(Transform mp)
	{
		// The platform flag stops a repeat collision from restarting the ride. tempTarget keeps
		// the old moveTarget for resumeChar, and controls stay blocked for 1 second so input
		// cannot end the ride at once.
		if (!this.platform)
		{
			this.resetLook = true;
			this.touchRight = false;
			this.touchLeft = false;
			this.controls_blocked = true;
			this.turboSpeed = 0f;
			this.char_anim.speed = 1f;
			base.StartCoroutine(this.disableSpeedTrail());
			if (this.jetpack)
			{
				this.jetpack = false;
				base.StartCoroutine(this.gc.sc.stopJetPack());
			}
			for (int i = 0; i < this.jp_length; i++)
			{
				this.jetpack_particles[i].Stop();
			}
			this.char_jump.useGravity = true;
			this.char_anim.CrossFade("idle", 0.1f);
			this.gc.sc.stopRun();
			this.tempTarget = this.moveTarget;
			this.moving_platform = mp;
			this.platform = true;
			yield return new WaitForSeconds(1f);
			this.controls_blocked = false;
		}
	}

	public IEnumerator pauseChar(Transform pos)
	{
		this.resetLook = true;
		this.touchRight = false;
		this.touchLeft = false;
		this.controls_blocked = true;
		this.turboSpeed = 0f;
		this.char_anim.speed = 1f;
		base.StartCoroutine(this.disableSpeedTrail());
		this.btns[3].sprite = this.btnSprites[2];
		this.btns[4].sprite = this.btnSprites[2];
		if (this.jetpack)
		{
			this.jetpack = false;
			base.StartCoroutine(this.gc.sc.stopJetPack());
		}
		for (int i = 0; i < this.jp_length; i++)
		{
			this.jetpack_particles[i].Stop();
		}
		this.char_jump.useGravity = true;
		this.char_anim.CrossFade("idle", 0.1f);
		this.gc.sc.stopRun();
		this.gc.increaseScore(50, pos, "score");
		this.tempTarget = this.moveTarget;
		// moveTarget becomes the pause trigger, so the character first moves to it; 0.1 seconds
		// later charPaused stops forward motion and zeroes the velocity, and input is unblocked 1
		// second after that.
		this.moveTarget = pos;
		yield return new WaitForSeconds(0.1f);
		this.charPaused = true;
		this.char_jump.velocity = new Vector3(0f, 0f, 0f);
		yield return new WaitForSeconds(1f);
		this.controls_blocked = false;
	}

	public void resumeChar(string type)
	{
		this.charPaused = false;
		this.controls_blocked = false;
		this.platform = false;
		// Only the "move" type restarts the run animation and sound; every type restores
		// moveTarget from tempTarget and clears the pause and platform flags.
		if (type == "move")
		{
			this.char_anim.CrossFade("run", 0.1f);
			base.StartCoroutine(this.gc.sc.playRun());
		}
		this.moveTarget = this.tempTarget;
	}

	public void stopChar()
	{
		this.resetLook = true;
		this.gameActive = false;
		if (this.jetpack)
		{
			this.jetpack = false;
			base.StartCoroutine(this.gc.sc.stopJetPack());
		}
		for (int i = 0; i < this.jp_length; i++)
		{
			this.jetpack_particles[i].Stop();
		}
		this.turboSpeed = 0f;
		this.char_anim.speed = 1f;
		base.StartCoroutine(this.disableSpeedTrail());
		this.char_jump.useGravity = true;
		// jetpack_ready stays false, so no jetpack can start until startGame, resumeGame or a
		// knockback sets it again.
		this.jetpack_ready = false;
		this.char_jump.velocity = new Vector3(0f, 0f, 0f);
	}

	public void resetChar()
	{
		this.gc.nm.CharacterContainer.SetActive(true);
		// The render textures are released 2 seconds later, after the death view has had time to
		// hide.
		base.StartCoroutine(this.removeRenderTexture());
		if (this.gc.gameType == "world")
		{
			this.moveTarget = this.startTarget;
		}
		else
		{
			this.moveTarget = this.startEndlessTarget;
		}
		this.charPaused = false;
		this.touchRight = false;
		this.touchLeft = false;
		this.gameActive = false;
		if (this.jetpack)
		{
			this.jetpack = false;
			base.StartCoroutine(this.gc.sc.stopJetPack());
		}
		for (int i = 0; i < this.jp_length; i++)
		{
			this.jetpack_particles[i].Stop();
		}
		this.btns[3].sprite = this.btnSprites[2];
		this.btns[4].sprite = this.btnSprites[2];
		this.turboSpeed = 0f;
		this.char_anim.speed = 1f;
		base.StartCoroutine(this.disableSpeedTrail());
		this.char_jump.useGravity = true;
		this.jetpack_ready = false;
		this.resetLook = true;
		this.platform = false;
		this.flawless = true;
		this.gc.flawless = this.flawless;
		this.char_anim.CrossFade("idle", 0.1f);
		this.gc.sc.stopRun();
		this.shooting = false;
		this.energy = 1f;
		this.energybar.fillAmount = this.energy;
		this.energyAnim.SetFloat("energy", this.energy);
		// The start position (0, 1.2, 0) also becomes safeZone, and killGame compares against this
		// value to tell whether a checkpoint was reached.
		this.playerObject.position = new Vector3(0f, 1.2f, 0f);
		this.playerStrafeObject.localPosition = new Vector3(0f, 0f, 0f);
		this.playerStrafeObject.rotation = Quaternion.Euler(0f, 0f, 0f);
		this.char_jump.velocity = new Vector3(0f, 0f, 0f);
		this.safeZone = this.playerObject.position;
		this.cam_pos = this.cameraObject.position;
		this.cam_pos.z = this.playerObject.position.z - this.camera_distance;
		this.cameraObject.position = this.cam_pos;
	}

	public void setUIStats()
	{
	}

	public IEnumerator takeScreenShot(string type)
	{
		this.crashCam.SetActive(true);
		this.crashUI.SetActive(true);
		if (type == "fail")
		{
			this.crashCam.GetComponent<Animator>().Play("showFail", -1, 0f);
			if (this.gc.gameType == "world")
			{
				// The failure label shows the world number counted from 1 and the level_nmb of the
				// current level.
				this.type_label.text = string.Concat(new object[]
				{
					"LEVEL ",
					this.gc.currentWorld + 1,
					"-",
					this.gc.ll.levelInfoContainers[this.gc.currentLevel].level_nmb,
					"\n<size=100>FAILED!</size>"
				});
				this.crash_logo_obj.SetActive(false);
				this.score_obj.SetActive(false);
				this.score_logo_obj.SetActive(true);
			}
			else
			{
				this.crash_logo_obj.SetActive(false);
				this.score_obj.SetActive(false);
				this.score_logo_obj.SetActive(true);
				float metersRun = this.gc.meters_run;
				// Endless distance uses whole meters below 1000 and kilometres with two decimals
				// above; for example, 1234 m gives "1.23km".
				if (metersRun < 1000f)
				{
					this.type_label.text = "I RAN:\n<size=100>" + metersRun.ToString("n0") + "m!</size>";
				}
				else
				{
					this.type_label.text = "I RAN:\n<size=100>" + (metersRun / 1000f).ToString("F2") + "km!</size>";
				}
			}
		}
		else if (type == "boss")
		{
			this.crashCam.GetComponent<Animator>().Play("showBoss", -1, 0f);
			this.type_label.text = string.Concat(new object[]
			{
				"LEVEL ",
				this.gc.currentWorld + 1,
				"-",
				this.gc.ll.levelInfoContainers[this.gc.currentLevel].level_nmb,
				"\n<size=100>COMPLETED!</size>"
			});
			this.crash_logo_obj.SetActive(false);
			this.score_obj.SetActive(false);
			this.score_logo_obj.SetActive(true);
		}
		else
		{
			this.crashCam.GetComponent<Animator>().Play("showComplete", -1, 0f);
			this.type_label.text = string.Concat(new object[]
			{
				"LEVEL ",
				this.gc.currentWorld + 1,
				"-",
				this.gc.ll.levelInfoContainers[this.gc.currentLevel].level_nmb,
				"\n<size=100>COMPLETED!</size>"
			});
			this.crash_logo_obj.SetActive(false);
			this.score_obj.SetActive(false);
			this.score_logo_obj.SetActive(true);
		}
		// Each label pair is resized after an end-of-frame wait, so the new text has been laid
		// out: label 0 gets 164 plus label 1's width, and label 2 gets 94 plus label 3's width.
		// For example, a 200-wide label 1 makes label 0 364 wide.
		yield return new WaitForEndOfFrame();
		Vector2 labelSize0 = new Vector2(164f + this.label_sizes[1].sizeDelta.x, this.label_sizes[0].sizeDelta.y);
		this.label_sizes[0].sizeDelta = labelSize0;
		Vector2 labelSize2 = new Vector2(94f + this.label_sizes[3].sizeDelta.x, this.label_sizes[2].sizeDelta.y);
		this.label_sizes[2].sizeDelta = labelSize2;
		yield return new WaitForEndOfFrame();
		labelSize0 = new Vector2(164f + this.label_sizes[1].sizeDelta.x, this.label_sizes[0].sizeDelta.y);
		this.label_sizes[0].sizeDelta = labelSize0;
		labelSize2 = new Vector2(94f + this.label_sizes[3].sizeDelta.x, this.label_sizes[2].sizeDelta.y);
		this.label_sizes[2].sizeDelta = labelSize2;
		// ReadPixels reads from the active render texture, so charDeath is made active for the
		// copy and the previous active texture is restored afterwards.
		RenderTexture previousActive = RenderTexture.active;
		RenderTexture.active = this.charDeath;
		// The last screenshot is released before the next one is taken.
		Object.Destroy(this.media_image);
		this.media_image = new Texture2D(this.charDeath.width, this.charDeath.height);
		this.media_image.ReadPixels(new Rect(0f, 0f, this.media_image.width, this.media_image.height), 0, 0);
		this.media_image.Apply();
		RenderTexture.active = previousActive;
		this.crashCam.SetActive(false);
		this.crashUI.SetActive(false);
	}

	public void shareScreenshot()
	{
		// The last captured screenshot is passed through SendMessage as "shareImage".
		this.gc.mh.SendMessage("shareImage", this.media_image);
	}

	public IEnumerator removeRenderTexture()
	{
		yield return new WaitForSeconds(2f);
		this.charDeath.Release();
		this.uiRobot.Release();
		this.uiCrate.Release();
	}

	public void chargeEnergy()
	{
		// Clearing before Play restarts the charge effect from the start even when it is still
		// playing.
		this.chargeParticle.Clear();
		this.chargeParticle.Play();
	}

	public void resetToSafeZone()
	{
		// The respawn clears the same state as resetChar, but keeps flawless and the scene
		// checkpoint. It places the player at safeZone with y forced to 1.2 and moves the camera
		// to match.
		base.StartCoroutine(this.removeRenderTexture());
		if (cbSystemManager.iphonex)
		{
			this.gc.camAnim.Play("hideDeath_x");
		}
		else
		{
			this.gc.camAnim.Play("hideDeath");
		}
		this.touchRight = false;
		this.touchLeft = false;
		this.gameActive = false;
		if (this.jetpack)
		{
			this.jetpack = false;
			base.StartCoroutine(this.gc.sc.stopJetPack());
		}
		for (int i = 0; i < this.jp_length; i++)
		{
			this.jetpack_particles[i].Stop();
		}
		this.char_jump.useGravity = true;
		this.jetpack_ready = false;
		this.resetLook = true;
		this.platform = false;
		this.char_anim.CrossFade("idle", 0.1f);
		this.gc.sc.stopRun();
		this.shooting = false;
		this.energy = 1f;
		this.energybar.fillAmount = this.energy;
		this.energyAnim.SetFloat("energy", this.energy);
		// The energy animator returns to its default state, undoing the finish state that killGame
		// played.
		this.energyAnim.Play("default");
		Vector3 position = this.safeZone;
		position.y = 1.2f;
		this.playerObject.position = position;
		this.playerStrafeObject.localPosition = new Vector3(0f, 0f, 0f);
		this.playerStrafeObject.rotation = Quaternion.Euler(0f, 0f, 0f);
		this.char_jump.velocity = new Vector3(0f, 0f, 0f);
		this.cam_pos = this.cameraObject.position;
		this.cam_pos.z = this.playerObject.position.z - this.camera_distance;
		this.cameraObject.position = this.cam_pos;
	}

	public IEnumerator enableSpeedTrail()
	{
		// Nothing happens while sliding; resetSliding starts this coroutine again once the slide
		// ends.
		if (!this.sliding)
		{
			float t = 0f;
			float baseTrail = this.speedTrail.time;
			while (t <= 1f)
			{
				// Unscaled time eases the trail over 0.25 seconds even when timeScale is 0, and
				// SmoothStep gives an ease-in and ease-out from the current trail time to 0.25.
				t += Time.unscaledDeltaTime / 0.25f;
				this.speedTrail.time = Mathf.Lerp(baseTrail, 0.25f, Mathf.SmoothStep(0f, 1f, t));
				if (t >= 1f)
				{
					yield return 0;
				}
				yield return 0;
			}
			// The trail is enabled only after its time has reached 0.25.
			this.speedTrail.enabled = true;
		}
	}

	public IEnumerator disableSpeedTrail()
	{
		float t = 0f;
		// The trail length eases from its current time to 0 over 0.25 unscaled seconds, and the
		// renderer is then disabled.
		float baseTrail = this.speedTrail.time;
		while (t <= 1f)
		{
			t += Time.unscaledDeltaTime / 0.25f;
			this.speedTrail.time = Mathf.Lerp(baseTrail, 0f, Mathf.SmoothStep(0f, 1f, t));
			if (t >= 1f)
			{
				yield return 0;
			}
			yield return 0;
		}
		this.speedTrail.enabled = false;
	}

	public float camera_distance = 5f;

	public float ss_timer = 0.1f;

	public float ss_complete_timer = 0.18f;

	public Transform cameraObject;

	public Transform playerObject;

	public Transform playerStrafeObject;

	public Transform lookTarget;

	public Transform moveTarget;

	public Transform startTarget;

	public Transform startEndlessTarget;

	public bool resetLook;

	public float steerDamping = 3f;

	/// <summary>
	/// Extra forward speed added to movementSpeed; increaseSpeed raises it, lowerSpeed lowers it,
	/// and it is capped at maxTurboSpeed.
	/// </summary>
	public float turboSpeed;

	/// <summary>
	/// Strafe distance per physics step; moveDrag sets it from the joystick offset.
	/// </summary>
	public float strafeSpeed = 0.01f;

	public float maxStrafeSpeed = 0.1f;

	public float limitX = 5f;

	public bool isGrounded = true;

	public float slideSpeed = 5f;

	public float thrust;

	/// <summary>
	/// Jetpack climb counter: FixedUpdate raises and lowers it, the animator receives it as "jp",
	/// and landRobot is called once it is used up.
	/// </summary>
	public float jetpack_height;

	public float jetpack_limit;

	public bool jetpack;

	public Transform charJetPack;

	public Animator char_anim;

	public Animator char_hit_anim;

	public Rigidbody char_jump;

	public bool pushback;

	public Animator energyAnim;

	public float movementSpeed = 1f;

	public float gas = 0.01f;

	public bool jetpack_ready = true;

	public float jetpack_speed = 0.05f;

	public float jpCost = 50f;

	public Image energybar;

	/// <summary>
	/// Energy doubles as health and as the energy bar fill; it is capped at 1 and ends the run at 0
	/// or below.
	/// </summary>
	public float energy = 1f;

	public float energy_drain = 0.01f;

	public Image healthbar;

	public float health = 1f;

	public bool gameActive;

	public bool flawless = true;

	public float damage = 0.2f;

	public float controller_sensitivity = 0.1f;

	public bool touchLeft;

	public bool touchRight;

	public bool shooting;

	public GameObject[] lasers;

	/// <summary>
	/// Index of the most recently fired laser in the lasers ring.
	/// </summary>
	public int lid;

	public tutController tut;

	public gameController gc;

	public rechargeManager rm;

	public ParticleSystem impact_particle;

	public ParticleSystem land_particle;

	public Animator vignette;

	public Image[] btns;

	public Sprite[] btnSprites;

	public float armor;

	public controllerInput controls;

	public RaycastHit hit;

	public float distanceToGround;

	public float slideCost = 0.075f;

	public bool sliding;

	public ParticleSystem spark_particles;

	/// <summary>
	/// Arm or barrel counter; its range depends on shoot_type: 0 to 1, 0 to 3 or 0 to 4.
	/// </summary>
	public int shoot_int;

	public int shoot_type = 1;

	public Transform[] shoot_launch;

	public Animator[] blaster_muzzles;

	public ParticleSystem[] canonParticles;

	/// <summary>
	/// Cooldown until the next shot; shootLaser fires only when it is exactly 0.
	/// </summary>
	public float shoot_timeout;

	public float base_shoot_timeout = 1f;

	public ParticleSystem mg_particle;

	public Animation mg_anim;

	public Animation left_arm;

	public Animation right_arm;

	/// <summary>
	/// Number of jetpack_particles entries that are started and stopped together.
	/// </summary>
	public int jp_length;

	public ParticleSystem[] jetpack_particles;

	private float controller_axis;

	private Vector3 lt_pos = new Vector3(0f, 0f, 0f);

	private Vector3 playerstrafe_pos = new Vector3(0f, 0f, 0f);

	private Vector3 jp_pos = new Vector3(0f, 0f, 0f);

	public Vector3 cam_pos = new Vector3(0f, 0f, 0f);

	public Transform midpoint;

	public bool allowMove = true;

	public Animator joyStick_obj;

	public Transform joyStick_pos;

	public float startPos;

	public bool game_finished;

	public bool charPaused;

	/// <summary>
	/// moveTarget saved before a pause or platform ride; resumeChar restores it.
	/// </summary>
	public Transform tempTarget;

	public bool controls_blocked;

	public Transform moving_platform;

	public bool platform;

	public Transform load_target;

	private Vector3 joystick_position = new Vector3(0f, 0f, 0f);

	public float moveSensitivity = 1f;

	public GameObject mh;

	public float maxTurboSpeed = 10f;

	public GameObject crashCam;

	public Texture2D media_image;

	public RenderTexture charDeath;

	public RenderTexture uiRobot;

	public RenderTexture uiCrate;

	public Text type_label;

	public GameObject score_obj;

	public Text score_label;

	public GameObject crash_logo_obj;

	public GameObject score_logo_obj;

	public GameObject crashUI;

	public RectTransform[] label_sizes;

	public ParticleSystem chargeParticle;

	/// <summary>
	/// Respawn point used by resetToSafeZone; its value compared with the start position decides
	/// which failure flow killGame runs.
	/// </summary>
	public Vector3 safeZone;

	public TrailRenderer speedTrail;
}
