// Stand-in for the cloud service's JSON storage client that StorageTest calls: documents kept as
// files, one per document, under APP42_DATA/storage/DATABASE/COLLECTION/.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using com.shephertz.app42.paas.sdk.csharp.upload;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class StorageService
	{
		public void InsertJSONDocument (string dbName, string collectionName, string json)
		{
			DataFolder.Write (Path.Combine ("storage", dbName, collectionName), null, json);
		}

		// Each document whose key holds value, as its id and JSON text, oldest first.
		public List<KeyValuePair<string, string>> FindDocumentsByKeyValue (string dbName, string collectionName, string key, string value)
		{
			return DataFolder.Read (Path.Combine ("storage", dbName, collectionName))
				.Where (d => JsonNode.Parse (d.Value) [key]?.ToString () == value)
				.ToList ();
		}

		public void DeleteDocumentById (string dbName, string collectionName, string docId)
		{
			DataFolder.Remove (Path.Combine ("storage", dbName, collectionName), docId);
		}
	}
}
