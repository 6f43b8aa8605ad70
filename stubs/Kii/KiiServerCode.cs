// Stand-in for the Kii Cloud SDK's server-code calls (KiiServerCodeEntry and its argument, result
// and callback): the call is answered, on a later frame, by GameServer (GameServer.cs), the plain
// stand-in for the game's server code, as {"returnedValue": <the endpoint's reply>}.
using System;
using JsonOrg;
using KiiUnitySDK;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiServerCodeEntryCallback(KiiServerCodeEntry entry, KiiServerCodeEntryArgument args, KiiServerCodeExecResult result, Exception e);

	public class KiiServerCodeEntryArgument
	{
		internal readonly JsonObject m_Args;
		KiiServerCodeEntryArgument(JsonObject args) { m_Args = args; }
		public static KiiServerCodeEntryArgument NewArgument(JsonObject args) { return new KiiServerCodeEntryArgument(args ?? new JsonObject()); }
	}

	public class KiiServerCodeExecResult
	{
		internal KiiServerCodeExecResult(JsonObject returnedValue) { ReturnedValue = returnedValue; }
		public JsonObject ReturnedValue { get; private set; }
	}

	public class KiiServerCodeEntry
	{
		internal KiiServerCodeEntry(string entryName) { EntryName = entryName; }

		public string EntryName { get; private set; }

		public void Execute(KiiServerCodeEntryArgument argument, KiiServerCodeEntryCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				string reply;
				try
				{
					if (KiiUser.CurrentUser == null) throw CloudException.Of(401, "UNAUTHORIZED", "no user is logged in");
					reply = GameServer.Execute(EntryName, argument.m_Args, KiiUser.CurrentUser.ID);
					if (reply == null) throw CloudException.Of(404, "ENDPOINT_NOT_FOUND", "no server code " + EntryName);
				}
				catch (CloudException e)
				{
					callback(this, argument, null, e);
					return;
				}
				callback(this, argument, new KiiServerCodeExecResult(new JsonObject().Put("returnedValue", reply)), null);
			});
		}
	}
}
