/*
**    AssetBundleDefine.cs
**    アセットバンドル定義
*/

public static class AssetBundleDefine
{
	/// <summary>
	/// Asset bundle file extension, written with its leading dot.
	/// </summary>
	public const string ASSET_BUNDLE_EXT = ".ast";
}
