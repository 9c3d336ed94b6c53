// Stand-in for the cloud service's own store: its data as files in the folder that APP42_DATA names
// (read at each call), so every player on this machine sees the same data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.upload
{
	// One JSON file per record, written under a temporary name and then renamed, so a record that
	// another process reads is always whole and no lock is needed.
	internal static class DataFolder
	{
		static string Folder (string path)
		{
			string root = Environment.GetEnvironmentVariable ("APP42_DATA");
			if (string.IsNullOrEmpty (root))
				throw new App42Exception ("APP42_DATA names no folder");
			string folder = Path.Combine (root, path);
			Directory.CreateDirectory (folder);
			return folder;
		}

		// Writes the record under id, or under a new id that sorts after the older ones when id is
		// null, and returns the id.
		public static string Write (string path, string id, string json)
		{
			id = id ?? DateTime.UtcNow.Ticks.ToString ("D19") + "-" + Guid.NewGuid ().ToString ("N");
			string folder = Folder (path);
			string temp = Path.Combine (folder, id + "." + Guid.NewGuid ().ToString ("N") + ".tmp");
			File.WriteAllText (temp, json);
			File.Move (temp, Path.Combine (folder, id + ".json"), true);
			return id;
		}

		// Each record's id and JSON text, oldest first; one removed meanwhile is skipped.
		public static List<KeyValuePair<string, string>> Read (string path)
		{
			List<KeyValuePair<string, string>> records = new List<KeyValuePair<string, string>> ();
			foreach (string file in Directory.GetFiles (Folder (path), "*.json").OrderBy (f => f, StringComparer.Ordinal)) {
				try {
					records.Add (new KeyValuePair<string, string> (Path.GetFileNameWithoutExtension (file), File.ReadAllText (file)));
				} catch (FileNotFoundException) {
				}
			}
			return records;
		}

		public static void Remove (string path, string id)
		{
			File.Delete (Path.Combine (Folder (path), id + ".json"));
		}
	}
}
