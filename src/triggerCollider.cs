/*
 * Switches a box trigger together with its sprite animation. Both enabling and disabling the
 * GameObject end with the trigger on, so a reused object always starts active.
 */
using UnityEngine;
public class triggerCollider : MonoBehaviour
{
    public Animator sprite_anim;
    public BoxCollider trigger;
    public void disableTrigger()
    {
        this.trigger.enabled = false;
        this.sprite_anim.Play("disable");
    }

    public void enableTrigger()
    {
        this.trigger.enabled = true;
        this.sprite_anim.Play("enable");
    }

    public void resetTrigger()
    {
        if (!this.trigger.enabled)
        {
            this.enableTrigger();
        }
    }
    private void OnEnable()
    {
        this.enableTrigger();
    }

    private void OnDisable()
    {
        this.enableTrigger();
    }
}
