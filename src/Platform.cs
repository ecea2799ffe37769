/// <summary>
/// Platform a serialized object is meant for.
/// </summary>
public enum Platform
{
    android,
    ios
}
