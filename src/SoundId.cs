/// <summary>
/// Indexes into soundManager.audioLib for the sounds that are named instead of numbered. The other
/// scripts use 0-14, 18, 21, 24-34, 36, 37/38 (the random organic explosion) and 40 as literals,
/// and playHammer uses 12, so audioLib holds at least 41 clips. These three take free slots inside
/// that range: cannon 23, rock 35 (next to the plank break at 34) and metal_boom 39 (with the
/// explosions at 37, 38 and 40).
/// </summary>
public static class SoundId {
	public const int cannon = 23;
	public const int rock = 35;
	public const int metal_boom = 39;
}
