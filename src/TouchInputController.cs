/*
 * Forwards each successful swipe's grid direction to the gameplay model as a move, ignoring the
 * swipe vector itself.
 */
using UnityEngine;

public class TouchInputController : MonoBehaviour
{
    private void OnEnable()
    {
        SwipeController.Instance.OnSwipeSuccess += OnSwipeSuccess;
    }

    private void OnDisable()
    {
        SwipeController.Instance.OnSwipeSuccess -= OnSwipeSuccess;
    }

    private void OnSwipeSuccess(Vector2 move, Coords direction)
    {
        Gameplay.model.Move(direction);
    }
}
