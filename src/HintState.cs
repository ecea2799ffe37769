/// <summary>
/// Look of a hint view.
/// </summary>
public enum HintState
{
    Hidden,
    Inactive,
    Active,
    Incorrect
}
