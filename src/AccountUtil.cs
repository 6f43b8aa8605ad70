//
// アカウント系ユーティリティ
//
public static class AccountUtil
{
	public static AccountInfo LoadAccount()
	{
		// Uses the fixed name from PathDefine, the same one SaveAccount writes to.
		return LoadAccount( GetAccountInfoFileName() );
	}
	/// <summary>
	/// Returns null for an empty name, a missing file, a null load from SaveUtil, or JSON that
	/// deserializes to null. Callers receive no indication of which case occurred.
	/// </summary>
	public static AccountInfo LoadAccount( string accountFilename )
	{
		// ファイル名が違うと登録不正
		if( string.IsNullOrEmpty(accountFilename) ){
			return null;
		}

		string kiiLoginInfoFilePath = System.IO.Path.Combine(GetAccountInfoDir(), accountFilename);
		if( !IOUtil.FileExists(kiiLoginInfoFilePath) ){
			// ファイルがないのでNULL返却
			return null;
		}

		byte[] kiiLoginInfoBytes =
			SaveUtil.Load(kiiLoginInfoFilePath, AppDefine.ACCOUNT_INFO_FILE_CRYPT_KEY);
		if( kiiLoginInfoBytes == null ){
			DBGLog.Error("AccountUtil.LoadAccount : kiiLoginInfoBytes is null ["+kiiLoginInfoFilePath+"]");
			return null;
		}

		// byte → string 変換にUTF-8
		string kiiLoginInfoOneLine = System.Text.Encoding.UTF8.GetString(kiiLoginInfoBytes);

		// JSONから復元
		AccountInfo accInfo = JsonUtil.Deserialize<AccountInfo>(kiiLoginInfoOneLine);
		if( accInfo == null ){
			DBGLog.Error("AccountUtil.LoadAccount : invalid kiiLoginInfoSplit");
			return null;
		}

		return accInfo;
	}


	public static bool SaveAccount(AccountInfo accountInfo)
	{
		return SaveAccount( accountInfo, GetAccountInfoFileName() );
	}
	
	/// <summary>
	/// Returns false when serialization yields an empty string. Otherwise it returns
	/// SaveUtil.Save's result, using the same directory and key as LoadAccount, so a saved file can
	/// be read back by it.
	/// </summary>
	static bool SaveAccount(AccountInfo accountInfo, string accountFilename)
	{
		string saveKiiLoginInfoOneLine = JsonUtil.Serialize(accountInfo);
		if( string.IsNullOrEmpty(saveKiiLoginInfoOneLine) ){
			return false;
		}

		// string → byte 変換にUTF-8
		byte[] saveKiiLoginInfoBytes = System.Text.Encoding.UTF8.GetBytes(saveKiiLoginInfoOneLine);
		if( saveKiiLoginInfoBytes == null || saveKiiLoginInfoBytes.Length == 0 ){					// 念のためArrayチェック
			return false;
		}

		// ファイルパス生成
		string kiiLoginInfoFilePath = System.IO.Path.Combine(GetAccountInfoDir(), accountFilename);

		// ファイル出力
		return SaveUtil.Save(saveKiiLoginInfoBytes, kiiLoginInfoFilePath, AppDefine.ACCOUNT_INFO_FILE_CRYPT_KEY);
	}


	/// <summary>
	/// アカウント情報を作成
	/// </summary>
	public static void CreateAccountInfo()
	{
		// Each call makes a fresh login name from the prefix plus a new GUID, and a separate GUID
		// for the device ID. This only fills GameParam; no file is written here.
		string kiiLoginName	= KiiDefine.KII_LOGIN_NAME_PREFIX + System.Guid.NewGuid().ToString();
		string kiiPassword		= CreateRandomPassword();
		string deviceID			= System.Guid.NewGuid().ToString();					// GUID作成
		GameParam.SetKiiLoginName(kiiLoginName);
		GameParam.SetKiiPassword(kiiPassword);
		GameParam.SetDeviceID(deviceID);
	}


	/// <summary>
	/// ランダムなパスワードを生成
	/// </summary>
	private static string CreateRandomPassword()
	{
		// 16 random bytes become 32 lowercase hex characters; for example, byte 0x0A is written as
		// "0a".
		byte[] randomBytes = new byte[16];
		using( System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider() ){
			rng.GetBytes(randomBytes);
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder(randomBytes.Length * 2);
		foreach( byte b in randomBytes ){
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}


	/// <summary>
	/// アカウントが保存されているファイル名
	/// </summary>
	/// <returns></returns>
	public static string GetAccountInfoFileName()
	{
		return PathDefine.ACCOUNT_INFO_FILENAME;
	}
	public static string GetAccountInfoDir()
	{
		return PathDefine.ACCOUNT_INFO_DIR;
	}
}
