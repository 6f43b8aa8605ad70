/*
 * File helpers that wrap System.IO reads and writes, create a missing parent directory before
 * writing, and turn exceptions into logged errors with a false, null or empty result. Also defines
 * JsonFormatter, which re-indents a JSON string by scanning characters while tracking whether it
 * is inside a quoted string. JsonUtil wraps LitJson serialization and returns null on failure.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;

#region IOUtil

/// <summary>
/// ファイル入出力ユーティリティ
/// </summary>
public static class IOUtil
{
	/// <summary>
	/// 指定パスにファイルが存在するかチェック
	/// <para> Appクラスのメソッドよりコピー(ApplicationからSystem.IO利用してるので直接呼び出す)</para>
	/// </summary>
	/// <param name="path">パス</param>
	/// <returns></returns>
	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}

	/// <summary>
	/// 指定パスのディレクトリがなければ作成
	/// </summary>
	/// <param name="path">パス</param>
	public static void CreateDirectory(string path)
	{
		try {
			string directoryPath = Path.GetDirectoryName(path);
			// GetDirectoryName gives an empty string for a bare file name such as "save.dat" and
			// null for a root path, so nothing is created in those cases; nested folders are
			// created in one call.
			if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath)) {
				Directory.CreateDirectory(directoryPath); // ディレクトリ作成
			}
		}
		catch (Exception e) {
			Debug.LogError("CreateDirectory: Error\n" + e);
		}
	}

	/// <summary>
	/// バイナリファイルを出力
	/// </summary>
	/// <param name="path">出力ファイルパス</param>
	/// <param name="bytes">バイナリ[pathに対応]</param>
	/// <returns></returns>
	public static bool FileWriteBytes(string path, byte[] bytes)
	{
		// A directory failure is only logged; the write still runs and reports its own failure as
		// false.
		CreateDirectory(path);

		try {
			File.WriteAllBytes(path, bytes);
			return true;
		}
		catch (Exception e) {
			Debug.LogError("FileWriteBytes: Error\n" + e);
			return false;
		}
	}

	/// <summary>
	/// バイナリファイルを読み込み
	/// </summary>
	/// <param name="path">読み込みファイルパス</param>
	/// <returns></returns>
	public static byte[] FileReadBytes(string path)
	{
		try {
			return File.ReadAllBytes(path);
		}
		catch (Exception e) {
			Debug.LogError("FileReadBytes: Error\n" + e);
		}

		return null;
	}

	/// <summary>
	/// テキストファイルを出力
	/// </summary>
	/// <param name="path">出力ファイルパス</param>
	/// <param name="text">文字列[pathに対応]</param>
	/// <param name="encoding">符号化方式[事前に登録されている文字コード ]</param>
	/// <returns></returns>
	public static bool FileWriteText(string path, string text, Encoding encoding)
	{
		CreateDirectory(path);

		try {
			File.WriteAllText(path, text, encoding);
			return true;
		}
		catch (Exception e) {
			Debug.LogError("FileWriteText: Error\n" + e);
			return false;
		}
	}

	/// <summary>
	/// テキストファイルを読み込み
	/// </summary>
	/// <param name="path">読み込みファイルパス</param>
	/// <param name="encoding">符号化方式</param>
	public static string FileReadText(string path, Encoding encoding)
	{
		try {
			return File.ReadAllText(path, encoding);
		}
		catch (Exception e) {
			Debug.LogError("FileWriteText: Error\n" + e);
		}

		// Unlike FileReadBytes, a failed text read gives an empty string, not null, so it looks
		// the same as reading an empty file.
		return string.Empty;
	}
}
#endregion // IOUtil


#region JsonFormatter

/// <summary>
/// JSON文字列フォーマッター
/// </summary>
public static class JsonFormatter
{
	/// <summary>
	/// インデント
	/// </summary>
	private const string INDENT_STRING = "\t";

	/// <summary>
	/// JSON文字列を整形する
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public static string FormatJson(string str)
	{
		var indent = 0;
		var quoted = false;
		var sb = new StringBuilder();
		for (var i = 0; i < str.Length; i++) {
			var ch = str[i];
			switch (ch) {
			case '{':
			case '[':
				sb.Append(ch);
				if (!quoted) {
					sb.AppendLine();
					// Outside strings, each opening bracket starts a new line one tab deeper;
					// commas keep the current depth, and closing brackets drop one level before
					// they are written.
					++indent;
					for (var j = 0; j < indent; j++) {
						sb.Append(INDENT_STRING);
					}
				}
				break;
			case '}':
			case ']':
				if (!quoted) {
					sb.AppendLine();
					--indent;
					for (var j = 0; j < indent; j++) {
						sb.Append(INDENT_STRING);
					}
				}
				sb.Append(ch);
				break;
			case '"':
				sb.Append(ch);
				var escaped = false;
				var index = i;
				// Counts the consecutive backslashes before the quote. One backslash, as in a\",
				// means the quote is escaped and quoted stays unchanged; two, as in a\\", means it
				// ends the string and toggles quoted.
				while (index > 0 && str[--index] == '\\') {
					escaped = !escaped;
				}
				if (!escaped) {
					quoted = !quoted;
				}
				break;
			case ',':
				sb.Append(ch);
				if (!quoted) {
					sb.AppendLine();
					for (var j = 0; j < indent; j++) {
						sb.Append(INDENT_STRING);
					}
				}
				break;
			case ':':
				sb.Append(ch);
				if (!quoted) {
					// Adds a space after a key's colon; colons inside string values are copied
					// unchanged.
					sb.Append(" ");
				}
				break;
			default:
				sb.Append(ch);
				break;
			}
		}
		return sb.ToString();
	}
}

#endregion // JsonFormatter

#region JsonUtil
/// <summary>
/// JSONユーティリティ
/// </summary>
public static class JsonUtil
{

	//-------------------------------------------------
	// パブリック・メソッド(静的）
	//-------------------------------------------------

	/// <summary>
	/// シリアライズ
	/// </summary>
	/// <param name="value">シリアライズ対象オブジェクト</param>
	/// <returns>JSON</returns>
	public static string Serialize(object value)
	{
		try {
			return LitJson.JsonMapper.ToJson(value);
		}
		catch (Exception e) {
			Debug.LogError("Serialize: Error\n" + e);
		}

		return null;
	}

	/// <summary>
	/// デシリアライズ
	/// </summary>
	/// <typeparam name="T">デシリアライズするオブジェクトの型</typeparam>
	/// <param name="json">JSON文字列</param>
	/// <returns>オブジェクト</returns>
	public static T Deserialize<T>(string json) where T : class
	{
		try {
			return LitJson.JsonMapper.ToObject<T>(json);
		}
		catch (Exception e) {
			string str = e.Message;
			// 空欄のパラメータがあったら、この文字列が出る。わかりやすく
			if (str.Contains("Invalid token \'44\'")) {
				Debug.LogError("Deserialize: [ERROR] " + str + " [FACTOR] もしや空欄の項目とかない？");
			}
			else {
				Debug.LogError("Deserialize: [ERROR] \n" + e);
			}
		}

		return null;
	}
}

#endregion // JsonUtil
