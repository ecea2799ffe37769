// Stand-in for the remote-config service: the values come from key=value lines in
// Application.persistentDataPath/remote_config.txt; a missing file or key gives the caller's default.
using System.IO;
using UnityEngine;
using UnityEngine.Events;

public static class RemoteConfig
{
	/// <summary>Raised when the service has new values.</summary>
	public static UnityAction OnChange;

	public static bool GetBool(string key, bool defaultValue)
	{
		bool value;
		return bool.TryParse(Get(key), out value) ? value : defaultValue;
	}

	public static string GetString(string key, string defaultValue)
	{
		return Get(key) ?? defaultValue;
	}

	private static string Get(string key)
	{
		string path = Path.Combine(Application.persistentDataPath, "remote_config.txt");
		if (File.Exists(path)) {
			foreach (var line in File.ReadAllLines(path)) {
				int i = line.IndexOf('=');
				if (i > 0 && line.Substring(0, i).Trim() == key) {
					return line.Substring(i + 1).Trim();
				}
			}
		}
		return null;
	}
}
