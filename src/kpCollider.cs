using UnityEngine;

/// <summary>
/// Trigger in front of a katapult. The robot running into it (tag "katapult") makes the katapult
/// throw.
/// </summary>
public class kpCollider : MonoBehaviour {
	public kpController parent;

	public void switchKatapult() {
		parent.switchKatapult();
	}
}
