using UnityEngine;

public partial class coinInfo : MonoBehaviour
{
	/// <summary>
	/// Remember both sprite colours as the base tint, then start fully transparent; Update fades
	/// them in by distance.
	/// </summary>
	private void Start()
	{
		this.baseColor[0] = this.c[0].color;
		this.baseColor[1] = this.c[1].color;
		this.setColorAlpha(this.baseColor[0], this.baseColor[1], 0f);
		this.c_yPos = base.transform.localPosition;
		this.anim.enabled = false;
		// Counts every object tagged "coin" in the scene, minus 3. Distance-based dimming only
		// applies while that count is positive.
		this.outerCoins = GameObject.FindGameObjectsWithTag("coin").Length - 3;
	}

	/// <summary>
	/// Each frame this sets brightness and alpha from the distance ahead of the player strafe
	/// object, floats the coin upward while inactive, and destroys it once it has faded out within
	/// the draw range.
	/// </summary>
	private void Update()
	{
		float brightness = 1f;
		if (this.outerCoins > 0)
		{
			// This brightness is replaced a few lines below whenever outerCoins > 0, so only the
			// value based on the strafe object counts.
			brightness = 1f - (this.gc.pc.outerCoinPos.z - base.transform.position.z) / 30f;
		}
		float distance = base.transform.position.z - gameController.ggc.char_obj.playerStrafeObject.position.z;
		if (this.outerCoins > 0)
		{
			// Brightness falls by 1/30 per unit the coin lies behind the player. A coin 15 units
			// behind gets 0.5.
			brightness = 1f - (gameController.ggc.char_obj.playerStrafeObject.position.z - base.transform.position.z) / 30f;
		}
		// Beyond the far draw range the coin is invisible. Inside it, brightness is clamped to
		// 0..1.
		if (distance < this.gc.setDrawRange(62f))
		{
			if (brightness > 1f)
			{
				brightness = 1f;
			}
			else if (brightness < 0f)
			{
				brightness = 0f;
			}
			if (distance > this.gc.setDrawRange(52f))
			{
				// Fades in between the 63 and 52 draw ranges. Because 62 is the outer cutoff, a
				// coin appears at about 1/11 alpha, not 0.
				float fade = (distance - this.gc.setDrawRange(52f)) / (this.gc.setDrawRange(63f) - this.gc.setDrawRange(52f));
				this.setColorAlpha(this.baseColor[0] * brightness, this.baseColor[1] * brightness, 1f - fade);
			}
			else
			{
				this.setColorAlpha(this.baseColor[0] * brightness, this.baseColor[1] * brightness, 1f);
			}
		}
		else
		{
			this.setColorAlpha(this.baseColor[0] * brightness, this.baseColor[1] * brightness, 0f);
		}
		// An inactive coin rises at 0.5 units per second in local space.
		if (!this.active)
		{
			this.c_yPos.y = this.c_yPos.y + Time.deltaTime / 2f;
			base.transform.localPosition = this.c_yPos;
		}
		else
		{
			// The goal is the fractional part of the "coin" animation time, so it always lies in
			// [0,1).
			this.active_goal = this.anim["coin"].normalizedTime % 1f;
			if (this.active_goal < this.active_val)
			{
				// Moves active_val toward the goal at 4/active_time per second without
				// overshooting, clamped to [0,1]. A zero active_time would make this step
				// infinite.
				this.active_val -= 4f / this.active_time * Time.deltaTime;
				if (this.active_val < this.active_goal)
				{
					this.active_val = this.active_goal;
				}
				else if (this.active_val < 0f)
				{
					this.active_val = 0f;
				}
			}
			else if (this.active_goal > this.active_val)
			{
				this.active_val += 4f / this.active_time * Time.deltaTime;
				if (this.active_val > this.active_goal)
				{
					this.active_val = this.active_goal;
				}
				else if (this.active_val > 1f)
				{
					this.active_val = 1f;
				}
			}
		}
		// A coin beyond the far draw range is only hidden, so it appears when the player nears it.
		// One that is transparent inside the range has faded out and is destroyed, so it does not
		// linger.
		if (this.c[1].color.a <= 0f && distance < this.gc.setDrawRange(62f))
		{
			Object.Destroy(base.gameObject);
		}
	}

	public void activateCoin()
	{
		this.active = true;
	}

	private void setColorAlpha(Color c_0, Color c_1, float alpha)
	{
		this.c[0].color = new Color(c_0.r, c_0.g, c_0.b, alpha);
		this.c[1].color = new Color(c_1.r, c_1.g, c_1.b, alpha);
	}

	public gameController gc;

	public float active_time;

	public float active_val;

	public float active_goal;

	public bool active;

	public SpriteRenderer[] c;

	public Color[] baseColor = new Color[2];

	public Animation anim;

	public ParticleSystem emit;

	public Vector3 c_yPos;

	public Transform[] cRot;

	public GameObject orb;

	private int outerCoins;
}
