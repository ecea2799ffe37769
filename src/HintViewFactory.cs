/*
 * Turns a solution, a list of unit directions, into pooled hint arrows in the same order, each
 * rotated to point along its step and tinted with the level's UI color.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hint view factory.
/// </summary>
public class HintViewFactory : SingletonBehaviour<HintViewFactory>
{
	[SerializeField]
	private HintReusable hintPrefab;

	public List<HintReusable> CreateHints (List<Coords> solution, ColorConfig colorConfig)
	{
		List<HintReusable> reusables = new List<HintReusable> ();
		foreach (Coords direction in solution) {
			reusables.Add (CreateHintView (direction, colorConfig));
		}
		return reusables;
	}

	private HintReusable CreateHintView (Coords direction, ColorConfig colorConfig)
	{
		HintReusable reusable = SingletonBehaviour<HintPool>.Instance.GetInstance (hintPrefab);
		reusable.RectTransform.localRotation = GetRotation (direction);
		reusable.HintView.Initialize (colorConfig.uiColor);
		return reusable;
	}

	private static Quaternion GetRotation (Coords direction)
	{
		float angle;
		if (direction == Coords.right) {
			angle = 0f;
		} else if (direction == Coords.left) {
			angle = 180f;
		} else if (direction == Coords.up) {
			angle = 90f;
		} else {
			// Right is 0, up 90, left 180; any other value, such as down, falls through to -90.
			angle = -90f;
		}
		return Quaternion.Euler (0f, 0f, angle);
	}
}
