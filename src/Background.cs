/*
 * Board backdrop image whose color and size ScreenAnimator sets when a new screen is swapped in.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
	private RectTransform mRectTransform;
	private Image mImage;

	private void Awake()
	{
		mRectTransform = GetComponent<RectTransform>();
		mImage = GetComponent<Image>();
	}

	public void SetColor(Color color)
	{
		mImage.color = color;
	}

	public void SetSize(Coords size)
	{
		// Each board cell is 130 units, so a 4 by 5 board gives a 520 by 650 rectangle.
		mRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 130f * size.x);
		mRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 130f * size.y);
	}
}
