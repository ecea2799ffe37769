using UnityEngine;

/// <summary>
/// A field's position on the board or a move's direction: x counts columns, y counts rows upwards.
/// </summary>
public struct Coords
{
	public int x;
	public int y;

	public static readonly Coords up = new Coords (0, 1);
	public static readonly Coords down = new Coords (0, -1);
	public static readonly Coords left = new Coords (-1, 0);
	public static readonly Coords right = new Coords (1, 0);

	public Coords (int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public static Coords operator + (Coords a, Coords b)
	{
		return new Coords (a.x + b.x, a.y + b.y);
	}

	public static Coords operator - (Coords a, Coords b)
	{
		return new Coords (a.x - b.x, a.y - b.y);
	}

	/// <summary>
	/// Scales the coords to a position on the screen.
	/// </summary>
	public static Vector2 operator * (float scale, Coords coords)
	{
		return new Vector2 (scale * coords.x, scale * coords.y);
	}

	public static bool operator == (Coords a, Coords b)
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator != (Coords a, Coords b)
	{
		return !(a == b);
	}

	public override bool Equals (object obj)
	{
		return obj is Coords && this == (Coords)obj;
	}

	public override int GetHashCode ()
	{
		return x * 31 + y;
	}
}
