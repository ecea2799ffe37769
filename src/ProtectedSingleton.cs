/*
 * Gives subclasses a lazily found, cached instance of T through the protected instance property.
 * If the scene has no T, the getter logs an error and returns null.
 */
using UnityEngine;

public class ProtectedSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    protected static T instance
    {
        get
        {
            if (mInstance != null) return mInstance;

            mInstance = FindObjectOfType<T>();
            if (mInstance != null) return mInstance;

            Debug.LogError("Instance of " + typeof(T) + " not found!");
            return null;
        }
        set
        {
            mInstance = value;
        }
    }
}
