using System;

/// <summary>
/// Sine easing curves on t from 0 to 1.
/// </summary>
public static class Sine
{
    public static float easeIn(float t)
    {
        return 1f - (float)Math.Cos(t * Math.PI / 2);
    }

    public static float easeOut(float t)
    {
        return (float)Math.Sin(t * Math.PI / 2);
    }
}
