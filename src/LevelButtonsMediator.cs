/*
 * Connects the level buttons to saved progress and the level generator. Each step regenerates the
 * chosen level, and the end of a switch loads that level and gives swipe and click input back.
 */
using UnityEngine;

public class LevelButtonsMediator : Mediator<LevelButtons>
{
	private void OnEnable () 
	{
        // The maximum must be set first because SetLevelID clamps to it; while maxLevelID is still
        // 0, a currentLevel of 5 would become 0.
        Target.SetMaxLevelID(SingletonBehaviour<PlayerPrefsService>.Instance.savedLevel);
        Target.SetLevelID(SingletonBehaviour<PlayerPrefsService>.Instance.currentLevel);

		Target.OnSwitchStart += OnSwitchStart;
		Target.OnSwitch += OnSwitch;
		Target.OnSwitchEnd += OnSwitchEnd;
	}

	private void OnDisable() 
	{	
		Target.OnSwitchStart -= OnSwitchStart;
		Target.OnSwitch -= OnSwitch;
		Target.OnSwitchEnd -= OnSwitchEnd;
	}

    private void Update()
    {
        // Pushed every frame so that a newly unlocked level enables the right button.
        Target.SetMaxLevelID(SingletonBehaviour<PlayerPrefsService>.Instance.savedLevel);
    }

    private void OnSwitchStart(int levelID)
    {
        SingletonBehaviour<SwipeController>.Instance.enabled = false;
        SingletonBehaviour<ClickController>.Instance.enabled = false;
    }

    private void OnSwitch(int levelID)
    {
        SingletonBehaviour<PlayerPrefsService>.Instance.currentLevel = levelID;
        SingletonBehaviour<LevelGenerator>.Instance.GenerateLevel(levelID);
    }

    private void OnSwitchEnd(int levelID)
    {
        SingletonBehaviour<PlayerPrefsService>.Instance.currentLevel = levelID;
        SingletonBehaviour<GameflowController>.Instance.LoadCurrent();

        SingletonBehaviour<SwipeController>.Instance.enabled = true;
        SingletonBehaviour<ClickController>.Instance.enabled = true;
    }
}
