/// <summary>
/// アプリ定義。
/// The version sent to the server and shown on the title, the addresses the app opens, and the
/// key of the account file.
/// </summary>
public static class AppDefine
{
	// アプリバージョン
	public static readonly string	APP_VERSION						= "1.0.0";

	/// <summary>
	/// Passphrase for CryptUtil's AES, like SaveUtil's key; changing it makes saved account files
	/// unreadable.
	/// </summary>
	public static readonly string	ACCOUNT_INFO_FILE_CRYPT_KEY		= "ACCOUNT_INFO_KEY";	// 16文字固定

	// 外部サイト
	public static readonly string	WWW_APP_STORE					= "https://example.com/store";
	public static readonly string	WWW_TITLE_SITE					= "https://example.com/";
	public static readonly string	WWW_HELP						= "https://example.com/help";
	public static readonly string	WWW_SUPPORT						= "https://example.com/support";
	public static readonly string	WWW_SMARTPHONE_RULE				= "https://example.com/terms";
	public static readonly string	WWW_PRIVACY_POLICY				= "https://example.com/privacy";
	public static readonly string	WWW_SETTLEMENT_OF_FUNDS			= "https://example.com/funds-settlement";
	public static readonly string	WWW_SPEC_CM_TRANSACTIONS		= "https://example.com/commercial-transactions";
}
