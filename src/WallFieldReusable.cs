/*
 * Pooled wall tile: an ImageReusable that also lazily finds and caches its WallFieldView.
 */
using UnityEngine;

[RequireComponent(typeof(WallFieldView))]
public class WallFieldReusable : ImageReusable
{
	[SerializeField]
	private WallFieldView wallFieldView;
	public WallFieldView WallFieldView
	{
		get
		{
			if (wallFieldView == null)
			{
				wallFieldView = GetComponent<WallFieldView>();
			}
			return wallFieldView;
		}
	}
}
