using System;
using System.IO;

/// <summary>
/// The game's start: dotnet run --project example -- DATA_DIR [CLOUD_DIR]
/// Reads one command a line from standard input and prints the screen after each.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length < 1) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- DATA_DIR [CLOUD_DIR]");
			return 2;
		}
		string dataDir = Path.GetFullPath (args [0]);
		string cloudDir = args.Length > 1 ? Path.GetFullPath (args [1]) : Path.Combine (Path.GetDirectoryName (dataDir), "cloud");
		Host host = new Host (dataDir, cloudDir);
		Console.Write (host.Print ());
		string line;
		while (!host.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim ().Length == 0) {
				continue;
			}
			Console.WriteLine ("> " + line);
			host.Run (line);
			if (!host.quit) {
				Console.Write (host.Print ());
			}
		}
		return 0;
	}
}
