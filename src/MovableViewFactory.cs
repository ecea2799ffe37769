/*
 * Takes a pooled movable view for the prefab and sets its color to the level's background color
 * before returning it.
 */
using UnityEngine;

/// <summary>
/// Movable view factory.
/// </summary>
public class MovableViewFactory : SingletonBehaviour<MovableViewFactory>
{
	[SerializeField]
	private MovableReusable movableViewPrefab;

	public MovableView CreateMovableView (ColorConfig colorConfig, int movableID)
	{
		MovableReusable reusable = SingletonBehaviour<MovablePool>.Instance.GetInstance (movableViewPrefab);
		MovableView view = reusable.MovableView;
		view.color = colorConfig.backgroundColor;
		return view;
	}
}
