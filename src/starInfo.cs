/*
 * Controls a collectible star. collectStar turns off its trigger and shadow so it cannot be
 * collected twice, then plays "collect" or, for rotating stars, "collect_static". resetStar, also
 * run on every OnEnable, restores both and plays idle.
 */
using UnityEngine;
public class starInfo : MonoBehaviour
{
    public Animation starAnim;
    public Collider trigger;
    public GameObject shadow;
    public bool rotating;
    public int star_nmb = 1;
    public void collectStar()
    {
        this.trigger.enabled = false;
        this.shadow.SetActive(false);
        if (!this.rotating)
        {
            this.starAnim.CrossFade("collect");
        }
        else
        {
            this.starAnim.CrossFade("collect_static");
        }
    }

    public void resetStar()
    {
        this.trigger.enabled = true;
        this.shadow.SetActive(true);
        this.starAnim.Play("idle");
    }

    private void OnEnable()
    {
        this.resetStar();
    }
}
