using UnityEngine;

/// <summary>
/// Gameplay screen. Shows the board and follows the moves of its movables.
/// </summary>
public class GameplayScreen : ScreenView
{
	private FieldView[,] mFieldViews;
	private MovableView[] mMovableViews;

	public void Initialize (FieldView[,] fieldViews, MovableView[] movableViews)
	{
		mFieldViews = fieldViews;
		mMovableViews = movableViews;
	}

	private void OnEnable ()
	{
		Gameplay.OnMovableMoved += OnMovableMoved;
	}

	private void OnDisable ()
	{
		Gameplay.OnMovableMoved -= OnMovableMoved;
	}

	/// <summary>
	/// Moves the view of the movable and fills each field it entered.
	/// </summary>
	/// <param name="data">Move data.</param>
	private void OnMovableMoved (MoveData data)
	{
		mMovableViews [data.movableID].Move (data.path);
		foreach (Coords position in data.path) {
			mFieldViews [position.x, position.y].Fill (data.direction, colorConfig, data.movableID);
		}
	}

	/// <summary>
	/// Sent by DestroyScreen. Hands every view back to its pool, so it outlives the screen.
	/// </summary>
	private void OnPreDestroy ()
	{
		foreach (FieldView view in mFieldViews) {
			if (view is TeleportFieldView) {
				SingletonBehaviour<TeleportFieldPool>.Instance.ReleaseInstance (view.GetComponent<TeleportFieldReusable> ());
			} else if (view is WallFieldView) {
				SingletonBehaviour<WallFieldPool>.Instance.ReleaseInstance (view.GetComponent<WallFieldReusable> ());
			} else {
				SingletonBehaviour<EmptyFieldPool>.Instance.ReleaseInstance (view.GetComponent<EmptyFieldReusable> ());
			}
		}
		foreach (MovableView view in mMovableViews) {
			SingletonBehaviour<MovablePool>.Instance.ReleaseInstance (view.GetComponent<MovableReusable> ());
		}
	}
}
