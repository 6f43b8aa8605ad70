/*
 * Copies Usrd data between plain objects and KiiObject keys by reflection. ToKiiObject writes each
 * data field under its own name, and ToObject builds a new object and reads the keys back. Both
 * use GetDataFields to pick the fields. The value converters recurse into arrays. For example, a
 * byte[] flag array goes out as a JsonArray of ints and comes back as bytes through
 * Convert.ChangeType.
 */
using System;
using System.Globalization;
using System.Reflection;
using JsonOrg;
using KiiCorp.Cloud.Storage;

/// <summary>
/// ユーザデータ(Usrd)とKiiObjectの変換
/// Usrdのpublicフィールド名がそのままKiiObjectのキー。配列はJsonArray、列挙型とbyteは数値で持つ
/// IDとVersion(KiiUsrd)はKiiObjectのメタ情報なので変換しない (KiiUtil.ToObjectが入れる)
/// </summary>
public static class KiiObjectMapper
{
	/// <summary>
	/// UsrdをKiiObjectに書き込む
	/// </summary>
	public static void ToKiiObject( KiiObject dst, object src )
	{
		foreach( FieldInfo field in GetDataFields( src.GetType() ) )
		{
			dst[ field.Name ] = ToKiiValue( field.GetValue( src ) );
		}
	}

	/// <summary>
	/// KiiObjectからUsrdを作る。KiiObjectにないキーのフィールドは初期値のまま
	/// </summary>
	public static T ToObject<T>( KiiObject src )
	{
		// Activator.CreateInstance needs a public parameterless constructor, so field initializers
		// supply the values for keys that are absent.
		T dst = Activator.CreateInstance<T>();
		foreach( FieldInfo field in GetDataFields( typeof( T ) ) )
		{
			if( src.Has( field.Name ) )
			{
				field.SetValue( dst, ToFieldValue( src[ field.Name ], field.FieldType ) );
			}
		}
		return dst;
	}

	/// <summary>
	/// 変換するフィールド (KiiUsrdのID/Versionとstaticは除く)
	/// </summary>
	private static FieldInfo[] GetDataFields( Type type )
	{
		// BindingFlags.Instance leaves out static fields, and only fields declared by KiiUsrd
		// itself are dropped, so ID and Version never become keys.
		return Array.FindAll( type.GetFields( BindingFlags.Public | BindingFlags.Instance ), field => field.DeclaringType != typeof( KiiUsrd ) );
	}

	private static object ToKiiValue( object value )
	{
		Array array = value as Array;
		if( array != null )
		{
			JsonArray jsonArray = new JsonArray();
			foreach( object item in array )
			{
				jsonArray.Put( ToKiiValue( item ) );
			}
			return jsonArray;
		}
		// Enums and bytes are stored as ints, so the enum's underlying value is what Kii holds.
		if( value is Enum || value is byte )
		{
			return Convert.ToInt32( value );
		}
		return value;
	}

	private static object ToFieldValue( object value, Type type )
	{
		if( value == null )
		{
			return null;
		}
		if( type.IsArray )
		{
			JsonArray jsonArray = (JsonArray)value;
			Type elementType = type.GetElementType();
			Array array = Array.CreateInstance( elementType, jsonArray.Length() );
			for( int i = 0; i < array.Length; ++i )
			{
				array.SetValue( ToFieldValue( jsonArray.Opt( i ), elementType ), i );
			}
			return array;
		}
		if( type.IsEnum )
		{
			// Going through Int64 accepts whichever integer type the JSON number arrives as.
			return Enum.ToObject( type, Convert.ToInt64( value, CultureInfo.InvariantCulture ) );
		}
		return Convert.ChangeType( value, type, CultureInfo.InvariantCulture );
	}
}
