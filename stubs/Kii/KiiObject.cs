// Stand-in for the Kii Cloud SDK's objects and buckets (KiiObject, KiiBucket, KiiQuery, KiiClause,
// KiiQueryResult): key/value objects kept one JSON file each in the local store, addressed by
// kiicloud:// URIs, with Save/Refresh/Delete, body download and paged queries. Calls answer on a
// later frame.
using System;
using System.Collections.Generic;
using System.IO;
using JsonOrg;
using KiiUnitySDK;
using LitJson;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiObjectCallback(KiiObject obj, Exception e);
	public delegate void KiiObjectBodyDownloadCallback(KiiObject obj, Stream outputStream, Exception e);
	public delegate void KiiQueryCallback<T>(KiiQueryResult<T> result, Exception e);

	public class KiiObject
	{
		readonly string m_Scope;
		readonly string m_Bucket;
		JsonData m_Fields;

		internal KiiObject(string scope, string bucket, string id, JsonData fields)
		{
			m_Scope = scope;
			m_Bucket = bucket;
			ID = id;
			m_Fields = fields ?? JsonValues.NewObject();
		}

		/// <summary>Null until the object is saved, when it was made without an ID.</summary>
		public string ID { get; private set; }

		public Uri Uri
		{
			get
			{
				if (ID == null) return null;
				string scope = m_Scope.Length > 0 ? m_Scope + "/" : string.Empty;
				return new Uri(KiiStore.URI_SCHEME + scope + "buckets/" + m_Bucket + "/objects/" + ID);
			}
		}

		/// <summary>An object of the URI kiicloud://[users/&lt;id&gt;/]buckets/&lt;bucket&gt;/objects/&lt;id&gt;, with no fields until refreshed.</summary>
		public static KiiObject CreateByUri(Uri uri)
		{
			string s = uri.OriginalString;
			string[] p = s.StartsWith(KiiStore.URI_SCHEME, StringComparison.OrdinalIgnoreCase) ? s.Substring(KiiStore.URI_SCHEME.Length).Split('/') : new string[0];
			if (p.Length == 4 && p[0] == "buckets" && p[2] == "objects") return new KiiObject(string.Empty, p[1], p[3], null);
			if (p.Length == 6 && p[0] == "users" && p[2] == "buckets" && p[4] == "objects") return new KiiObject("users/" + p[1], p[3], p[5], null);
			throw new ArgumentException("not a KiiObject URI: " + s);
		}

		public object this[string key]
		{
			get { return Has(key) ? JsonValues.ToValue(m_Fields[key]) : throw new ArgumentException("no field " + key); }
			set { m_Fields[key] = JsonValues.From(value); }
		}

		public bool Has(string key) { return m_Fields.ContainsKey(key) && m_Fields[key] != null; }
		public void Remove(string key) { ((System.Collections.IDictionary)m_Fields).Remove(key); }
		public IEnumerable<string> Keys() { return new List<string>(m_Fields.Keys); }

		object Opt(string key) { return Has(key) ? JsonValues.ToValue(m_Fields[key]) : null; }
		public string GetString(string key, string fallback) { return JsonValues.AsString(Opt(key), fallback); }
		public int GetInt(string key, int fallback) { return (int)JsonValues.AsLong(Opt(key), fallback); }
		public long GetLong(string key, long fallback) { return JsonValues.AsLong(Opt(key), fallback); }
		public bool GetBoolean(string key, bool fallback) { return Opt(key) is bool b ? b : fallback; }
		public JsonObject GetJsonObject(string key) { return Opt(key) as JsonObject; }
		public JsonArray GetJsonArray(string key) { return Opt(key) as JsonArray; }

		/// <summary>Writes all fields as the next version; an object made without an ID gets one.</summary>
		public void Save(KiiObjectCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				if (ID == null) ID = Guid.NewGuid().ToString("N");
				m_Fields = KiiStore.Save(m_Scope, m_Bucket, ID, m_Fields);
				callback(this, null);
			});
		}

		public void Refresh(KiiObjectCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				JsonData fields = ID != null ? KiiStore.Read(KiiStore.ObjectPath(m_Scope, m_Bucket, ID)) : null;
				if (fields == null) { callback(this, NotFound()); return; }
				m_Fields = fields;
				callback(this, null);
			});
		}

		public void Delete(KiiObjectCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				if (ID == null || !KiiStore.Delete(KiiStore.ObjectPath(m_Scope, m_Bucket, ID))) { callback(this, NotFound()); return; }
				callback(this, null);
			});
		}

		/// <summary>Copies the body (the .body file beside the object) into the stream.</summary>
		public void DownloadBody(Stream outputStream, KiiObjectBodyDownloadCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				string path = ID != null ? Path.ChangeExtension(KiiStore.ObjectPath(m_Scope, m_Bucket, ID), ".body") : null;
				if (path == null || !File.Exists(path)) { callback(this, outputStream, CloudException.Of(404, "OBJECT_BODY_NOT_FOUND", "no body")); return; }
				byte[] body = File.ReadAllBytes(path);
				outputStream.Write(body, 0, body.Length);
				callback(this, outputStream, null);
			});
		}

		CloudException NotFound() { return CloudException.Of(404, "OBJECT_NOT_FOUND", "object " + ID + " not found in " + m_Bucket); }
	}

	public class KiiBucket
	{
		internal const int PAGE_SIZE = 50;

		readonly string m_Scope;

		internal KiiBucket(string scope, string name)
		{
			m_Scope = scope;
			Name = name;
		}

		public string Name { get; private set; }

		public KiiObject NewKiiObject() { return new KiiObject(m_Scope, Name, null, null); }
		public KiiObject NewKiiObject(string objectID) { return new KiiObject(m_Scope, Name, objectID, null); }

		/// <summary>Answers the matching objects, oldest first, PAGE_SIZE at a time.</summary>
		public void Query(KiiQuery query, KiiQueryCallback<KiiObject> callback)
		{
			KiiAsyncPump.Post(() =>
			{
				List<KiiObject> found = KiiStore.List(m_Scope, Name);
				if (query != null && query.m_Clause != null) found.RemoveAll(o => !query.m_Clause.Matches(o));
				callback(new KiiQueryResult<KiiObject>(found), null);
			});
		}
	}

	public class KiiQuery
	{
		internal readonly KiiClause m_Clause;
		public KiiQuery() { }
		public KiiQuery(KiiClause clause) { m_Clause = clause; }
	}

	public class KiiClause
	{
		readonly string m_Key;
		readonly object m_Value;

		KiiClause(string key, object value)
		{
			m_Key = key;
			m_Value = JsonValues.ToValue(JsonValues.From(value));
		}

		public static KiiClause Equals(string key, object value) { return new KiiClause(key, value); }

		internal bool Matches(KiiObject obj)
		{
			object v = obj.Has(m_Key) ? obj[m_Key] : null;
			if (v == null || m_Value == null) return false;
			if ((v is int || v is long || v is double) && (m_Value is int || m_Value is long || m_Value is double))
				return JsonValues.AsDouble(v) == JsonValues.AsDouble(m_Value);
			return v.Equals(m_Value);
		}
	}

	/// <summary>One page of a query; the rest is fetched with GetNextQueryResult.</summary>
	public class KiiQueryResult<T> : List<T>
	{
		readonly List<T> m_Rest;

		internal KiiQueryResult(List<T> all)
		{
			int n = Math.Min(all.Count, KiiBucket.PAGE_SIZE);
			AddRange(all.GetRange(0, n));
			m_Rest = all.GetRange(n, all.Count - n);
		}

		public bool HasNext { get { return m_Rest.Count > 0; } }

		public void GetNextQueryResult(KiiQueryCallback<T> callback)
		{
			KiiAsyncPump.Post(() =>
			{
				if (!HasNext) { callback(null, CloudException.Of(400, "QUERY_NOT_SUPPORTED", "no next page")); return; }
				callback(new KiiQueryResult<T>(m_Rest), null);
			});
		}
	}
}
