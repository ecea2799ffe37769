/*
 * Connects gameplay events to the hints model and view. Each move is checked against the solution,
 * and the result drives the view's step animation. A gameplay request resets the model after a
 * delay and rebuilds the hint markers from the solution and level colors. Visibility changes in
 * the model show or hide the view, and a win hides hints through the model.
 */
using System.Collections;
using UnityEngine;

public class HintsMediator : Mediator<HintsView>
{
    private void OnEnable()
    {
        Gameplay.OnMove += OnMove;
        SingletonBehaviour<GameflowController>.Instance.OnGameplayRequest += OnGameplayRequest;
        SingletonBehaviour<HintsModel>.Instance.OnVisible += OnVisible;

        Gameplay.OnWin += OnWin;
    }

    private void OnDisable()
    {
        Gameplay.OnMove -= OnMove;
        SingletonBehaviour<GameflowController>.Instance.OnGameplayRequest -= OnGameplayRequest;
        SingletonBehaviour<HintsModel>.Instance.OnVisible -= OnVisible;

        Gameplay.OnWin -= OnWin;
    }

    private void OnMove(Coords direction)
    {
        var move = SingletonBehaviour<HintsModel>.Instance.CheckAndRegisterMove(direction);
        // true advances the highlighted hint. false marks the current hint incorrect without
        // advancing.
        Target.AnimateMove(move);
    }

    private void OnGameplayRequest(GameplayModel model)
    {
        StartCoroutine(OnGameplayRequestCor(model));
    }

    private IEnumerator OnGameplayRequestCor(GameplayModel model)
    {
        // The model keeps its previous level's state until this 0.6 s wait ends, so a move made
        // before then is checked against the old solution.
        yield return new WaitForSeconds(0.6f);
        SingletonBehaviour<HintsModel>.Instance.Reset(model);

        if (SingletonBehaviour<HintsModel>.Instance.isAvailable)
        {
            var solution = model.solution;
            var config = SingletonBehaviour<ColorConfigManager>.Instance.GetColorConfig(model.levelID);
            // Hint views are built from the level's solution and its color config, then handed to
            // the view.
            var hints = SingletonBehaviour<HintViewFactory>.Instance.CreateHints(solution, config);

            Target.Initialize(hints);

            // The new markers start hidden; this applies the model's current visibility, which
            // Reset keeps when the same level is requested again.
            OnVisible(SingletonBehaviour<HintsModel>.Instance.isVisible);
        }
        else
        {
            Target.Hide();
        }
    }

    private void OnVisible(bool isVisible)
    {
        if (isVisible)
        {
            Target.Show();
        }
        else
        {
            Target.Hide();
        }
    }

    private void OnWin(GameplayModel model)
    {
        // The model raises OnVisible(false), which reaches OnVisible here and hides the view.
        SingletonBehaviour<HintsModel>.Instance.isVisible = false;
    }
}
