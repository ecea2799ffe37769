using System;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Level generator. Makes a level from a seed: carves a board with a random walk of a piece, may add
/// a teleport pair and a second piece, and keeps the first board that a bounded search solves in two
/// moves or more.
/// </summary>
public class LevelGenerator : SingletonBehaviour<LevelGenerator>
{
	/// <summary>
	/// The most states one search visits before it gives a board up.
	/// </summary>
	private const int MaxStates = 3000;

	/// <summary>
	/// The candidates that may get a teleport pair or a second piece; later ones get neither.
	/// </summary>
	private const int TwistedCandidates = 10;

	private static readonly Coords[] Directions = { Coords.up, Coords.right, Coords.down, Coords.left };

	public UnityAction<GameplayModel> OnGenerated;

	public virtual void GenerateLevel (int levelID)
	{
		GenerateLevelFromSeed (levelID, levelID);
	}

	/// <summary>
	/// Generates the level and raises OnGenerated. The same level and seed give the same level.
	/// </summary>
	/// <param name="levelID">Level ID. Sets the difficulty.</param>
	/// <param name="seed">Seed.</param>
	protected void GenerateLevelFromSeed (int levelID, int seed)
	{
		System.Random random = new System.Random (seed);
		GameplayModel model = null;
		for (int candidate = 0; model == null || model.solution == null || model.solution.Count < 2; ++candidate) {
			model = new GameplayModel (levelID, CreateMap (levelID, random, candidate < TwistedCandidates));
			model.solution = Solve (model);
			model.Reset ();
		}
		if (OnGenerated != null) {
			OnGenerated (model);
		}
	}

	/// <summary>
	/// Carves a board: a piece slides from a random field in random directions; the fields it passes
	/// are kept and the field that stops it becomes a wall. Fields it never passes become walls.
	/// </summary>
	private static Map CreateMap (int levelID, System.Random random, bool twisted)
	{
		Map map = new Map (new Coords (Math.Min (6, 3 + levelID / 25), Math.Min (8, 4 + levelID / 15)));
		Coords start = new Coords (random.Next (map.size.x), random.Next (map.size.y));
		Coords position = start;
		// The walk marks the fields it keeps as filled; the model clears the fills.
		map.GetField (start).filled = true;
		int steps = Math.Min (12, 3 + levelID / 8);
		for (int step = 0; step < steps; ++step) {
			List<Coords> stops = new List<Coords> ();
			List<Coords> stopDirections = new List<Coords> ();
			foreach (Coords direction in Directions) {
				bool fresh = false;
				for (Coords field = position + direction; IsInside (map, field) && map.GetField (field).type != FieldType.Wall; field += direction) {
					fresh |= !map.GetField (field).filled;
					Coords next = field + direction;
					if (fresh && (!IsInside (map, next) || !map.GetField (next).filled)) {
						stops.Add (field);
						stopDirections.Add (direction);
					}
				}
			}
			if (stops.Count == 0) {
				break;
			}
			int choice = random.Next (stops.Count);
			Coords stepDirection = stopDirections [choice];
			while (position != stops [choice]) {
				position += stepDirection;
				map.GetField (position).filled = true;
			}
			if (IsInside (map, position + stepDirection)) {
				map.GetField (position + stepDirection).type = FieldType.Wall;
			}
		}
		List<Coords> kept = new List<Coords> ();
		for (int i = 0; i < map.size.x; ++i) {
			for (int j = 0; j < map.size.y; ++j) {
				Field field = map.GetField (new Coords (i, j));
				if (!field.filled) {
					field.type = FieldType.Wall;
				} else if (new Coords (i, j) != start) {
					kept.Add (new Coords (i, j));
				}
			}
		}
		map.movables.Add (new Movable { position = start });
		if (twisted && levelID >= 25 && kept.Count >= 4 && random.Next (2) == 0) {
			for (int i = 0; i < 2; ++i) {
				map.GetField (Take (kept, random)).type = FieldType.Teleport;
			}
		}
		if (twisted && levelID >= 40 && kept.Count >= 2 && random.Next (2) == 0) {
			map.movables.Add (new Movable { position = Take (kept, random) });
		}
		return map;
	}

	/// <summary>
	/// Breadth-first search over the model's moves for the shortest way to fill every field.
	/// A state is the fills of the fields that are not walls and the pieces' positions, in one ulong.
	/// </summary>
	/// <returns>The directions, or null when the search gives up or finds none.</returns>
	private static List<Coords> Solve (GameplayModel model)
	{
		List<Coords> fields = new List<Coords> ();
		int[,] indices = new int[model.map.size.x, model.map.size.y];
		for (int i = 0; i < model.map.size.x; ++i) {
			for (int j = 0; j < model.map.size.y; ++j) {
				if (model.map.GetField (new Coords (i, j)).type != FieldType.Wall) {
					indices [i, j] = fields.Count;
					fields.Add (new Coords (i, j));
				}
			}
		}
		ulong full = (1UL << fields.Count) - 1;
		Dictionary<ulong, ulong> previous = new Dictionary<ulong, ulong> ();
		Dictionary<ulong, Coords> moves = new Dictionary<ulong, Coords> ();
		Queue<ulong> queue = new Queue<ulong> ();
		ulong start = Save (model, fields, indices);
		previous [start] = start;
		queue.Enqueue (start);
		while (queue.Count > 0 && previous.Count < MaxStates) {
			ulong state = queue.Dequeue ();
			foreach (Coords direction in Directions) {
				Load (model, fields, state);
				if (model.Slide (direction).Count == 0) {
					continue;
				}
				ulong next = Save (model, fields, indices);
				if (previous.ContainsKey (next)) {
					continue;
				}
				previous [next] = state;
				moves [next] = direction;
				if ((next & full) == full) {
					List<Coords> solution = new List<Coords> ();
					for (; next != start; next = previous [next]) {
						solution.Insert (0, moves [next]);
					}
					return solution;
				}
				queue.Enqueue (next);
			}
		}
		return null;
	}

	private static ulong Save (GameplayModel model, List<Coords> fields, int[,] indices)
	{
		ulong state = 0;
		for (int i = 0; i < fields.Count; ++i) {
			if (model.map.GetField (fields [i]).filled) {
				state |= 1UL << i;
			}
		}
		for (int i = 0; i < model.map.movables.Count; ++i) {
			Coords position = model.map.movables [i].position;
			state |= (ulong)indices [position.x, position.y] << (48 + 6 * i);
		}
		return state;
	}

	private static void Load (GameplayModel model, List<Coords> fields, ulong state)
	{
		for (int i = 0; i < fields.Count; ++i) {
			model.map.GetField (fields [i]).filled = (state >> i & 1) != 0;
		}
		for (int i = 0; i < model.map.movables.Count; ++i) {
			model.map.movables [i].position = fields [(int)(state >> (48 + 6 * i)) & 63];
		}
	}

	private static bool IsInside (Map map, Coords position)
	{
		return position.x >= 0 && position.y >= 0 && position.x < map.size.x && position.y < map.size.y;
	}

	private static Coords Take (List<Coords> fields, System.Random random)
	{
		int index = random.Next (fields.Count);
		Coords field = fields [index];
		fields.RemoveAt (index);
		return field;
	}
}
