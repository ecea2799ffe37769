using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.Events;

/// <summary>
/// Android Cloud Save Adapter.
/// </summary>
public class AndroidCloudSaveAdapter : ICloudSaveAdapter
{
	private ISavedGameMetadata gameMetadata;
	private string saveName;
	private int? pendingLevelID;
	private bool authenticated { get { return SingletonBehaviour<SocialService>.Instance.authenticated; } }
	public UnityAction<int> OnSaveLoaded { get; set; }

	/// <summary>
	/// Initialize the save game adapter.
	/// </summary>
	/// <param name="saveName">Save name.</param>
	public void Initialize (string saveName)
	{
		this.saveName = saveName;
		SocialService socialService = SingletonBehaviour<SocialService>.Instance;
		socialService.OnAuthenticateSuccess += OnAuthenticated;
	}

	/// <summary>
	/// Save game to Google Play Cloud Save.
	/// </summary>
	public void SaveGame (int levelID)
	{
		Debug.Log ("[AndroidCloudSaveAdapter] SaveGame(), authenticated: " + authenticated);
		if (gameMetadata != null && authenticated) {
			if (gameMetadata.IsOpen) {
				ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
				byte[] data = BitConverter.GetBytes (levelID);
				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder ();
				SavedGameMetadataUpdate updatedMetadata = builder.Build ();
				savedGameClient.CommitUpdate (gameMetadata, updatedMetadata, data, OnSavedGameWritten);
			} else {
				pendingLevelID = levelID;
				OpenSavedGame ();
			}
		} 
	}

	/// <summary>
	/// Callback on authenticated. Loads saved game.
	/// </summary>
	private void OnAuthenticated ()
	{
		OpenSavedGame ();
	}

	/// <summary>
	/// Callback on saved game written. Only log.
	/// </summary>
	/// <param name="status">Status.</param>
	/// <param name="game">Game.</param>
	private void OnSavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		Debug.Log ("[AndroidCloudSaveAdapter] OnSavedGameWritten(), status: " + status);
	}

	/// <summary>
	/// Opens the saved game from Google Play Cloud Save.
	/// </summary>
	private void OpenSavedGame ()
	{
		Debug.Log ("[AndroidCloudSaveAdapter] OpenSavedGame(), authenticated: " + authenticated);
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.OpenWithManualConflictResolution (saveName, DataSource.ReadCacheOrNetwork, true, ConflictResolver, OnSavedGameOpened);
	}

	/// <summary>
	/// Is called on saved game opened. Writes the level of a save that waited for it, else reads binary data.
	/// </summary>
	/// <param name="status">Saved game request status.</param>
	/// <param name="game">Saved game metadata.</param>
	private void OnSavedGameOpened (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		Debug.Log ("[AndroidCloudSaveAdapter] OnSavedGameOpened(), status: " + status);
		int? levelID = pendingLevelID;
		pendingLevelID = null;
		if (status == SavedGameRequestStatus.Success) {
			gameMetadata = game;
			if (levelID.HasValue) {
				SaveGame (levelID.Value);
				return;
			}
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			savedGameClient.ReadBinaryData (game, OnSavedGameDataRead);
		} 
	}

	/// <summary>
	/// Called on binary data read. Gets the level ID from the BYTE data.
	/// </summary>
	/// <param name="status">Saved game request status.</param>
	/// <param name="data">Data.</param>
	private void OnSavedGameDataRead (SavedGameRequestStatus status, byte[] data)
	{
		Debug.Log ("[AndroidCloudSaveAdapter] OnSavedGameDataRead(), status: " + status);
		if (status == SavedGameRequestStatus.Success && OnSaveLoaded != null) {
			if (data != null && data.Length > 0) {
				int levelID = BitConverter.ToInt32 (data, 0);
				Debug.Log ("[AndroidCloudSaveAdapter] Saved data retrived. LevelID: " + levelID);
				OnSaveLoaded (levelID);
			} else {
				Debug.Log ("[AndroidCloudSaveAdapter] Saved data is empty.");
			}
		}
	}

	/// <summary>
	/// Resolves the conflict between saved games.
	/// </summary>
	/// <param name="resolver">Conflict resolver.</param>
	/// <param name="original">Original saved game metadata.</param>
	/// <param name="originalData">Original saved game BYTE data.</param>
	/// <param name="unmerged">Other saved game metadata.</param>
	/// <param name="unmergedData">Other saved game BYTE data.</param>
	private void ConflictResolver (IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData)
	{
		int originalLevel = (originalData != null && originalData.Length >= 4) ? BitConverter.ToInt32 (originalData, 0) : 0;
		int unmergedLevel = (unmergedData != null && unmergedData.Length >= 4) ? BitConverter.ToInt32 (unmergedData, 0) : 0;
		if (originalLevel > unmergedLevel) {
			resolver.ChooseMetadata (original);
		} else {
			resolver.ChooseMetadata (unmerged);
		}
	}
}
