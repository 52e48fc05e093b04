/*
 * Passes title_transform on to elc.passSector when pasSector is called.
 */
using UnityEngine;

public class levelExit : MonoBehaviour {

    public endlessController elc;

    public Transform title_transform;

    public void pasSector()
    {

        elc.passSector(title_transform);

    }
}
