/*
 * Drives the whole game through a Host built over a data folder and a shared cloud folder: text
 * commands such as "tap", "press X", "swipe up" or "wait" go in, and the log plus the printed
 * screen come out. Console output is redirected into a StringWriter for the test's lifetime, and
 * Run hands back only what was written since its previous call, so each assertion sees the effects
 * of just those commands. Calling Start again builds a fresh Host over the same folders, which is
 * how tests check what survives a restart; a different data name begins a separate local state
 * while the cloud folder stays shared. Each test instance owns a unique temp directory, removed in
 * Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, each through the scene and the command runner of the start.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// A new GUID per test instance keeps parallel or leftover runs from sharing files; Dispose
	/// deletes it recursively only if something created it.
	/// </summary>
	private readonly string dir = Path.Combine (Path.GetTempPath (), "jobs-" + Guid.NewGuid ().ToString ("N"));
	private readonly StringWriter log = new StringWriter ();
	/// <summary>
	/// Kept so Dispose can put the real console back after the constructor's redirect.
	/// </summary>
	private readonly TextWriter console = Console.Out;
	private Host host;
	/// <summary>
	/// Length of the log already handed out by Run; text before it is never returned again.
	/// </summary>
	private int mark;

	public JobTests ()
	{
		Console.SetOut (log);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		if (Directory.Exists (dir)) {
			Directory.Delete (dir, true);
		}
	}

	/// <summary>
	/// The cloud path is the same for every data name, so cloud saves written under one data folder
	/// are read under another. Running no commands returns the startup log and the first screen.
	/// </summary>
	private string Start (string data = "data")
	{
		host = new Host (Path.Combine (dir, data), Path.Combine (dir, "cloud"));
		return Run ();
	}

	/// <summary>
	/// Runs the commands; gives what was logged since the last call and the screen after the last.
	/// </summary>
	private string Run (params string[] commands)
	{
		// Host.Run must return true for every command, otherwise the test fails at that command; a
		// command that reaches no button still returns true (see "nothing took it").
		foreach (string command in commands) {
			Assert.True (host.Run (command));
		}
		// The mark is read after Print, so the next call starts after everything logged so far.
		// For example, a log of 120 characters with mark 100 returns those last 20 characters plus
		// the screen.
		string text = log.ToString ().Substring (mark) + host.Print ();
		mark = log.GetStringBuilder ().Length;
		return text;
	}

	private static string Swipe (Coords direction)
	{
		// Any direction that is not up, down or left becomes "right". Callers take Substring(6) to
		// strip "swipe " and get the bare word, e.g. "up".
		return "swipe " + (direction == Coords.up ? "up" : direction == Coords.down ? "down" : direction == Coords.left ? "left" : "right");
	}

	private string Win ()
	{
		// Plays the current model's whole solution in one Run, so the returned text covers every
		// move and the win.
		return Run (Gameplay.model.solution.Select (Swipe).ToArray ());
	}

	private static string Board (string screen)
	{
		// Starts at the last "Level #" so only the newest screen counts, then keeps non-empty
		// lines made only of board characters. A line "#.o@" is kept; "Level #1" or "Tutorial:
		// ..." is dropped because of its letters.
		return string.Join ("\n", screen.Substring (screen.LastIndexOf ("Level #")).Split ('\n').Where (line => line.Length > 0 && line.Trim ("#.oxOX*@ ".ToCharArray ()).Length == 0));
	}

	private static int Count (string text, string part)
	{
		// Split gives one part more than separators: "a#b#" splits into 3 parts, so the count is
		// 2.
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void StartShowsLevelOneWithTutorialThenTheSavedLevel ()
	{
		string screen = Start ();
		Assert.Contains ("Level #1", screen);
		Assert.Contains ("Tutorial:", screen);
		// Counts the model's wall fields so the printed board can be checked against the model
		// rather than a fixed layout.
		Map map = Gameplay.model.map;
		int walls = 0;
		for (int x = 0; x < map.size.x; ++x) {
			for (int y = 0; y < map.size.y; ++y) {
				walls += map.GetField (new Coords (x, y)).type == FieldType.Wall ? 1 : 0;
			}
		}
		Assert.Equal (walls, Count (Board (screen), "#"));
		Assert.Equal (map.movables.Count, Count (Board (screen), "@"));
		// One board line per map row, with rows taken along y.
		Assert.Equal (map.size.y, Board (screen).Split ('\n').Length);
		// The expected text comes from Color.ToString, so camera and particle colours must both
		// equal level 1's background exactly.
		Color background = SingletonBehaviour<ColorConfigManager>.Instance.GetColorConfig (1).backgroundColor;
		Assert.Contains ("Colours: camera " + background + ", particles " + background, screen);

		// Written before the restart so the second Host starts from level 3, which has no
		// tutorial.
		PlayerPrefs.SetInt ("currentLevel", 3);
		PlayerPrefs.SetInt ("savedLevel", 3);
		screen = Start ();
		Assert.Contains ("Level #3", screen);
		Assert.DoesNotContain ("Tutorial:", screen);
	}

	[Fact]
	public void SwipeMovesFillsAndPlaysOneSoundOrTheEmptyMoveSound ()
	{
		string before = Board (Start ());
		Coords first = Gameplay.model.solution [0];
		// The first solution move is known to move a piece, so exactly one move sound and more
		// filled 'o' cells follow.
		string moved = Run (Swipe (first));
		Assert.Equal (1, Count (moved, "[Audio] move"));
		Assert.NotEqual (before, Board (moved));
		Assert.True (Count (Board (moved), "o") > Count (before, "o"));

		// Repeating the same direction leaves the piece at its stop, giving the empty-move sound
		// and an unchanged board.
		string again = Run (Swipe (first));
		Assert.Contains ("[Audio] emptyMove", again);
		Assert.Equal (Board (moved), Board (again));

		// A 5-unit drag is too short to count as a swipe; waiting half a second lets any movement
		// finish before comparing.
		EventSystem.current.Drag (host.scene.playArea, Vector2.zero, new Vector2 (-5f, 0f));
		string shortSwipe = Run ("wait 0.5");
		Assert.DoesNotContain ("[Audio]", shortSwipe);
		Assert.Equal (Board (moved), Board (shortSwipe));
	}

	[Fact]
	public void WinningSavesReportsAndTapLoadsTheNextLevel ()
	{
		Start ();
		// The tap opens the menu and signing in to Play Games makes the win report a score and
		// write a cloud save.
		Run ("tap", "press playgames");
		string won = Win ();
		Assert.Contains ("[Audio] win", won);
		Assert.Contains ("check mark hidden, share shown", won);
		// No '.' left means every field on the board is filled.
		Assert.DoesNotContain (".", Board (won));
		Assert.Equal (2, PlayerPrefs.GetInt ("currentLevel", 0));
		Assert.Equal (2, PlayerPrefs.GetInt ("savedLevel", 0));
		Assert.True (File.Exists (Path.Combine (Application.persistentDataPath, "SquareIt_screenshot.png")));
		Assert.Contains ("SocialService.OnReportScore(True)", won);
		Assert.Contains ("OnSavedGameWritten(), status: Success", won);
		// Level 1 stays on screen after winning until the next tap loads level 2.
		Assert.Contains ("Level #1", won);
		Assert.Contains ("Level #2", Run ("tap"));

		// The second win's check mark shows while it fills.
		Run (Gameplay.model.solution.Take (Gameplay.model.solution.Count - 1).Select (Swipe).ToArray ());
		// Drags 200 units along the last solution direction rather than using Run, then Wait and
		// Print are called directly so the log mark is not advanced and the following Run() still
		// returns the save's log.
		EventSystem.current.Drag (host.scene.playArea, Vector2.zero, 200f * Gameplay.model.solution.Last ());
		host.Wait (0.6f);
		Assert.Contains ("check mark shown, share hidden", host.Print ());
		// The second save writes its level without reading the save back first.
		string saved = Run ();
		Assert.DoesNotContain ("OnSavedGameDataRead", saved);
		Assert.Contains ("OnSavedGameWritten(), status: Success", saved);
	}

	[Fact]
	public void RestartPutsTheBoardBack ()
	{
		string before = Board (Start ());
		Run (Swipe (Gameplay.model.solution [0]));
		Assert.Equal (before, Board (Run ("press restart")));
	}

	[Fact]
	public void HintsAskForAVideoFirstFollowMovesAndHide ()
	{
		Start ();
		Assert.Contains ("[Popup] Hints", Run ("press hints"));
		// Declining the popup must not switch hints on.
		Assert.DoesNotContain ("Hints:", Run ("choose No, thanks."));
		// Starts over a separate data folder before accepting the video.
		Start ("other");
		Run ("press hints");
		string shown = Run ("choose Ok");
		Assert.Contains ("[Ads]", shown);
		Assert.Contains ("Hints: " + Swipe (Gameplay.model.solution [0]).Substring (6) + "(next)", shown);
		Assert.Contains ("hints on", shown);

		Coords first = Gameplay.model.solution [0], second = Gameplay.model.solution [1];
		Assert.Contains (Swipe (second).Substring (6) + "(next)", Run (Swipe (first)));
		// Tries the reverse of the first move and each direction, skipping the correct next one;
		// the first swipe that actually moves a piece must be marked wrong.
		foreach (Coords wrong in new [] { new Coords (-first.x, -first.y), Coords.up, Coords.down, Coords.left, Coords.right }) {
			string moved = wrong == second ? string.Empty : Run (Swipe (wrong));
			if (moved.Contains ("[Audio] move")) {
				Assert.Contains ("(wrong)", moved);
				break;
			}
		}
		// A second press switches hints off.
		Assert.DoesNotContain ("Hints:", Run ("press hints"));

		// Hints switched on survive a restart but are gone after the level is won.
		Run ("press hints", "press restart");
		Assert.Contains ("Hints:", Run ());
		Assert.DoesNotContain ("Hints:", Win ());
	}

	[Fact]
	public void MenuShowsOnTapHidesOnSwipeAndIgnoresPressesWhenHidden ()
	{
		Start ();
		// At start the menu is hidden, so the no-ads press reaches no button.
		string hidden = Run ("press noads");
		Assert.Contains ("press noads: nothing took it", hidden);
		Assert.Contains ("menu hidden", hidden);
		Assert.Contains ("menu shown", Run ("tap"));
		Assert.Contains ("menu hidden", Run (Swipe (Gameplay.model.solution [0])));
	}

	[Fact]
	public void LevelButtonsStepJumpAndStopAtTheHighestLevel ()
	{
		Start ();
		// Saved level 4 is the highest reachable; current level 2 is where the next Start opens.
		PlayerPrefs.SetInt ("savedLevel", 4);
		PlayerPrefs.SetInt ("currentLevel", 2);
		Start ();
		Assert.Contains ("Level #1", Run ("tap", "press left"));
		// Holding right jumps straight to the highest saved level, and pressing right there stays
		// on it.
		Assert.Contains ("Level #4", Run ("tap", "hold right"));
		Assert.Contains ("Level #4", Run ("tap", "press right"));
		// No tap here because the menu is still shown from the previous command.
		Assert.Contains ("Level #3", Run ("press left"));
		Assert.Contains ("Level #1", Run ("tap", "hold left"));
		Assert.Equal (1, Gameplay.model.levelID);
	}

	[Fact]
	public void SoundMutesAndIsRememberedAtTheNextStart ()
	{
		Start ();
		string muted = Run ("tap", "press sound", Swipe (Gameplay.model.solution [0]));
		Assert.Contains ("[Audio] move volume 0", muted);
		Assert.Contains ("sound off", muted);
		// The muted state is read back at the next Start, and unmuting restores full volume.
		Assert.Contains ("sound off", Start ());
		Assert.Contains ("[Audio] move volume 1", Run ("tap", "press sound", Swipe (Gameplay.model.solution [0])));
	}

	[Fact]
	public void NoAdsIsOfferedAndTheUnpaidStoreSaysOops ()
	{
		Assert.Contains ("no-ads enabled", Start ());
		string failed = Run ("tap", "press noads");
		// The store in this setup never completes a purchase, so the popup shows and the button
		// stays enabled.
		Assert.Contains ("[Popup] Oops...", failed);
		Assert.Contains ("no-ads enabled", failed);
	}

	[Fact]
	public void NoAdsBoughtDisablesTheButtonShowsHintsAtOnceAndIsRemembered ()
	{
		Start ();
		// The paid path, built by the test alone: the store hands over a purchase of the product.
		object iap = typeof (UnityIAPService).GetField ("iap", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (SingletonBehaviour<UnityIAPService>.Instance);
		((UnityIAP)iap).ProcessPurchase (new PurchaseEventArgs (new Product (UnityIAP.NO_ADS_ID, ProductType.NonConsumable)));
		string bought = Run ();
		Assert.Contains ("[Popup] No more ads!", bought);
		Assert.Contains ("no-ads disabled", bought);
		// With no-ads bought, hints show at once without the video popup.
		Assert.Contains ("Hints: ", Run ("press hints"));
		Assert.Contains ("no-ads disabled", Start ());
	}

	[Fact]
	public void RestoreAsksTheStore ()
	{
		Start ();
		string restored = Run ("tap", "press restore");
		Assert.Contains ("Restoring purchases...", restored);
		Assert.Contains ("Restore purchase status: True", restored);
	}

	[Fact]
	public void PlayGamesSignsInAndOutAndRemembersIt ()
	{
		Start ();
		string signedIn = Run ("tap", "press playgames");
		Assert.Contains ("play games on", signedIn);
		Assert.Contains ("OnReportScore(True)", signedIn);
		Assert.Contains ("OnSavedGameOpened(), status: Success", signedIn);
		Assert.Contains ("play games on", Start ());
		Assert.Contains ("play games off", Run ("tap", "press playgames"));
		Assert.Contains ("play games off", Start ());

		// A sign-in that fails turns the toggle off.
		Run ("tap", "press playgames");
		// Clearing the social platform before pressing leaderboard leads to the Oops popup and the
		// toggle switching off.
		Social.Active = null;
		string failed = Run ("press leaderboard");
		Assert.Contains ("[Popup] Oops...", failed);
		Assert.Contains ("play games off", failed);
	}

	[Fact]
	public void LeaderboardSignsInFirstAndShowsTheScores ()
	{
		Start ();
		string shown = Run ("tap", "press leaderboard");
		Assert.Contains ("play games on", shown);
		Assert.Contains ("[PlayGames] leaderboards:", shown);
	}

	[Fact]
	public void ShareHandsOverTheScreenshotAndTheLink ()
	{
		Start ();
		Win ();
		string shared = Run ("press share");
		Assert.Contains ("[Share]", shared);
		Assert.Contains ("SquareIt_screenshot.png", shared);
		Assert.Contains ("http://puzzle-game.example", shared);
	}

	[Fact]
	public void CloudSaveBringsTheHighestLevelBackAndWritesAHigherOneUp ()
	{
		Start ();
		Run ("tap", "press playgames");
		// The win under "data" writes level 2 to the shared cloud folder.
		Win ();
		Start ("fresh");
		// The "fresh" folder starts without local progress until Play Games is signed in and the
		// cloud level is read.
		Assert.Equal (1, PlayerPrefs.GetInt ("savedLevel", 1));
		Run ("tap", "press playgames");
		Assert.Equal (2, PlayerPrefs.GetInt ("savedLevel", 1));

		PlayerPrefs.SetInt ("savedLevel", 5);
		// Restarting "fresh" with Play Games remembered as on lets the higher local level 5 reach
		// the cloud, which "third" then reads after signing in.
		Start ("fresh");
		Start ("third");
		Run ("tap", "press playgames");
		Assert.Equal (5, PlayerPrefs.GetInt ("savedLevel", 1));
	}

	[Fact]
	public void CrossPromoDownloadsThenShowsOpensTheStoreAndNeverShowsAgain ()
	{
		string image = Path.Combine (dir, "promo.png");
		Directory.CreateDirectory (dir);
		// An 8x8 PNG served by a file URL stands for the downloadable promo image; the config goes
		// in the data folder as remote_config.txt.
		File.WriteAllBytes (image, new Texture2D (8, 8, TextureFormat.RGB24, false).EncodeToPNG ());
		string config = "crossPromo_image=file://" + image + "\ncrossPromo_bundleID=com.example.other\n";
		Directory.CreateDirectory (Path.Combine (dir, "data"));
		File.WriteAllText (Path.Combine (dir, "data", "remote_config.txt"), config);

		string first = Start ();
		// The first start only caches the image; the promo shows from the second start on.
		Assert.Contains ("Caching cross promo image", first);
		Assert.Contains ("promo hidden", first);
		Assert.Contains ("promo shown", Start ());
		Assert.Contains ("promo hidden", Run ("press promo-close"));
		string linked = Start () + Run ("press promo");
		Assert.Contains ("[Application] OpenURL market://details?id=com.example.other", linked);
		// After the promo is opened once it stays hidden.
		Assert.Contains ("promo hidden", Start ());

		// A new bundle ID with crossPromo_enabled=false must still keep the promo hidden.
		File.WriteAllText (Path.Combine (dir, "data", "remote_config.txt"), config.Replace ("other", "third") + "crossPromo_enabled=false\n");
		Assert.Contains ("promo hidden", Start ());
	}

	[Fact]
	public void BackAsksBeforeQuitting ()
	{
		Start ();
		Assert.Contains ("[Popup] Exit", Run ("back"));
		// "No" leaves the game running; "Yes" sets the host's quit flag.
		Run ("choose No");
		Assert.False (host.quit);
		Run ("back", "choose Yes");
		Assert.True (host.quit);
	}

	[Fact]
	public void RotatedScreenTurnsBackToPortraitNextFrame ()
	{
		Start ();
		string screen = Run ("rotate");
		// The rotated screen is logged first, then the next frame puts it back to portrait.
		Assert.Contains ("[Screen] 1920x1080 LandscapeLeft", screen);
		Assert.Contains ("Screen: 1080x1920 Portrait", screen);
	}

	[Fact]
	public void PlatformActivatorRemovesOnlyObjectsOfTheOtherPlatform ()
	{
		Start ();
		// Created inactive so the private platform field can be set by reflection before the
		// component runs.
		GameObject ios = new GameObject ("ios");
		ios.SetActive (false);
		typeof (PlatformActivator).GetField ("platform", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (ios.AddComponent<PlatformActivator> (), Platform.ios);
		ios.SetActive (true);
		Engine.RunFrame ();
		// A destroyed object compares equal to null, so this checks the ios object was removed;
		// the playgames button must remain.
		Assert.True (ios == null);
		Assert.True (host.scene.buttons ["playgames"] != null);
	}

	[Fact]
	public void AudioGroupGivesOneOfItsClips ()
	{
		AudioGroup group = ScriptableObject.CreateInstance<AudioGroup> ();
		group.clips = new [] { new AudioClip ("a"), new AudioClip ("b") };
		// GetRandom must return one of the group's own clips.
		Assert.Contains (group.GetRandom (), group.clips);
	}
}
