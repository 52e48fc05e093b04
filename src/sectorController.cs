/*
 * Holds a sector's vloerType string, which defaults to "default".
 */
using UnityEngine;
public class sectorController : MonoBehaviour
{
    public string vloerType = "default";
    public void resetSector()
    {
    }
}
