/*
 * On enable, plays the state named anim_type through the Animator when horizontal is set and
 * through the legacy Animation component otherwise, so the object needs the matching component.
 */
using UnityEngine;

public class laserPaal : MonoBehaviour {

	public bool horizontal = true;
	public string anim_type = "double_bottom";

	void setType(){

		if(horizontal){
			this.GetComponent<Animator>().Play(anim_type);
		}else{
			this.GetComponent<Animation>().Play(anim_type);
		}
	}

	    void OnEnable() {
	    setType();
	}
}
