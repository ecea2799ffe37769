using UnityEngine;

/// <summary>
/// Color config. Contains colors data for level.
/// </summary>
[System.Serializable]
public class ColorConfig
{
	public Color backgroundColor = Color.white;
	public Color boardBackgroundColor = Color.white;
	public Color tile1Color = Color.white;
	public Color tile2Color = Color.white;
	public Color uiColor = Color.white;
	public Color screenAnimationColor = Color.white;
}
