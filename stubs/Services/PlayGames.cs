// Stand-in for the Google Play Games plug-in: sign-in, leaderboards and saved games.
// Scores and saved games are files in PlayGamesPlatform.cloudFolder (set by the host), so they outlast the game's data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		/// <summary>Folder standing in for the player's cloud account.</summary>
		public static string cloudFolder;

		private readonly PlayGamesLocalUser mUser = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance { get; private set; }

		public ILocalUser localUser { get { return mUser; } }

		public ISavedGameClient SavedGame { get; private set; }

		private PlayGamesPlatform()
		{
			SavedGame = new SavedGameClient(mUser);
		}

		/// <summary>A new platform with a signed-out user.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			// The configuration is ignored, so saved games work even without EnableSavedGames,
			// which the real plug-in needs before it allows them.
			Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void SignOut()
		{
			mUser.authenticated = false;
			Debug.Log("[PlayGames] signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!mUser.authenticated) {
				callback(false);
				return;
			}
			var scores = ReadScores();
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) {
				scores[board] = best = score;
				Directory.CreateDirectory(cloudFolder);
				File.WriteAllLines(ScoresPath, scores.Select(s => s.Key + "=" + s.Value));
			}
			Debug.Log("[PlayGames] score " + score + " reported to " + board + ", best " + best);
			callback(true);
		}

		/// <summary>
		/// Writes the stored best scores to the log instead of opening the platform's leaderboard
		/// screen.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			var scores = ReadScores();
			Debug.Log("[PlayGames] leaderboards:" + (scores.Count == 0 ? " no scores" : ""));
			foreach (var s in scores) {
				Debug.Log("[PlayGames]   " + s.Key + ": " + s.Value);
			}
		}

		private static string ScoresPath { get { return Path.Combine(cloudFolder, "leaderboards.txt"); } }

		private static Dictionary<string, long> ReadScores()
		{
			var scores = new Dictionary<string, long>();
			if (File.Exists(ScoresPath)) {
				foreach (var line in File.ReadAllLines(ScoresPath)) {
					int i = line.LastIndexOf('=');
					scores[line.Substring(0, i)] = long.Parse(line.Substring(i + 1));
				}
			}
			return scores;
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; set; }

		/// <summary>The sign-in stand-in: the player always signs in.</summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("[PlayGames] signed in");
			callback(true);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }

	public enum DataSource { ReadCacheOrNetwork }

	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
	}

	public interface IConflictResolver
	{
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}

	public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

	public class SavedGameMetadataUpdate
	{
		public class Builder
		{
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	/// <summary>Saved games as files in the cloud folder. With one device there is never a conflict, so the conflict callback is not called.</summary>
	internal class SavedGameClient : ISavedGameClient
	{
		private readonly ILocalUser mUser;

		public SavedGameClient(ILocalUser user) { mUser = user; }

		private class Metadata : ISavedGameMetadata
		{
			public string path;
			public bool IsOpen { get; set; }
		}

		public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
		{
			if (!mUser.authenticated) {
				completedCallback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			Debug.Log("[PlayGames] saved game " + filename + " opened");
			// The callback runs before this method returns, while the real plug-in answers later;
			// the data source and the prefetch flag are ignored.
			completedCallback(SavedGameRequestStatus.Success, new Metadata { path = Path.Combine(PlayGamesPlatform.cloudFolder, filename + ".sav"), IsOpen = true });
		}

		/// <summary>The saved game's bytes (none for a new game).</summary>
		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			var game = (Metadata)metadata;
			if (!game.IsOpen) {
				completedCallback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			completedCallback(SavedGameRequestStatus.Success, File.Exists(game.path) ? File.ReadAllBytes(game.path) : new byte[0]);
		}

		/// <summary>Writes the bytes and closes the game.</summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// The metadata update is ignored in this stub; only the bytes are written.
			var game = (Metadata)metadata;
			if (!game.IsOpen) {
				callback(SavedGameRequestStatus.BadInputError, game);
				return;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(game.path));
			File.WriteAllBytes(game.path, updatedBinaryData);
			game.IsOpen = false;
			Debug.Log("[PlayGames] saved game " + Path.GetFileNameWithoutExtension(game.path) + " written, " + updatedBinaryData.Length + " bytes");
			callback(SavedGameRequestStatus.Success, game);
		}
	}
}
