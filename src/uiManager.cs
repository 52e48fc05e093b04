using UnityEngine;

/// <summary>
/// The UI root that uiControllerPC keeps a reference to; it holds no behaviour of its own.
/// </summary>
public class uiManager : MonoBehaviour {
}
