/*
 * Builds field views from per-type pools: each call takes a pooled instance for the matching
 * prefab. Empty and teleport views are reset, and teleport views are recolored from the level's
 * ColorConfig, while wall views only get their image tinted with the background color.
 */
using UnityEngine;

/// <summary>
/// Field view factory.
/// </summary>
public class FieldViewFactory : SingletonBehaviour<FieldViewFactory>
{
	[SerializeField]
	private EmptyFieldReusable emptyFieldPrefab;
	[SerializeField]
	private WallFieldReusable wallFieldPrefab;
	[SerializeField]
	private TeleportFieldReusable teleportFieldPrefab;

	public EmptyFieldView CreateEmptyFieldView ()
	{
		EmptyFieldReusable reusable = SingletonBehaviour<EmptyFieldPool>.Instance.GetInstance (emptyFieldPrefab);
		reusable.EmptyFieldView.Reset ();
		return reusable.EmptyFieldView;
	}

	public WallFieldView CreateWallFieldView (ColorConfig colorConfig)
	{
		WallFieldReusable reusable = SingletonBehaviour<WallFieldPool>.Instance.GetInstance (wallFieldPrefab);
		// No Reset here; a reused wall only has its color overwritten.
		reusable.Image.color = colorConfig.backgroundColor;
		return reusable.WallFieldView;
	}

	public TeleportFieldView CreateTeleportFieldView (ColorConfig colorConfig)
	{
		TeleportFieldReusable reusable = SingletonBehaviour<TeleportFieldPool>.Instance.GetInstance (teleportFieldPrefab);
		reusable.TeleportFieldView.Reset ();
		reusable.TeleportFieldView.SetColors (colorConfig);
		return reusable.TeleportFieldView;
	}
}
