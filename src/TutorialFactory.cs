/*
 * Maps level IDs to tutorial prefabs set in the inspector and instantiates the one for a level,
 * coloring its text with the level's UI color.
 */
using UnityEngine;

/// <summary>
/// Tutorial data.
/// </summary>
[System.Serializable]
public class TutorialData
{
	public int levelID;
	public TutorialView prefab;
}

/// <summary>
/// Tutorial view factory.
/// </summary>
public class TutorialViewFactory : SingletonBehaviour<TutorialViewFactory>
{
	[SerializeField]
	private TutorialData[] tutorials;

	public TutorialView CreateTutorial (int levelID, ColorConfig colorConfig)
	{
		TutorialView prefab = GetTutorialPrefab (levelID);
		if (prefab == null) {
			return null;
		}
		TutorialView view = Instantiate (prefab);
		view.text.color = colorConfig.uiColor;
		return view;
	}

	public TutorialView GetTutorialPrefab (int levelID)
	{
		// Linear scan; the first entry with a matching level ID wins, and null means the level has
		// no tutorial.
		foreach (TutorialData tutorialData in tutorials) {
			if (tutorialData.levelID == levelID) {
				return tutorialData.prefab;
			}
		}
		return null;
	}
}
