/*
 * Dispatches on type. "activate_k" and "stop_k" start or stop the kanon in parentk, and any other
 * value goes unchanged to parent's switchTurret.
 */
using UnityEngine;
public class turretSwitch : MonoBehaviour
{
    public turretController parent;
    public kanon parentk;
    public string type = "activate";
    public void switchTurret()
    {
        if (this.type == "activate_k")
        {
            this.parentk.startShooting();
        }
        else if (this.type == "stop_k")
        {
            this.parentk.stopShooting();
        }
        else
        {
            this.parent.switchTurret(this.type);
        }
    }
}
