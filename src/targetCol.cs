/*
 * A target that can be hit once. hideTarget disables its collider, swaps objects[0] for
 * objects[1], plays the hit animation, reports to the game controller and hides both objects 0.5 s
 * later. resetObject brings back the collider, the default animation and objects[0].
 */
using UnityEngine;
using System.Collections;

//Meterology target, enable/disable hit, score and target
public class targetCol : MonoBehaviour {

		public GameObject[]		objects;
		public Animation		anim;
		public BoxCollider		col;

		public void resetObject()
		{
				col.enabled = true;
				anim.Play ("default");
				this.objects [0].SetActive (true);
				this.objects [1].SetActive (false);
		}
		//hit trigger
		public void hideTarget(){
				col.enabled = false;
				this.objects [1].SetActive (true);
				this.objects [0].SetActive (false);
				anim.Play ("hit");
				StartCoroutine (killObjects ());
				gameController.ggc.destroyTarget ();
		}
		//disable mesh
		public IEnumerator killObjects(){
				yield return new WaitForSeconds (0.5f);
				this.objects [1].SetActive (false);
				this.objects [0].SetActive (false);
		}
}
