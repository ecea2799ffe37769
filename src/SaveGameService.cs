using UnityEngine;
using GooglePlayGames;
using UnityEngine.Events;

/// <summary>
/// Service provides Saved Game Data import and export methods.
/// </summary>
public class SaveGameService : SingletonBehaviour<SaveGameService>
{
	private ICloudSaveAdapter adapter;

	[SerializeField]
	private string savedGameName = "SquareIt_SavedGame";

	public UnityAction<int> OnSaveLoaded;

	/// <summary>
	/// Initialize.
	/// </summary>
	private void Awake ()
	{
		adapter = new AndroidCloudSaveAdapter ();
		adapter.OnSaveLoaded += OnSave;
		adapter.Initialize (savedGameName);
	}

	/// <summary>
	/// Saves the level ID to the cloud save.
	/// </summary>
	/// <param name="levelID">Level ID.</param>
	public void SaveGame (int levelID)
	{
		Debug.Log ("SaveGameService.SaveGame()");
		adapter.SaveGame (levelID);
	}

	/// <summary>
	/// Called on save loaded. Invokes callback.
	/// </summary>
	/// <param name="levelID">Level ID.</param>
	private void OnSave (int levelID)
	{
		if (OnSaveLoaded != null) {
			OnSaveLoaded (levelID);
		}
	}
}
