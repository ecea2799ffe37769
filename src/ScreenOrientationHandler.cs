/*
 * Forces portrait orientation on every frame in which the screen is wider than tall or not already
 * portrait.
 */
using UnityEngine;

public class ScreenOrientationHandler : MonoBehaviour
{
    void Update()
    {
        if (Screen.width > Screen.height || Screen.orientation != ScreenOrientation.Portrait)
        {
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }
}
