using System.Collections.Generic;
using UnityEngine;
using Stores;

/// <summary>
/// iOS Cloud Save Adapter.
/// </summary>
public class IOSCloudSaveAdapter : ICloudSaveAdapter
{
	private string saveName;
	public UnityEngine.Events.UnityAction<int> OnSaveLoaded { get; set; }

	/// <summary>
	/// Initialize the save game adapter.
	/// </summary>
	/// <param name="saveName">Save name.</param>
	public void Initialize (string saveName)
	{
	}

	/// <summary>
	/// Save game.
	/// </summary>
	public void SaveGame (int levelID)
	{
	}

	private void CloudDataChanged(List<object> data)
	{

	}

	private void OnSave()
	{

	}
}
