using UnityEngine.Events;

/// <summary>
/// Cloud save adapter of a platform.
/// </summary>
public interface ICloudSaveAdapter
{
	UnityAction<int> OnSaveLoaded { get; set; }

	/// <summary>
	/// Initialize the save game adapter.
	/// </summary>
	/// <param name="saveName">Save name.</param>
	void Initialize (string saveName);

	/// <summary>
	/// Save game.
	/// </summary>
	void SaveGame (int levelID);
}
