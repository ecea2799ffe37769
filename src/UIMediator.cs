/*
 * Coordinates the in-game overlay with input and screen changes. A win turns off the event system
 * and swipes, hides the menu and plays the view's win animation, and the event system comes back
 * when that animation ends. A new screen turns input off again, then recolors and resets the
 * overlay after 0.6 s, and OnShowAnimationComplete restores both the event system and swipes. A
 * tap toggles the menu, or after a win it loads the current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMediator : Mediator<UIView>
{
    private EventSystem eventSystem;

    private void Awake()
    {
        eventSystem = EventSystem.current;
    }

    private void OnEnable()
    {
        SingletonBehaviour<ScreenContainer>.Instance.OnShowScreen += OnShowScreen;
        SingletonBehaviour<ScreenContainer>.Instance.OnShowAnimationComplete += OnShowAnimationComplete;
        SingletonBehaviour<ClickController>.Instance.OnClick += OnClick;
        SingletonBehaviour<SwipeController>.Instance.OnSwipeStart += OnSwipeStart;

        Gameplay.OnWin += OnWin;
    }

    private void OnDisable()
    {
        SingletonBehaviour<ScreenContainer>.Instance.OnShowScreen -= OnShowScreen;
        SingletonBehaviour<ScreenContainer>.Instance.OnShowAnimationComplete -= OnShowAnimationComplete;
        SingletonBehaviour<ClickController>.Instance.OnClick -= OnClick;
        SingletonBehaviour<SwipeController>.Instance.OnSwipeStart -= OnSwipeStart;

        Gameplay.OnWin -= OnWin;
    }

    private void OnWin(GameplayModel model)
    {
        eventSystem.enabled = false;
        SingletonBehaviour<SwipeController>.Instance.enabled = false;

        Target.menuVisible = false;

        // Raycasts are off but interactable stays on, so the buttons keep their normal look while
        // ignoring taps as they fade out.
        Target.SetRestartEnabled(false, true);
        Target.SetHintsEnabled(false, true);

        Target.Win();
        // Subscribing after Win still catches the end, because the coroutine only runs to its
        // first yield inside Win. The handler removes itself, so it fires once per win.
        Target.OnWinAnimationComplete += OnWinAnimationComplete;
    }

    private void OnWinAnimationComplete()
    {
        Target.OnWinAnimationComplete -= OnWinAnimationComplete;
        eventSystem.enabled = true;
    }

    private void OnClick()
    {
        if (Target.isInWinState)
        {
            SingletonBehaviour<GameflowController>.Instance.LoadCurrent();
        } 
        else
        {
            Target.menuVisible = !Target.menuVisible;
        }
    }

    private void OnSwipeStart()
    {
        Target.menuVisible = false;
    }

    private void OnShowScreen(ScreenView screen)
    {
        eventSystem.enabled = false;
        StartCoroutine(OnShowScreenCor(screen));
    }

    private IEnumerator OnShowScreenCor(ScreenView screen)
    {
        Target.menuVisible = false;

        yield return new WaitForSeconds(0.6f);

        Target.SetColor(screen.colorConfig.uiColor);
        Target.SetLevelID(Gameplay.model.levelID);

        Target.ResetWin();
    }

    private void OnShowAnimationComplete()
    {
        eventSystem.enabled = true;
        SingletonBehaviour<SwipeController>.Instance.enabled = true; 
    }
}
