/*
 * Creates a gameplay screen whenever the game flow requests a level and passes it to the
 * ScreenContainer.
 */
using UnityEngine;

public class ScreenContainerMediator : Mediator<ScreenContainer>
{
    private GameplayScreenFactory gameplayScreenFactory;

    private void Awake()
	{
        gameplayScreenFactory = GameplayScreenFactory.Instance;
        GameflowController.Instance.OnGameplayRequest += OnGameplayRequest;
	}

    private void OnGameplayRequest(GameplayModel model)
    {
        // Skipping during an animation avoids building a screen that ShowScreen would only
        // destroy.
        if (Target.isAnimating) return;
        
        ScreenView screen = gameplayScreenFactory.CreateGameplayScreen(model);
        Target.ShowScreen(screen);
    }
}
