/*
 * Tutorial text panel that fades its text out over 0.3 seconds of scaled time when the level is
 * won, and listens only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialView : MonoBehaviour
{
    [SerializeField]
	private Text mText;
	public Text text { get { return mText; } }

    [SerializeField]
    private RectTransform mRectTransform;
	public RectTransform rectTransform { get { return mRectTransform; } }

	private void OnEnable()
	{
		Gameplay.OnWin += OnWin;
	}

	private void OnDisable()
	{
		Gameplay.OnWin -= OnWin;
	}

	private void OnWin(GameplayModel model)
	{
		mText.CrossFadeAlpha(0.0f, 0.3f, false);
	}
}
