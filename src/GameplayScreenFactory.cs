/*
 * Builds a gameplay screen for a level model. It instantiates the prefab, picks the level's
 * looping color config and fills the content container with one view per map cell and one per
 * movable. It then hands both sets to the screen, shifts the container by the map size and adds
 * the level's tutorial if one exists.
 */
using UnityEngine;

/// <summary>
/// Gameplay screen factory.
/// </summary>
public class GameplayScreenFactory : SingletonBehaviour<GameplayScreenFactory>
{
	[SerializeField]
	private GameplayScreen gameplayScreenPrefab;

	public GameplayScreen CreateGameplayScreen (GameplayModel model)
	{
		GameplayScreen gameplayScreen = Instantiate (gameplayScreenPrefab);
		gameplayScreen.colorConfig = SingletonBehaviour<ColorConfigManager>.Instance.GetColorConfig (model.levelID);
		RectTransform container = gameplayScreen.ContentTransform;
		FieldView[,] fieldViews = AddFields (model.map, container, gameplayScreen.colorConfig);
		MovableView[] movableViews = AddMovables (model.map, container, gameplayScreen.colorConfig);
		gameplayScreen.Initialize (fieldViews, movableViews);
		Coords size = model.map.size;
		// Shifts by -65 units per cell beyond the first on each axis; a 5 by 5 map gives (-260,
		// -260), and a 1 by 1 map gives no shift.
		container.anchoredPosition = -65f * (size - new Coords (1, 1));
		AddTutorial (model.levelID, gameplayScreen.rectTransform, gameplayScreen.colorConfig);

		return gameplayScreen;
	}

	private FieldView[,] AddFields (Map map, RectTransform container, ColorConfig colorConfig)
	{
		FieldView[,] fieldViews = new FieldView[map.size.x, map.size.y];
		for (int i = 0; i < map.size.x; ++i) {
			for (int j = 0; j < map.size.y; ++j) {
				Field field = map.GetField (new Coords (i, j));
				FieldView view = null;
				switch (field.type) {
				case FieldType.Empty:
					view = SingletonBehaviour<FieldViewFactory>.Instance.CreateEmptyFieldView ();
					break;
				case FieldType.Wall:
					view = SingletonBehaviour<FieldViewFactory>.Instance.CreateWallFieldView (colorConfig);
					break;
				case FieldType.Teleport:
					view = SingletonBehaviour<FieldViewFactory>.Instance.CreateTeleportFieldView (colorConfig);
					break;
				}
				view.position = new Coords (i, j);
				view.rectTransform.SetParent (container, false);
				if (field.type == FieldType.Wall) {
					// Walls move to the first sibling slot so Unity UI draws them before, and so
					// beneath, the other cells.
					view.rectTransform.SetSiblingIndex (0);
				}
				fieldViews [i, j] = view;
			}
		}
		for (int i = 0; i < map.movables.Count; ++i) {
			Movable movable = map.movables [i];
			// Each movable's starting cell is filled using the movable's index, the same index
			// AddMovables passes as its ID.
			fieldViews [movable.position.x, movable.position.y].Fill (Coords.down, colorConfig, i);
		}
		return fieldViews;
	}

	private MovableView[] AddMovables (Map map, RectTransform container, ColorConfig colorConfig)
	{
		MovableView[] movableViews = new MovableView[map.movables.Count];
		for (int i = 0; i < map.movables.Count; ++i) {
			MovableView view = SingletonBehaviour<MovableViewFactory>.Instance.CreateMovableView (colorConfig, i);
			view.rectTransform.SetParent (container, false);
			view.Initialize (map.movables [i].position);
			movableViews [i] = view;
		}
		return movableViews;
	}

	private void AddTutorial (int levelID, RectTransform container, ColorConfig colorConfig)
	{
		TutorialView tutorialView = SingletonBehaviour<TutorialViewFactory>.Instance.CreateTutorial (levelID, colorConfig);
		if (tutorialView != null) {
			// The tutorial goes on the screen's own transform, not the shifted content container,
			// so the map offset does not move it.
			tutorialView.rectTransform.SetParent (container, false);
		}
	}
}
