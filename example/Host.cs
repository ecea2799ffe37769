using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the part of Unity's player and of a phone: loads the scene, runs frames, turns typed
/// commands into touches and keys, and prints what the screen shows.
/// </summary>
public class Host
{
	/// <summary>
	/// Game time run after each command.
	/// </summary>
	public const float COMMAND_SECONDS = 2f;

	public readonly Scene scene;

	public bool quit { get { return Application.quitRequested; } }

	public Host (string dataDir, string cloudDir)
	{
		Unload ();
		Directory.CreateDirectory (dataDir);
		Directory.CreateDirectory (cloudDir);
		Application.persistentDataPath = dataDir;
		GooglePlayGames.PlayGamesPlatform.cloudFolder = cloudDir;
		scene = new Scene ();
		scene.root.SetActive (true);
		Wait (COMMAND_SECONDS);
	}

	/// <summary>
	/// Clears what the last scene left: its objects and the level's static events.
	/// </summary>
	public static void Unload ()
	{
		Engine.Reset ();
		Gameplay.model = null;
		Gameplay.OnMove = null;
		Gameplay.OnMovableMoved = null;
		Gameplay.OnEmptyMove = null;
		Gameplay.OnWin = null;
	}

	/// <summary>
	/// Runs frames for that much game time, or until the game quits.
	/// </summary>
	public void Wait (float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end && !quit) {
			Engine.RunFrame ();
		}
	}

	/// <summary>
	/// Runs one command, then frames for COMMAND_SECONDS. Returns false for an unknown command.
	/// </summary>
	public bool Run (string line)
	{
		string[] words = line.Trim ().Split (new [] { ' ' }, 2);
		string arg = words.Length > 1 ? words [1].Trim () : string.Empty;
		EventSystem events = EventSystem.current;
		bool delivered = true;
		switch (words [0]) {
		case "swipe":
			Vector2 from = new Vector2 (Screen.width / 2f, Screen.height / 2f);
			int side = Array.IndexOf (new [] { "up", "down", "left", "right" }, arg);
			if (side < 0) {
				return Unknown (line);
			}
			Coords direction = new [] { Coords.up, Coords.down, Coords.left, Coords.right } [side];
			delivered = events.Drag (scene.playArea, from, from + Screen.dpi * 0.5f * direction);
			break;
		case "tap":
			delivered = events.Click (scene.playArea);
			break;
		case "press":
		case "hold":
			GameObject button;
			if (!scene.buttons.TryGetValue (arg, out button)) {
				return Unknown (line);
			}
			events.PointerDown (button);
			if (words [0] == "hold") {
				Wait (0.5f);
			}
			delivered = events.Click (button);
			break;
		case "back":
			Input.SendKeyUp (KeyCode.Escape);
			break;
		case "choose":
			delivered = MNPopup.Choose (arg);
			break;
		case "rotate":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Console.WriteLine ("[Screen] " + Screen.width + "x" + Screen.height + " " + Screen.orientation);
			break;
		case "wait":
			float seconds;
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				return Unknown (line);
			}
			Wait (seconds);
			break;
		case "quit":
			Application.Quit ();
			return true;
		default:
			return Unknown (line);
		}
		if (!delivered) {
			Console.WriteLine ("[Input] " + line + ": nothing took it");
		}
		Wait (COMMAND_SECONDS);
		return true;
	}

	private static bool Unknown (string line)
	{
		Console.WriteLine ("Unknown command: " + line);
		return false;
	}

	/// <summary>
	/// The screen as text, read from the views of the scene.
	/// </summary>
	public string Print ()
	{
		StringBuilder text = new StringBuilder ();
		text.AppendLine ("Level " + scene.levelLabel.text);
		GameplayScreen screen = scene.screens.childCount > 0 ? scene.screens.GetChild (0).GetComponent<GameplayScreen> () : null;
		if (screen != null) {
			PrintBoard (text, screen);
		}
		StringBuilder hints = new StringBuilder ();
		if (scene.hintGroup.alpha > 0.5f) {
			for (int i = 0; i < scene.hintStrip.childCount; ++i) {
				Image hint = scene.hintStrip.GetChild (i).GetComponent<Image> ();
				if (hint.color.a > 0f) {
					string state = hint.color == Color.red ? "(wrong)" : hint.transform.localScale.x > 1.1f ? "(next)" : string.Empty;
					hints.Append (" " + Arrow (hint.transform.localRotation) + state);
				}
			}
			text.AppendLine ("Hints:" + hints);
		}
		text.AppendLine ("Colours: camera " + Camera.main.backgroundColor + ", particles " + scene.particles.sharedMaterial.color + ", background " + scene.background.color);
		text.AppendLine ("Screen: " + Screen.width + "x" + Screen.height + " " + Screen.orientation);
		text.AppendLine ("UI: menu " + Shown (scene.menuGroup.alpha > 0.5f)
			+ ", sound " + (scene.soundToggle.On ? "on" : "off")
			+ ", no-ads " + (scene.noAdsButton.interactable ? "enabled" : "disabled")
			+ ", play games " + (scene.playGamesToggle != null && scene.playGamesToggle.On ? "on" : "off")
			+ ", hints " + (scene.hintsToggle.On ? "on" : "off")
			+ ", check mark " + Shown (scene.winIcon.fillAmount > 0f && scene.winIcon.color.a > 0f)
			+ ", share " + Shown (scene.shareButton.GetComponent<CanvasRenderer> ().GetAlpha () > 0.5f)
			+ ", promo " + Shown (scene.promo != null && scene.promo.GetComponent<CanvasGroup> ().alpha > 0.5f));
		return text.ToString ();
	}

	/// <summary>
	/// Walls '#', unfilled fields '.', fields filled by the first piece 'o' and by the second 'x'
	/// (teleports in capitals, unfilled '*'), pieces '@'; the top row first.
	/// </summary>
	private static void PrintBoard (StringBuilder text, GameplayScreen screen)
	{
		RectTransform content = screen.ContentTransform;
		char[,] board = new char[8, 8];
		int width = 0, height = 0;
		for (int i = 0; i < content.childCount; ++i) {
			Transform child = content.GetChild (i);
			Vector2 place = ((RectTransform)child).anchoredPosition / 130f;
			int x = Mathf.RoundToInt (place.x), y = Mathf.RoundToInt (place.y);
			if (child.GetComponent<FieldView> () != null) {
				width = Math.Max (width, x + 1);
				height = Math.Max (height, y + 1);
				if (board [x, y] != '@') {
					board [x, y] = Field (child.GetComponent<FieldView> (), child.GetComponent<Image> ().color, screen.colorConfig);
				}
			} else if (child.GetComponent<MovableView> () != null) {
				board [x, y] = '@';
			}
		}
		for (int i = 0; i < screen.rectTransform.childCount; ++i) {
			TutorialView tutorial = screen.rectTransform.GetChild (i).GetComponent<TutorialView> ();
			if (tutorial != null && tutorial.text.GetComponent<CanvasRenderer> ().GetAlpha () > 0f) {
				text.AppendLine ("Tutorial: " + tutorial.text.text);
			}
		}
		for (int y = height - 1; y >= 0; --y) {
			StringBuilder row = new StringBuilder ();
			for (int x = 0; x < width; ++x) {
				row.Append (board [x, y]).Append (' ');
			}
			text.AppendLine (row.ToString ().TrimEnd ());
		}
	}

	private static char Field (FieldView view, Color color, ColorConfig colorConfig)
	{
		bool teleport = view is TeleportFieldView;
		if (view is WallFieldView) {
			return '#';
		} else if (color.a == 0f) {
			return teleport ? '*' : '.';
		}
		char fill = color == colorConfig.tile1Color ? 'o' : 'x';
		return teleport ? char.ToUpper (fill) : fill;
	}

	private static string Arrow (Quaternion rotation)
	{
		float angle = 2f * (float)Math.Atan2 (rotation.z, rotation.w) * 180f / (float)Math.PI;
		int quarter = ((int)Math.Round (angle / 90f) % 4 + 4) % 4;
		return new [] { "right", "up", "left", "down" } [quarter];
	}

	private static string Shown (bool shown)
	{
		return shown ? "shown" : "hidden";
	}
}
