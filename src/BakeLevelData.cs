using UnityEngine;

/// <summary>
/// The baked seeds of the first levels: seeds [levelID - 1] is the seed of level levelID.
/// </summary>
public class BakeLevelData : ScriptableObject
{
	[SerializeField]
	private int[] seeds = new int[0];

	/// <summary>
	/// Gets the level's baked seed.
	/// </summary>
	/// <returns>The seed, or -1 where none is baked.</returns>
	/// <param name="levelID">Level ID.</param>
	public int GetSeed (int levelID)
	{
		if (levelID < 1 || levelID > seeds.Length) {
			return -1;
		}
		return seeds [levelID - 1];
	}
}
