using UnityEngine;

/// <summary>
/// Spawn animation of a boss obstacle. The boss picks the type ("spawn_big", "spawn_big_loop",
/// "spawn_right", "spawn_left" or "spawn_small") after enabling the obstacle and then calls
/// resetAnim, so the new type plays from its first frame.
/// </summary>
public class animController : MonoBehaviour {

	public string type = "spawn_small";
	public Animation animations;

	public void resetAnim() {
		animations[type].time = 0f;
		animations[type].speed = 1f;
		animations.Play(type);
	}

	/// <summary>
	/// A pooled obstacle that is enabled again replays its current type from the start.
	/// </summary>
	void OnEnable() {
		resetAnim();
	}
}
