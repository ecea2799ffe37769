using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty field view. Shows its fill with the Image on its GameObject.
/// </summary>
public class EmptyFieldView : FieldView
{
	private Image mImage;
	private Image image
	{
		get
		{
			if (mImage == null) {
				mImage = GetComponent<Image> ();
			}
			return mImage;
		}
	}

	/// <summary>
	/// Shows the field unfilled: its Image gets alpha 0.
	/// </summary>
	public void Reset ()
	{
		Color color = image.color;
		color.a = 0f;
		image.color = color;
	}

	/// <summary>
	/// Colours the field with tile1Color for even movable indexes and tile2Color for odd ones.
	/// </summary>
	public override void Fill (Coords direction, ColorConfig colorConfig, int movableID)
	{
		image.color = movableID % 2 == 0 ? colorConfig.tile1Color : colorConfig.tile2Color;
	}
}
