/*
 * Pooled movable tile that lazily finds and caches its MovableView, unless the Inspector already
 * assigned it.
 */
using UnityEngine;

[RequireComponent(typeof(MovableView))]
public class MovableReusable : Reusable
{
	[SerializeField]
	private MovableView movableView;
	public MovableView MovableView
	{
		get
		{
			if (movableView == null)
			{
				movableView = GetComponent<MovableView>();
			}
			return movableView;
		}
	}
}
