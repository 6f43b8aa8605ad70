// Stand-in for the Kii Cloud SDK's JSON classes (namespace JsonOrg): JsonObject and JsonArray,
// kept as LitJson data. Also the conversions between .NET values and that data which the
// SDK stand-in uses for object fields and server-code arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace JsonOrg
{
	public class JsonException : Exception
	{
		public JsonException(string message) : base(message) { }
	}

	public class JsonObject
	{
		internal readonly JsonData m_Data;

		public JsonObject() { m_Data = JsonValues.NewObject(); }
		public JsonObject(string source)
		{
			m_Data = JsonValues.Parse(source);
			if (m_Data == null || !m_Data.IsObject) throw new JsonException("not a JSON object: " + source);
		}
		public JsonObject(IDictionary<string, object> map) { m_Data = JsonValues.From(map) ?? JsonValues.NewObject(); }
		internal JsonObject(JsonData data) { m_Data = data; }

		public bool Has(string key) { return m_Data.ContainsKey(key) && m_Data[key] != null; }
		public IEnumerable<string> Keys() { return new List<string>(m_Data.Keys); }

		public JsonObject Put(string key, object value) { m_Data[key] = JsonValues.From(value); return this; }

		/// <summary>The value as int, long, double, bool, string, JsonObject or JsonArray; null when absent.</summary>
		public object Opt(string key) { return m_Data.ContainsKey(key) ? JsonValues.ToValue(m_Data[key]) : null; }
		object Get(string key)
		{
			object v = Opt(key);
			if (v == null) throw new JsonException("no value for " + key);
			return v;
		}

		public string OptString(string key, string fallback) { return JsonValues.AsString(Opt(key), fallback); }
		public int OptInt(string key, int fallback) { return (int)JsonValues.AsLong(Opt(key), fallback); }
		public long OptLong(string key, long fallback) { return JsonValues.AsLong(Opt(key), fallback); }

		public string GetString(string key) { return JsonValues.AsString(Get(key), null) ?? throw new JsonException(key + " is not a string"); }
		public int GetInt(string key) { return (int)JsonValues.AsLong(Get(key)); }
		public long GetLong(string key) { return JsonValues.AsLong(Get(key)); }
		public JsonObject GetJsonObject(string key) { return Get(key) as JsonObject ?? throw new JsonException(key + " is not an object"); }
		public JsonArray GetJsonArray(string key) { return Get(key) as JsonArray ?? throw new JsonException(key + " is not an array"); }

		public override string ToString() { return m_Data.ToJson(); }
	}

	public class JsonArray
	{
		internal readonly JsonData m_Data;

		public JsonArray() { m_Data = JsonValues.NewArray(); }
		public JsonArray(string source)
		{
			m_Data = JsonValues.Parse(source);
			if (m_Data == null || !m_Data.IsArray) throw new JsonException("not a JSON array: " + source);
		}
		internal JsonArray(JsonData data) { m_Data = data; }

		public int Length() { return m_Data.Count; }
		public JsonArray Put(object value) { m_Data.Add(JsonValues.From(value)); return this; }

		public object Opt(int index) { return index >= 0 && index < m_Data.Count ? JsonValues.ToValue(m_Data[index]) : null; }
		object Get(int index)
		{
			object v = Opt(index);
			if (v == null) throw new JsonException("no value at " + index);
			return v;
		}
		public string GetString(int index) { return JsonValues.AsString(Get(index), null) ?? throw new JsonException(index + " is not a string"); }
		public int GetInt(int index) { return (int)JsonValues.AsLong(Get(index)); }
		public long GetLong(int index) { return JsonValues.AsLong(Get(index)); }
		public JsonObject GetJsonObject(int index) { return Get(index) as JsonObject ?? throw new JsonException(index + " is not an object"); }
		public JsonArray GetJsonArray(int index) { return Get(index) as JsonArray ?? throw new JsonException(index + " is not an array"); }

		public override string ToString() { return m_Data.ToJson(); }
	}

	/// <summary>Conversions between .NET values and LitJson data.</summary>
	internal static class JsonValues
	{
		internal static JsonData NewObject() { JsonData d = new JsonData(); d.SetJsonType(JsonType.Object); return d; }
		internal static JsonData NewArray() { JsonData d = new JsonData(); d.SetJsonType(JsonType.Array); return d; }

		internal static JsonData Parse(string source)
		{
			try { return JsonMapper.ToObject(source); }
			catch (Exception e) { throw new JsonException("bad JSON: " + e.Message); }
		}

		/// <summary>A .NET value as JSON data: numbers, enums, strings, bools, dictionaries, lists and arrays, and public fields of other objects.</summary>
		internal static JsonData From(object v)
		{
			switch (v)
			{
			case null: return null;
			case JsonData d: return d;
			case JsonObject o: return o.m_Data;
			case JsonArray a: return a.m_Data;
			case string s: return new JsonData(s);
			case bool b: return new JsonData(b);
			case int i: return new JsonData(i);
			case long l: return new JsonData(l);
			case double f: return new JsonData(f);
			case float f: return new JsonData((double)f);
			case decimal m: return new JsonData((double)m);
			case Enum e: return Number(Convert.ToInt64(e));
			case IDictionary map:
				{
					JsonData d = NewObject();
					foreach (DictionaryEntry kv in map) d[kv.Key.ToString()] = From(kv.Value);
					return d;
				}
			case IEnumerable list:
				{
					JsonData d = NewArray();
					foreach (object item in list) d.Add(From(item));
					return d;
				}
			}
			if (v.GetType().IsPrimitive) return Number(Convert.ToInt64(v));
			return JsonMapper.ToObject(JsonMapper.ToJson(v));
		}

		static JsonData Number(long n) { return n >= int.MinValue && n <= int.MaxValue ? new JsonData((int)n) : new JsonData(n); }

		internal static object ToValue(JsonData d)
		{
			if (d == null) return null;
			if (d.IsObject) return new JsonObject(d);
			if (d.IsArray) return new JsonArray(d);
			if (d.IsInt) return (int)d;
			if (d.IsLong) return (long)d;
			if (d.IsDouble) return (double)d;
			if (d.IsBoolean) return (bool)d;
			if (d.IsString) return (string)d;
			return null;
		}

		internal static string AsString(object v, string fallback) { return v == null ? fallback : v as string ?? (v is bool ? fallback : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)); }
		internal static long AsLong(object v, long fallback) { return v is int || v is long || v is double ? AsLong(v) : fallback; }
		internal static long AsLong(object v)
		{
			switch (v)
			{
			case int i: return i;
			case long l: return l;
			case double f: return (long)f;
			}
			throw new JsonException("not a number: " + v);
		}
		internal static double AsDouble(object v) { return v is double f ? f : AsLong(v); }
	}
}
