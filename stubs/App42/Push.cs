// Stand-in for the cloud service's push client that PushSample calls: a user's devices and the
// messages sent to the user kept as files under APP42_DATA/push/USER/, where they can be seen.
using System.IO;
using System.Text.Json.Nodes;
using com.shephertz.app42.paas.sdk.csharp.upload;

namespace com.shephertz.app42.paas.sdk.csharp.push
{
	public class PushNotificationService
	{
		// One file per device, named by its token, so storing it again changes nothing.
		public void StoreDeviceToken (string userName, string deviceToken)
		{
			JsonObject record = new JsonObject { ["deviceToken"] = deviceToken };
			DataFolder.Write (Path.Combine ("push", userName, "devices"), deviceToken, record.ToJsonString ());
		}

		public void SendPushMessageToUser (string userName, string message)
		{
			JsonObject record = new JsonObject { ["message"] = message };
			DataFolder.Write (Path.Combine ("push", userName, "messages"), null, record.ToJsonString ());
		}
	}
}
