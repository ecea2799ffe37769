// Stand-in for the native share plug-in (NativeShare): writes what would be shared to the log.
using System.IO;
using UnityEngine;

public class NativeShare
{
	public static readonly NativeShare Instance = new NativeShare();

	public void Share(string text, string filePath, string url, string subject)
	{
		string image = File.Exists(filePath) ? new FileInfo(filePath).Length + " bytes" : "missing";
		Debug.Log("[Share] text: " + text + ", url: " + url + ", subject: " + subject + ", image: " + filePath + " (" + image + ")");
	}
}
