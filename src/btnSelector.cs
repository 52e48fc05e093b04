/*
 * Drives an info banner through Animator states. selectInfo activates the banner before playing
 * "show", because an inactive object's Animator cannot play. deSelectInfo plays "hide", and
 * hovering makes this button the EventSystem selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class btnSelector : MonoBehaviour {
	public GameObject info_banner;

	public void selectInfo () {		
		info_banner.SetActive(true);
		info_banner.GetComponent<Animator> ().Play("show");
	}

	public void deSelectInfo () {
		info_banner.GetComponent<Animator> ().Play("hide");
	}

	public void selectInfoHover () {
		if (EventSystem.current.currentSelectedGameObject != gameObject) {
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}

	public void deSelectInfoHover () {
		
	}
}
