using UnityEngine;

/// <summary>
/// Base of the mediators. Target is the T on the same GameObject.
/// </summary>
public class Mediator<T> : MonoBehaviour where T : Component
{
    private T mTarget;

    protected T Target
    {
        get
        {
            if (mTarget == null)
            {
                mTarget = GetComponent<T>();
            }
            return mTarget;
        }
    }
}
