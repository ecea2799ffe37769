using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Movable view. Steps along the fields its movable enters.
/// </summary>
public class MovableView : MonoBehaviour
{
	/// <summary>
	/// Time of a step from one field to the next.
	/// </summary>
	private const float STEP_TIME = 0.05f;

	private RectTransform mRectTransform;
	public RectTransform rectTransform
	{
		get
		{
			if (mRectTransform == null) {
				mRectTransform = GetComponent<RectTransform> ();
			}
			return mRectTransform;
		}
	}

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
	/// Colour of the view's Image.
	/// </summary>
	public Color color
	{
		get { return image.color; }
		set { image.color = value; }
	}

	/// <summary>
	/// Places the view on the field at position.
	/// </summary>
	public void Initialize (Coords position)
	{
		rectTransform.anchoredPosition = 130f * position;
	}

	/// <summary>
	/// Steps along the entered fields, ending on the last one.
	/// </summary>
	/// <param name="path">Fields entered by the movable.</param>
	public void Move (List<Coords> path)
	{
		StopAllCoroutines ();
		StartCoroutine (MoveCor (path));
	}

	private IEnumerator MoveCor (List<Coords> path)
	{
		foreach (Coords position in path) {
			Vector2 from = rectTransform.anchoredPosition;
			Vector2 to = 130f * position;
			float startTime = Time.time;
			float t = 0f;
			while (t < 1f) {
				rectTransform.anchoredPosition = Vector2.Lerp (from, to, t);
				t = (Time.time - startTime) / STEP_TIME;
				yield return null;
			}
			rectTransform.anchoredPosition = to;
		}
	}
}
