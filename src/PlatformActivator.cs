/*
 * Removes its whole GameObject at startup when platform is set to ios.
 */
using UnityEngine;

public class PlatformActivator : MonoBehaviour
{
    [SerializeField] private Platform platform;

    private void Awake()
    {
        if (platform == Platform.ios)
        {
            Destroy(gameObject);
        }
    }
}
