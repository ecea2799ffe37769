/*
 * Tests GameplayModel's move rules, Reset and the level generators on small maps written as text,
 * without a running Host. Make parses the rows into a Map and points Gameplay's static event
 * delegates at a per-test list of strings, so each test compares the board from Dump and the
 * ordered events with expected text. Because those delegates are static, the assembly attribute
 * turns off parallel tests and the constructor calls Host.Unload before each one. Generated
 * captures the model a generator hands to OnGenerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Gameplay's events and the engine stand-in's scene are static: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ModelTests
{
	private readonly List<string> mEvents = new List<string> ();

	public ModelTests ()
	{
		Host.Unload ();
	}

	// Rows top first: '#' wall, 'T' teleport, 'A'/'B' a piece, 'a'/'b' a piece on a teleport;
	// pieces are numbered column by column from the left.
	private GameplayModel Make (string rows)
	{
		// Rows are top first, so y = 0 is the last line. For "./A/.", size is (1,3); field (0,1)
		// reads lines[3-1-1] = "A", giving a piece there.
		string[] lines = rows.Split ('/');
		Map map = new Map (new Coords (lines [0].Length, lines.Length));
		for (int i = 0; i < map.size.x; ++i) {
			for (int j = 0; j < map.size.y; ++j) {
				char c = lines [map.size.y - 1 - j] [i];
				map.GetField (new Coords (i, j)).type = c == '#' ? FieldType.Wall : c == 'T' || char.IsLower (c) ? FieldType.Teleport : FieldType.Empty;
				// Any letter but 'T' makes a piece; since loops go column by column, a piece's
				// index is its column order.
				if (char.IsLetter (c) && c != 'T') {
					map.movables.Add (new Movable { position = new Coords (i, j) });
				}
			}
		}
		// These delegates are reassigned on every Make, so events always land in the current
		// test's list.
		Gameplay.OnMove = d => mEvents.Add ("move" + P (d));
		Gameplay.OnMovableMoved = data => mEvents.Add (data.movableID + ":" + string.Join (",", data.path.Select (P)));
		Gameplay.OnEmptyMove = () => mEvents.Add ("empty");
		return new GameplayModel (0, map);
	}

	private static string P (Coords c)
	{
		return "(" + c.x + "," + c.y + ")";
	}

	// Rows top first: pieces as letters, filled fields 'x' (filled teleport 't').
	private static string Dump (GameplayModel model)
	{
		Map map = model.map;
		List<string> rows = new List<string> ();
		for (int j = map.size.y - 1; j >= 0; --j) {
			string row = "";
			for (int i = 0; i < map.size.x; ++i) {
				Field field = map.GetField (new Coords (i, j));
				// A piece hides the fill of the field beneath it; its letter follows its index in
				// movables.
				int piece = map.movables.FindIndex (m => m.position == new Coords (i, j));
				row += piece >= 0 ? (char)('A' + piece) : field.type == FieldType.Wall ? '#' : field.type == FieldType.Teleport ? (field.filled ? 't' : 'T') : (field.filled ? 'x' : '.');
			}
			rows.Add (row);
		}
		// The solution follows a space and is empty when null, so a model without one dumps as "xA
		// " with a trailing space.
		return string.Join ("/", rows) + " " + string.Concat ((model.solution ?? new List<Coords> ()).Select (P));
	}

	/// <summary>
	/// Events list pieces in the order they move: in "A.B..#." piece 1 (B, furthest right) moves
	/// first to (4,0), then A stops behind it at (3,0).
	/// </summary>
	[Theory]
	[InlineData (".A.#.", 1, 0, ".xA#. ", "move(1,0) 0:(2,0)")] // a wall stops
	[InlineData ("./A/.", 0, 1, "A/x/. ", "move(0,1) 0:(0,2)")] // the edge stops; up is +y
	[InlineData ("A.B..#.", 1, 0, "xxxAB#. ", "move(1,0) 1:(3,0),(4,0) 0:(1,0),(2,0),(3,0)")] // furthest first, a piece blocks
	[InlineData (".TA.T.", 1, 0, ".txxtA ", "move(1,0) 0:(3,0),(4,0),(1,0),(2,0),(3,0),(4,0),(5,0)")] // teleport once a move
	[InlineData ("A.T.b#.", 1, 0, "xxtAB#. ", "move(1,0) 0:(1,0),(2,0),(3,0)")] // held exit: no jump
	[InlineData ("A#", 1, 0, "A# ", "empty")]
	[InlineData ("A.", 1, 0, "xA ", "move(1,0) 0:(1,0) win")]
	public void Move_FollowsTheRules (string rows, int x, int y, string after, string events)
	{
		GameplayModel model = Make (rows);
		// Set after Make so the check can tell this model's win from any other.
		Gameplay.OnWin = m => mEvents.Add (m == model ? "win" : "other win");
		model.Move (new Coords (x, y));
		Assert.Equal (after, Dump (model));
		Assert.Equal (events, string.Join (" ", mEvents));
	}

	[Fact]
	public void Reset_RestoresTheStartAfterAWin ()
	{
		GameplayModel model = Make ("A./#T/T.");
		string start = Dump (model);
		int wins = 0;
		Gameplay.OnWin = m => ++wins;
		// Three moves win exactly once, and only on the last.
		foreach (Coords direction in new [] { Coords.right, Coords.down, Coords.right }) {
			Assert.Equal (0, wins);
			model.Move (direction);
		}
		Assert.Equal (1, wins);
		model.Reset ();
		Assert.Equal (start, Dump (model));
	}

	private static GameplayModel Generated (LevelGenerator generator, Action generate)
	{
		GameplayModel model = null;
		// Returns null if the generator does not call OnGenerated before generate returns.
		generator.OnGenerated = m => model = m;
		generate ();
		return model;
	}

	[Fact]
	public void Generator_IsDeterministicAndItsSolutionsWinOnTheLastMove ()
	{
		LevelGenerator generator = new GameObject ("gen").AddComponent<LevelGenerator> ();
		// Generating level 150 twice must give identical maps and solutions; level 1 is 3 wide and
		// 4 high.
		Assert.Equal (Dump (Generated (generator, () => generator.GenerateLevel (150))), Dump (Generated (generator, () => generator.GenerateLevel (150))));
		Assert.Equal (new Coords (3, 4), Generated (generator, () => generator.GenerateLevel (1)).map.size);
		int twoPieces = 0, teleports = 0;
		for (int levelID = 1; levelID <= 200; ++levelID) {
			GameplayModel model = Generated (generator, () => generator.GenerateLevel (levelID));
			// Adds the extra pieces beyond one per level; with teleports counted by an unfilled
			// 'T', both must appear in over 10 of the 200 levels.
			twoPieces += model.map.movables.Count - 1;
			teleports += Dump (model).Contains ('T') ? 1 : 0;
			int wins = 0;
			Gameplay.OnWin = m => ++wins;
			foreach (Coords direction in model.solution) {
				Assert.Equal (0, wins);
				model.Move (direction);
			}
			Assert.True (wins == 1 && model.levelID == levelID, "level " + levelID);
		}
		Assert.True (twoPieces > 10 && teleports > 10);
	}

	[Fact]
	public void BakeLevelGenerator_UsesABakedSeedAndFallsBackOnMinusOne ()
	{
		BakeLevelData data = ScriptableObject.CreateInstance<BakeLevelData> ();
		// Per the asserts below, level 2 takes seed 7, while level 1's -1 and level 3, past the
		// array's end, must match the plain generator.
		typeof(BakeLevelData).GetField ("seeds", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (data, new [] { -1, 7 });
		BakeLevelGenerator baked = new GameObject ("baked").AddComponent<BakeLevelGenerator> ();
		typeof(BakeLevelGenerator).GetField ("data", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (baked, data);
		LevelGenerator plain = new GameObject ("plain").AddComponent<LevelGenerator> ();
		MethodInfo fromSeed = typeof(LevelGenerator).GetMethod ("GenerateLevelFromSeed", BindingFlags.Instance | BindingFlags.NonPublic);

		string level2 = Dump (Generated (baked, () => baked.GenerateLevel (2)));
		// Calls the private seeded method with level 2 and seed 7; the baked level must equal it
		// but differ from plain level 2.
		Assert.Equal (Dump (Generated (plain, () => fromSeed.Invoke (plain, new object[] { 2, 7 }))), level2);
		Assert.NotEqual (Dump (Generated (plain, () => plain.GenerateLevel (2))), level2);
		foreach (int levelID in new [] { 1, 3 }) {
			Assert.Equal (Dump (Generated (plain, () => plain.GenerateLevel (levelID))), Dump (Generated (baked, () => baked.GenerateLevel (levelID))));
		}
	}
}
