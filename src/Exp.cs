using System;

/// <summary>
/// Exponential easing curves on t from 0 to 1.
/// </summary>
public static class Exp
{
    public static float easeOut(float t)
    {
        return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
    }
}
