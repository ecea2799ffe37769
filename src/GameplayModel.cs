using System.Collections.Generic;

/// <summary>
/// A level being played: its board, its solution and the rules of a move.
/// </summary>
public class GameplayModel
{
	public int levelID;
	public Map map;
	public List<Coords> solution;
	private Coords[] mStartPositions;
	private List<Coords> mTeleports = new List<Coords> ();

	/// <summary>
	/// Takes the pieces' positions as the level's start and fills the fields under them.
	/// </summary>
	public GameplayModel (int levelID, Map map)
	{
		this.levelID = levelID;
		this.map = map;
		mStartPositions = new Coords[map.movables.Count];
		for (int i = 0; i < mStartPositions.Length; ++i) {
			mStartPositions [i] = map.movables [i].position;
		}
		for (int i = 0; i < map.size.x; ++i) {
			for (int j = 0; j < map.size.y; ++j) {
				if (map.GetField (new Coords (i, j)).type == FieldType.Teleport) {
					mTeleports.Add (new Coords (i, j));
				}
			}
		}
		Reset ();
	}

	/// <summary>
	/// Slides the pieces and raises the move's events.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void Move (Coords direction)
	{
		List<MoveData> moves = Slide (direction);
		if (moves.Count == 0) {
			if (Gameplay.OnEmptyMove != null) {
				Gameplay.OnEmptyMove ();
			}
			return;
		}
		if (Gameplay.OnMove != null) {
			Gameplay.OnMove (direction);
		}
		foreach (MoveData data in moves) {
			if (Gameplay.OnMovableMoved != null) {
				Gameplay.OnMovableMoved (data);
			}
		}
		if (IsWon () && Gameplay.OnWin != null) {
			Gameplay.OnWin (this);
		}
	}

	/// <summary>
	/// Puts the pieces back on their start fields and the fills back as they were at the start.
	/// </summary>
	public void Reset ()
	{
		for (int i = 0; i < map.size.x; ++i) {
			for (int j = 0; j < map.size.y; ++j) {
				map.GetField (new Coords (i, j)).filled = false;
			}
		}
		for (int i = 0; i < mStartPositions.Length; ++i) {
			map.movables [i].position = mStartPositions [i];
			map.GetField (mStartPositions [i]).filled = true;
		}
	}

	/// <summary>
	/// Slides the pieces, the one furthest along the direction first, and fills the fields they enter.
	/// Raises no event.
	/// </summary>
	/// <returns>The moves of the pieces that moved.</returns>
	internal List<MoveData> Slide (Coords direction)
	{
		List<int> order = new List<int> ();
		for (int i = 0; i < map.movables.Count; ++i) {
			order.Add (i);
		}
		order.Sort ((a, b) => {
			int furthest = Along (map.movables [b].position, direction) - Along (map.movables [a].position, direction);
			return furthest != 0 ? furthest : a - b;
		});
		List<MoveData> moves = new List<MoveData> ();
		foreach (int id in order) {
			Movable movable = map.movables [id];
			List<Coords> path = new List<Coords> ();
			bool teleported = false;
			while (IsFree (movable.position + direction)) {
				Enter (movable, path, movable.position + direction);
				if (!teleported && map.GetField (movable.position).type == FieldType.Teleport) {
					Coords exit = mTeleports [0] == movable.position ? mTeleports [1] : mTeleports [0];
					if (IsFree (exit)) {
						Enter (movable, path, exit);
						teleported = true;
					}
				}
			}
			if (path.Count > 0) {
				moves.Add (new MoveData { movableID = id, direction = direction, path = path });
			}
		}
		return moves;
	}

	/// <summary>
	/// Whether every field that is not a wall is filled.
	/// </summary>
	internal bool IsWon ()
	{
		for (int i = 0; i < map.size.x; ++i) {
			for (int j = 0; j < map.size.y; ++j) {
				Field field = map.GetField (new Coords (i, j));
				if (field.type != FieldType.Wall && !field.filled) {
					return false;
				}
			}
		}
		return true;
	}

	private void Enter (Movable movable, List<Coords> path, Coords position)
	{
		movable.position = position;
		map.GetField (position).filled = true;
		path.Add (position);
	}

	/// <summary>
	/// Whether a piece can enter the position: on the board, no wall and no piece.
	/// </summary>
	private bool IsFree (Coords position)
	{
		if (position.x < 0 || position.y < 0 || position.x >= map.size.x || position.y >= map.size.y) {
			return false;
		}
		if (map.GetField (position).type == FieldType.Wall) {
			return false;
		}
		foreach (Movable movable in map.movables) {
			if (movable.position == position) {
				return false;
			}
		}
		return true;
	}

	private static int Along (Coords position, Coords direction)
	{
		return position.x * direction.x + position.y * direction.y;
	}
}
