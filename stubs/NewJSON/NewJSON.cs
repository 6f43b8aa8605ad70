// Stand-in for NewJSON, the JSON decoder of the Noah SDK's sample, used by NoahHandler. The parsing
// is LitJson's (the NuGet package); this turns its tree into the plain shapes the callers read:
// objects as Hashtable, arrays as ArrayList, numbers as double, strings, bools and null.
using System.Collections;
using LitJson;

public static class NewJSON
{
	/// <summary>The decoded value, or null when the text is not valid JSON.</summary>
	public static object JsonDecode(string json)
	{
		if (json == null) return null;
		try {
			return Convert(JsonMapper.ToObject(json));
		} catch (JsonException) {
			return null;
		}
	}

	static object Convert(JsonData d)
	{
		if (d == null) return null;
		if (d.IsObject) {
			var table = new Hashtable();
			foreach (string key in d.Keys) table[key] = Convert(d[key]);
			return table;
		}
		if (d.IsArray) {
			var list = new ArrayList();
			for (int i = 0; i < d.Count; i++) list.Add(Convert(d[i]));
			return list;
		}
		if (d.IsString) return (string)d;
		if (d.IsBoolean) return (bool)d;
		if (d.IsInt) return (double)(int)d;
		if (d.IsLong) return (double)(long)d;
		if (d.IsDouble) return (double)d;
		return null;
	}
}
