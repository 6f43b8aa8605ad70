/// <summary>
/// ファイル保存先の定義。
/// Paths are relative, so they lie under the program's working folder.
/// </summary>
public static class PathDefine
{
	// アプリのセーブデータ
	public static readonly string	APP_SAVEDATA_DIR		= "save";
	public static readonly string	APP_SAVEDATA_FILENAME	= "appsave.dat";

	// アカウント情報
	public static readonly string	ACCOUNT_INFO_DIR		= "save/account";
	public static readonly string	ACCOUNT_INFO_FILENAME	= "account.dat";

	// ダウンロードしたアセット
	public static readonly string	ASSET_SAVE_DIR			= "save/asset";
}
