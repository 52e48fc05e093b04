/*
 * Shows the tutorial help while a collider tagged Player is inside this trigger, and starts the
 * hide coroutine when it leaves.
 */
using UnityEngine;
public class tutHelp : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameController.ggc.nm.ll.showTutHelp();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            base.StartCoroutine(gameController.ggc.nm.ll.hideTutHelp());
        }
    }
}
