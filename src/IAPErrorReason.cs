/// <summary>
/// Reason of an in-app purchase error.
/// </summary>
public enum IAPErrorReason
{
    notInitialized,
    purchaseFailed,
    restoreFailed
}
