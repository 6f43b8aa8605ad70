// Stand-in for the Kii Cloud SDK's entry class `Kii` (namespace KiiCorp.Cloud.Storage): the app
// settings, app-scope buckets and server-code entries. The cloud is replaced by a local store, a
// folder of JSON files (KiiStore below), whose place `Kii.StoreDir` names.
using System;
using System.Collections.Generic;
using System.IO;
using JsonOrg;
using LitJson;

namespace KiiCorp.Cloud.Storage
{
	public static class Kii
	{
		static string s_StoreDir;

		public static string AppId { get; private set; }
		public static string AppKey { get; private set; }
		public static string ServerUrl { get; private set; }

		/// <summary>
		/// The folder of the local store. Unless set, the environment variable KII_STORE_DIR, else
		/// "kii_store" under the current working folder.
		/// </summary>
		public static string StoreDir
		{
			get
			{
				if (!string.IsNullOrEmpty(s_StoreDir)) return s_StoreDir;
				string env = Environment.GetEnvironmentVariable("KII_STORE_DIR");
				return Path.GetFullPath(string.IsNullOrEmpty(env) ? "kii_store" : env);
			}
			set { s_StoreDir = value; }
		}

		public static void Initialize(string appId, string appKey, string serverUrl)
		{
			AppId = appId;
			AppKey = appKey;
			ServerUrl = serverUrl;
		}

		public static KiiBucket Bucket(string bucketName) { return new KiiBucket(string.Empty, bucketName); }

		public static KiiServerCodeEntry ServerCodeEntry(string entryName) { return new KiiServerCodeEntry(entryName); }
	}

	public class CloudException : Exception
	{
		public int Status { get; private set; }
		public string Body { get; private set; }

		public CloudException(int status, string body) : base("HTTP " + status + ": " + body)
		{
			Status = status;
			Body = body;
		}

		internal static CloudException Of(int status, string errorCode, string message)
		{
			JsonObject body = new JsonObject().Put("errorCode", errorCode).Put("message", message);
			return new CloudException(status, body.ToString());
		}
	}

	/// <summary>
	/// The local store. An object lives at StoreDir/&lt;scope&gt;/buckets/&lt;bucket&gt;/objects/&lt;id&gt;.json,
	/// the path of its kiicloud:// URI (scope "users/&lt;id&gt;" or none for app scope), its body
	/// beside it as &lt;id&gt;.body; a user's account at StoreDir/users/&lt;id&gt;/user.json.
	/// </summary>
	internal static class KiiStore
	{
		internal const string URI_SCHEME = "kiicloud://";

		internal static string Segment(string name)
		{
			if (string.IsNullOrEmpty(name) || name == "." || name == "..") throw CloudException.Of(400, "INVALID_INPUT_DATA", "bad name: " + name);
			return Uri.EscapeDataString(name);
		}

		internal static string BucketDir(string scope, string bucket)
		{
			string dir = Kii.StoreDir;
			if (scope.Length > 0) dir = Path.Combine(dir, "users", Segment(scope.Substring("users/".Length)));
			return Path.Combine(dir, "buckets", Segment(bucket), "objects");
		}

		internal static string ObjectPath(string scope, string bucket, string id) { return Path.Combine(BucketDir(scope, bucket), Segment(id) + ".json"); }

		internal static string UserPath(string userId) { return Path.Combine(Kii.StoreDir, "users", Segment(userId), "user.json"); }

		internal static JsonData Read(string path)
		{
			return File.Exists(path) ? JsonMapper.ToObject(File.ReadAllText(path)) : null;
		}

		internal static void Write(string path, JsonData data)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			JsonWriter writer = new JsonWriter { PrettyPrint = true };
			data.ToJson(writer);
			File.WriteAllText(path, writer.ToString());
		}

		internal static bool Delete(string path)
		{
			if (!File.Exists(path)) return false;
			File.Delete(path);
			string body = Path.ChangeExtension(path, ".body");
			if (File.Exists(body)) File.Delete(body);
			return true;
		}

		/// <summary>The objects of a bucket, oldest first.</summary>
		internal static List<KiiObject> List(string scope, string bucket)
		{
			List<KiiObject> list = new List<KiiObject>();
			string dir = BucketDir(scope, bucket);
			if (!Directory.Exists(dir)) return list;
			foreach (string file in Directory.GetFiles(dir, "*.json"))
			{
				string id = Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file));
				list.Add(new KiiObject(scope, bucket, id, Read(file)));
			}
			list.Sort((a, b) =>
			{
				int c = a.GetLong("_created", 0).CompareTo(b.GetLong("_created", 0));
				return c != 0 ? c : string.CompareOrdinal(a.ID, b.ID);
			});
			return list;
		}

		/// <summary>Saves the fields as the next version of the object and returns them.</summary>
		internal static JsonData Save(string scope, string bucket, string id, JsonData fields)
		{
			string path = ObjectPath(scope, bucket, id);
			JsonData old = Read(path);
			long now = NowMillis();
			fields["_version"] = new JsonData(old != null && old.ContainsKey("_version") ? (int)old["_version"] + 1 : 1);
			fields["_created"] = old != null && old.ContainsKey("_created") ? old["_created"] : new JsonData(now);
			fields["_modified"] = new JsonData(now);
			Write(path, fields);
			return fields;
		}

		internal static long NowMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	}
}
