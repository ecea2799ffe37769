/// <summary>
/// Store links.
/// </summary>
public static class StoreURL
{
	/// <summary>
	/// Returns the Play Store link of the app with the given bundle ID.
	/// </summary>
	/// <param name="bundleID">Bundle ID.</param>
	public static string GetStoreURL (string bundleID)
	{
		return "market://details?id=" + bundleID;
	}
}
