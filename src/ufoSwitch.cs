/*
 * Sends its type string to the linked UFO's switchUfo.
 */
using UnityEngine;
public class ufoSwitch : MonoBehaviour
{
    public ufoController parent;
    public string type = "activate";
    public void switchUfo()
    {
        this.parent.switchUfo(this.type);
    }
}
