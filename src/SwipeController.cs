/*
 * Turns a pointer drag into a swipe. The drag offset is converted from pixels to inches with the
 * screen DPI, clamped to `range`, and divided by it, so normalized length falls between 0 and 1.
 * On release, a normalized length of at least minRangeToSwipe succeeds. The swipe is then snapped
 * to one axis and turned into a unit grid direction. OnSwipeStart, OnSwipeMove, OnSwipeSuccess and
 * OnSwipeFail each fire only when a handler is attached, and all state resets after every release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SwipeController : SingletonBehaviour<SwipeController>, 
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private bool mIsDuringSwipe;
    private Vector2 startPosition;
    private Vector2 currentPosition;
    private Vector2 mPhysicalSwipe;
    private Vector2 mNormalizedSwipe;

    public UnityAction OnSwipeStart;
    public UnityAction<Vector2> OnSwipeMove;

    public UnityAction<Vector2, Coords> OnSwipeSuccess;
    public UnityAction OnSwipeFail;

    [SerializeField]
    private float range = 0.2f;
    [SerializeField]
    private float minRangeToSwipe = 0.15f; // 15% of range


    public void OnBeginDrag(PointerEventData eventData)
    {
        if (enabled)
        {
            OnBegan(eventData.position);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (enabled)
        {
            OnMoved(eventData.position);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (enabled)
        {
            OnEnded(eventData.position);
        }
    }

    private void OnBegan(Vector2 position)
    {
        startPosition = position;
        mIsDuringSwipe = true;
        Recalculate();

        if (OnSwipeStart != null)
        {
            OnSwipeStart();
        }
    }

    private void OnMoved(Vector2 position)
    {
        currentPosition = position;
        mIsDuringSwipe = true;
        Recalculate();

        if (OnSwipeMove != null)
        {
            OnSwipeMove(mNormalizedSwipe);
        }
    }

    private void OnEnded(Vector2 position)
    {
        currentPosition = position;
        // The flag is cleared before the callbacks run, so handlers that check isDuringSwipe see
        // the swipe as finished.
        mIsDuringSwipe = false;
        Recalculate();


        if(mNormalizedSwipe.magnitude >= minRangeToSwipe)
        {
            mNormalizedSwipe = ProjectOnAxis(mNormalizedSwipe);
            if(OnSwipeSuccess != null)
            {
                OnSwipeSuccess(mNormalizedSwipe, CalculateDirection(mNormalizedSwipe));
            }
        }
        else
        {
            if (OnSwipeFail != null)
            {
                OnSwipeFail();
            }
        }

        Reset();
    }

    private void Recalculate()
    {
        // Screen.dpi is 0 where the device reports none; Android's baseline density stands in.
        mPhysicalSwipe = (currentPosition - startPosition) / (Screen.dpi > 0 ? Screen.dpi : 160f);
        // With range 0.2, a 0.5 inch drag right clamps to 0.2 and normalizes to (1, 0). A 0.02
        // inch drag normalizes to 0.1 and fails.
        mPhysicalSwipe = Vector2.ClampMagnitude(mPhysicalSwipe, range);
        mNormalizedSwipe = mPhysicalSwipe / range;
    }

    private void Reset()
    {
        mIsDuringSwipe = false;
        startPosition = Vector2.zero;
        currentPosition = Vector2.zero;
        mPhysicalSwipe = Vector2.zero;
        mNormalizedSwipe = Vector2.zero;
    }

    public static Coords CalculateDirection(Vector2 swipe)
    {
        // Ceil for positive and floor for negative turn any nonzero component into ±1 and leave 0
        // as 0. For example, (0.4, 0) gives (1, 0) and (-0.7, 0) gives (-1, 0).
        swipe = Vector2.ClampMagnitude(swipe, 1f);

        var x = swipe.x > 0f
            ? Mathf.CeilToInt(swipe.x)
            : Mathf.FloorToInt(swipe.x);

        var y = swipe.y > 0f
            ? Mathf.CeilToInt(swipe.y)
            : Mathf.FloorToInt(swipe.y);

        return new Coords(x, y);
    }

    public static Vector2 ProjectOnAxis(Vector2 swipe)
    {
        // On a tie the vertical component is kept.
        if(Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
        {
            swipe.y = 0f;
        }
        else
        {
            swipe.x = 0f;
        }

        return swipe;
    }

    /// <summary>
    /// Set while a drag is active.
    /// </summary>
    public bool isDuringSwipe
    {
        get { return mIsDuringSwipe; }
    }

    public Vector2 normalizedSwipe
    {
        get { return mNormalizedSwipe; }
    }
}
