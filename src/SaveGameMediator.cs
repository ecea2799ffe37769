using UnityEngine;

/// <summary>
/// Save game mediator.
/// </summary>
public class SaveGameMediator : SingletonBehaviour<SaveGameMediator>
{
	private PlayerPrefsService playerPrefsService;
	private SocialService socialService;
	private SaveGameService saveGameService;

	/// <summary>
	/// Subscribe.
	/// </summary>
	private void OnEnable ()
	{
		playerPrefsService = SingletonBehaviour<PlayerPrefsService>.Instance;
		socialService = SingletonBehaviour<SocialService>.Instance;
		saveGameService = SingletonBehaviour<SaveGameService>.Instance;
		Gameplay.OnWin += OnWin;
		socialService.OnAuthenticateSuccess += OnAuthenticateSuccess;
		saveGameService.OnSaveLoaded += OnSaveLoaded;
	}

	/// <summary>
	/// Unsubscribe.
	/// </summary>
	private void OnDisable ()
	{
		Gameplay.OnWin -= OnWin;
		socialService.OnAuthenticateSuccess -= OnAuthenticateSuccess;
		saveGameService.OnSaveLoaded -= OnSaveLoaded;
	}

	/// <summary>
	/// On win. Updates progress, reports the score and saves the game.
	/// </summary>
	/// <param name="model">Model.</param>
	private void OnWin (GameplayModel model)
	{
		playerPrefsService.currentLevel = model.levelID + 1;
		if (playerPrefsService.savedLevel < playerPrefsService.currentLevel) {
			playerPrefsService.savedLevel = playerPrefsService.currentLevel;
		}
		socialService.ReportScore (playerPrefsService.savedLevel - 1);
		saveGameService.SaveGame (playerPrefsService.savedLevel);
	}

	/// <summary>
	/// Reports the local score on authenticate.
	/// </summary>
	private void OnAuthenticateSuccess ()
	{
		socialService.ReportScore (playerPrefsService.savedLevel - 1);
	}

	/// <summary>
	/// Called when save data loaded. Update local values if needed and support data alignment.
	/// </summary>
	/// <param name="levelID">Level ID.</param>
	private void OnSaveLoaded (int levelID)
	{
		if (playerPrefsService.savedLevel < levelID) {
			playerPrefsService.savedLevel = levelID;
		} else if (playerPrefsService.savedLevel > levelID) {
			saveGameService.SaveGame (playerPrefsService.savedLevel);
		}
	}
}
