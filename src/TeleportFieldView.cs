using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Teleport field view. An empty field with a marker.
/// </summary>
public class TeleportFieldView : EmptyFieldView
{
	[SerializeField]
	private Image marker;

	public void SetColors (ColorConfig colorConfig)
	{
		marker.color = colorConfig.uiColor;
	}
}
