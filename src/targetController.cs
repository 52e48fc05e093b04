/*
 * On each enable, resets every target and plays the animation clip named by type, starting delay
 * seconds into it at the given speed.
 */
using UnityEngine;

public class targetController : MonoBehaviour {
		public Animation		anim;
		public targetCol[]		targets;
  public string type = "circle";
  public float delay;
  public float speed = 1;

		public void loadAnimation()
		{
				for (int i = 0; i < this.targets.Length; i++)
				targets [i].resetObject ();
				this.anim [this.type].time = this.delay;
				this.anim [this.type].speed = this.speed;
				this.anim.Play (this.type);
		}
		private void OnEnable()
		{
				loadAnimation ();
		}
}
