/// <summary>
/// Kiiに保存するユーザデータの基底
/// IDとVersionは本体ではなくKiiObjectのURIと"_version"から入る (KiiUtil.ToObject)
/// </summary>
public class KiiUsrd
{
	/// <summary>
	/// KiiObjectのID (URIの末尾)。空文字はまだKiiにない仮のデータ
	/// </summary>
	public string		ID			= string.Empty;

	/// <summary>
	/// KiiObjectのバージョン。更新操作のobjVerに送る
	/// </summary>
	public int			Version;
}
