using UnityEngine;

/// <summary>
/// Singleton behaviour. Gives public access to the instance that ProtectedSingleton finds.
/// </summary>
public class SingletonBehaviour<T> : ProtectedSingleton<T> where T : MonoBehaviour
{
    public static T Instance
    {
        get { return instance; }
    }
}
