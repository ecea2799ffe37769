using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Gameflow controller.
/// </summary>
public class GameflowController : SingletonBehaviour<GameflowController>
{
	private LevelGenerator levelGenerator;
	private GameplayModel nextModel = null;
	public UnityAction<GameplayModel> OnGameplayRequest;

	/// <summary>
	/// Subscribe.
	/// </summary>
	private void Awake ()
	{
		levelGenerator = SingletonBehaviour<LevelGenerator>.Instance;
		levelGenerator.OnGenerated += OnGenerated;
		Gameplay.OnWin += OnWin;
	}

	/// <summary>
	/// Begin generation. Use save game.
	/// </summary>
	private void Start ()
	{
		levelGenerator.GenerateLevel (SingletonBehaviour<PlayerPrefsService>.Instance.currentLevel);
		LoadCurrent ();
	}

	public void Restart ()
	{
		Gameplay.model.Reset ();
		RequestGameplay ();
	}

	public void LoadCurrent ()
	{
		StartCoroutine (ShowLevel ());
	}

	private IEnumerator ShowLevel ()
	{
		int requestedLevelID = SingletonBehaviour<PlayerPrefsService>.Instance.currentLevel;
		while (nextModel == null || nextModel.levelID != requestedLevelID) {
			yield return null;
		}
		Gameplay.model = nextModel;
		nextModel = null;
		RequestGameplay ();
	}

	/// <summary>
	/// Cache generated level.
	/// </summary>
	/// <param name="model">Level model</param>
	private void OnGenerated (GameplayModel model)
	{
		nextModel = model;
	}

	/// <summary>
	/// Regenerate level on win. Enqueue next level.
	/// </summary>
	/// <param name="model">Model.</param>
	private void OnWin (GameplayModel model)
	{
		levelGenerator.GenerateLevel (model.levelID + 1);
	}

	/// <summary>
	/// Send event that initiates gameplay instantiation.
	/// </summary>
	private void RequestGameplay ()
	{
		if (OnGameplayRequest != null) {
			OnGameplayRequest (Gameplay.model);
		}
	}
}
