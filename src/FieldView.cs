using UnityEngine;

/// <summary>
/// Field view. Base of the views of the board's fields.
/// </summary>
public class FieldView : MonoBehaviour
{
	private Coords mPosition;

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

	/// <summary>
	/// Field coordinates. Setting them places the view at 130 units a field in its parent.
	/// </summary>
	public Coords position
	{
		get { return mPosition; }
		set
		{
			mPosition = value;
			rectTransform.anchoredPosition = 130f * value;
		}
	}

	/// <summary>
	/// Fills the field with the colour of the movable that entered it. A wall ignores it.
	/// </summary>
	/// <param name="direction">Direction of the move.</param>
	/// <param name="colorConfig">Color config of the level.</param>
	/// <param name="movableID">Index of the movable.</param>
	public virtual void Fill (Coords direction, ColorConfig colorConfig, int movableID)
	{
	}
}
