using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// The current level and the events of its moves.
/// </summary>
public static class Gameplay
{
	public static GameplayModel model;
	public static UnityAction<Coords> OnMove;
	public static UnityAction<MoveData> OnMovableMoved;
	public static UnityAction OnEmptyMove;
	public static UnityAction<GameplayModel> OnWin;
}

/// <summary>
/// How one piece moved: its index in map.movables, the direction and the fields it entered in order.
/// </summary>
public class MoveData
{
	public int movableID;
	public Coords direction;
	public List<Coords> path;
}
