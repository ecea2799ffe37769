/*
 * Raises OnClick on a pointer click only while this component is enabled, no swipe is in progress
 * and a handler is attached.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ClickController : SingletonBehaviour<ClickController>, IPointerClickHandler
{
    public UnityAction OnClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (enabled && !SwipeController.Instance.isDuringSwipe && OnClick != null)
        {
            OnClick();
        }
    }
}
