/// <summary>
/// Reason of a social service error.
/// </summary>
public enum SocialErrorReason
{
    authenticationFailed,
    reportScoreFailed
}
