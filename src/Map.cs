using System.Collections.Generic;

public enum FieldType
{
	Empty,
	Wall,
	Teleport
}

/// <summary>
/// A field of the board.
/// </summary>
public class Field
{
	public FieldType type;
	public bool filled;
}

/// <summary>
/// A piece that slides over the board.
/// </summary>
public class Movable
{
	public Coords position;
}

/// <summary>
/// The board: its fields and the pieces on it.
/// </summary>
public class Map
{
	public Coords size;
	public List<Movable> movables = new List<Movable> ();
	private Field[,] mFields;

	/// <summary>
	/// Makes a board of empty fields with no pieces.
	/// </summary>
	/// <param name="size">Columns and rows.</param>
	public Map (Coords size)
	{
		this.size = size;
		mFields = new Field[size.x, size.y];
		for (int i = 0; i < size.x; ++i) {
			for (int j = 0; j < size.y; ++j) {
				mFields [i, j] = new Field ();
			}
		}
	}

	public Field GetField (Coords position)
	{
		return mFields [position.x, position.y];
	}
}
