using System.Reflection;

/// <summary>Reads and writes the serialized fields that a scene's inspector held (private ones and those of base classes too).</summary>
static class Inspector
{
	public static FieldInfo Field(object cObj, string strName)
	{
		return GameHost.FindField(cObj.GetType(), strName);
	}

	public static T Get<T>(object cObj, string strName)
	{
		return (T)Field(cObj, strName).GetValue(cObj);
	}

	public static void Set(object cObj, string strName, object cValue)
	{
		Field(cObj, strName).SetValue(cObj, cValue);
	}
}
