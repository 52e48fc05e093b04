using UnityEngine;

/// <summary>
/// Holds no state and does nothing; Start and Update are empty.
/// </summary>
public class popupManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
