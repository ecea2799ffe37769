using UnityEngine;

/// <summary>
/// Color config manager.
/// </summary>
public class ColorConfigManager : SingletonBehaviour<ColorConfigManager>
{
	/// <summary>
	/// An array of color configs.
	/// </summary>
	[SerializeField]
	private ColorConfig[] colorConfigs;

	/// <summary>
	/// Gets the color config by level ID. Colors loop.
	/// </summary>
	/// <returns>The color config.</returns>
	/// <param name="levelID">Level ID.</param>
	public ColorConfig GetColorConfig (int levelID)
	{
		return colorConfigs [levelID % colorConfigs.Length];
	}
}
