/*
 * Stores app options and user identity as AES-encrypted UTF-8 JSON on the device. SaveAppSaveData
 * copies values out of GameParam into an AppSaveData, serializes it and passes it to Save, which
 * encrypts and writes it. LoadAppSaveData runs the reverse path through Load and pushes each field
 * back through the GameParam setters. Load and Save are general helpers that skip encryption when
 * the key is null or empty.
 */
using System;
using System.Text;
using System.IO;

/// <summary>
/// The object SaveAppSaveData fills and LoadAppSaveData reads back; m_bOptionReserveFlag2 is always
/// written as true and is never restored.
/// </summary>
public class AppSaveData
{
	public int m_nLocalReviewNum = 0;
	public int m_nLocalLastPlayPlanetID = 0;
	
	public float volumeSe = OptionLcld.DEFAULT_VOLUME_SE;
	public float volumeBgm = OptionLcld.DEFAULT_VOLUME_BGM;
	public float volumeVoice = OptionLcld.DEFAULT_VOLUME_VOICE;
	public bool m_bOptionQualityHigh = true;
	public bool m_bOptionPlayCutin = true;
	public bool m_bOptionReserveFlag2 = true;

	public int m_nUserID;
	public string m_strUserName = String.Empty;
}

public static class SaveUtil
{
	// アプリのセーブデータ暗号化キー
	static readonly string APP_SAVEDATA_CRYPT_KEY = "PLACEHOLDER_KEY!";	// 16文字固定

	/*
		@brief	アプリのセーブデータが存在する確認する
		
		@return 存在する場合はtrue、存在しない場合はfalse
	*/
	public static bool IsExistAppSaveData()
	{
		// Only checks that the file exists; it does not check that it decrypts or parses.
		string path = GetAppSaveDataPath();
		return IOUtil.FileExists(path);
	}

	/*
		@brief	アプリのセーブデータを読み込む
		
		@return 読み込みに成功した場合はtrue、失敗した場合はfalse
	*/
	public static bool LoadAppSaveData()
	{
		// A missing file returns false without logging, the same result as a read, decrypt or
		// parse failure, so callers cannot tell these cases apart from the return value.
		string path = GetAppSaveDataPath();
		if (! IOUtil.FileExists(path))
		{
			// セーブデータがないときは正常
			return false;
		}
		
		// デバイスから読み込む
		byte[] appSaveDataBytes = Load(path, APP_SAVEDATA_CRYPT_KEY);
		if (appSaveDataBytes == null)
		{
			DBGLog.Error("SaveUtil.LoadAppSaveData : appSaveDataBytes is null [" + path + "]");
			return false;
		}
		
		// jsonデータを取得
		string appSaveDataJson = Encoding.UTF8.GetString(appSaveDataBytes);
		
		// デシリアライズ
		AppSaveData saveData = JsonUtil.Deserialize<AppSaveData>(appSaveDataJson);
		// A null result from deserialization leaves every GameParam value unchanged, because the
		// setters below run only after this check.
		if (saveData == null)
		{
			DBGLog.Error("SaveUtil.LoadAppSaveData : invalid appSaveDataJson");
			return false;
		}
		
		// パラメータに読み込むときはSetXXXを使用する
		// 設定復帰
		GameParam.SetOptionVolumeSE		( saveData.volumeSe );
		GameParam.SetOptionVolumeBGM	( saveData.volumeBgm );
		GameParam.SetOptionVolumeVoice	( saveData.volumeVoice );
		GameParam.SetOptionQualityHigh	( saveData.m_bOptionQualityHigh );
		GameParam.SetOptionPlayCutin	( saveData.m_bOptionPlayCutin );
		// レビュー送信済みか
		GameParam.SetLocalReviewNum(saveData.m_nLocalReviewNum);
		// 最終プレイ惑星
		GameParam.SetLocalLastPlayPlanetID(saveData.m_nLocalLastPlayPlanetID);
		// SE音設定
		GameParam.SetOptionVolumeSE( saveData.volumeSe );
		// ユーザの情報
		GameParam.SetUserName	( saveData.m_strUserName );
		GameParam.SetUserID		( saveData.m_nUserID );
		
		return true;
	}

	/*
		@brief	アプリのセーブデータをセーブする
		
		@return セーブに成功した場合はtrue、失敗した場合はfalse
	*/
	public static bool SaveAppSaveData()
	{
		// セーブデータ作成
		AppSaveData saveData = new AppSaveData();
		
		// オプションの設定
		saveData.volumeSe = GameParam.GetOptionVolumeSE();
		saveData.volumeBgm = GameParam.GetOptionVolumeBGM();
		saveData.volumeVoice = GameParam.GetOptionVolumeVoice();
		saveData.m_bOptionQualityHigh = GameParam.GetOptionQualityHigh();
		saveData.m_bOptionPlayCutin = GameParam.GetOptionPlayCutin();
		
		// 予備
		saveData.m_bOptionReserveFlag2 = true;
		
		// レビュー送信済みかのフラグ
		saveData.m_nLocalReviewNum = GameParam.GetLocalReviewNum();
		// 最終プレイ惑星
		saveData.m_nLocalLastPlayPlanetID = GameParam.GetLocalLastPlayPlanetID();
		
		// ユーザの情報
		saveData.m_nUserID = GameParam.GetUserID();
		saveData.m_strUserName = GameParam.GetUserName();
		
		// セーブデータのシリアライズ
		string appSaveDataJson = JsonUtil.Serialize(saveData);
		
		// Both checks stop an empty payload before it reaches encryption or the file.
		if (string.IsNullOrEmpty(appSaveDataJson))
		{
			DBGLog.Error("SaveUtil.SaveAppSaveData : appSaveDataJson is null or empty");
			return false;
		}

		// json文字列をstring型からbyte配列へ変形(エンコード)する
		byte[] appSaveDataBytes = Encoding.UTF8.GetBytes(appSaveDataJson);
		if (appSaveDataBytes == null || appSaveDataBytes.Length == 0)
		{
			DBGLog.Error("SaveUtil.SaveAppSaveData : appSaveDataBytes is null or length zero");
			return false;
		}
		
		// 保存場所
		string path = GetAppSaveDataPath();
		
		// デバイスにセーブする
		return Save(appSaveDataBytes, path, APP_SAVEDATA_CRYPT_KEY);
	}
	
	/*
		@brief	アプリセーブデータを書き出すフルパスを取得する

		@return 書き出しフルパス
	*/
	private static string GetAppSaveDataPath()
	{
		string dir = PathDefine.APP_SAVEDATA_DIR;
		string filename = PathDefine.APP_SAVEDATA_FILENAME;
		
		// The directory and file name come from PathDefine, and LoadAppSaveData, SaveAppSaveData
		// and IsExistAppSaveData all use this same path.
		return Path.Combine(dir, filename);
	}

	/*
		@brief	指定したパスのファイルを読み込んでバイト配列にして返す
			
			@param[in]	path		指定するパス
			@param[in]	cryptKey	復号に使う暗号キー
								nullならば復号処理はしない
			
			@return 読み込んだファイルを格納したバイト配列
	*/
	public static byte[] Load(string path, string cryptKey)
	{
		// pathが違う時
		if (!string.IsNullOrEmpty(path)
		&&  !IOUtil.FileExists(path))
		{
			// A null or empty path skips the existence check and goes straight to
			// IOUtil.FileReadBytes.
			return null;
		}

		// ファイルからbyte配列を読み込む
		byte[] bytes = IOUtil.FileReadBytes(path);
		if (bytes == null)
		{
			DBGLog.Error("SaveUtil.Load : IOUtil.FileReadBytes is fail");
			return null;
		}
		
		// 暗号キーが無いとき
		if (string.IsNullOrEmpty(cryptKey))
		{
			// With no key the file bytes are returned as read, so the file must have been written
			// by Save with no key as well.
			return bytes;
		}
		
		// 暗号キーで復号する
		byte[] decrypBytes = CryptUtil.DecryptAES(bytes, cryptKey);
		// A wrong key or a damaged file makes DecryptAES fail, and Load then returns null like any
		// other failure.
		if (decrypBytes == null)
		{
			DBGLog.Error("SaveUtil.Load : CryptUtil.DecryptAES is fail");
			return null;
		}
		
		return decrypBytes;
	}
	
	/*
		@brief	指定したパスに第一引数のバイト配列をファイル書き出しする
			
			@param[in]	bytes		保存するバイト配列
			@param[in]	path		指定するパス
			@param[in]	cryptKey	暗号に使う暗号キー
								nullならば暗号化処理はしない
			
			@return true=成功、false=失敗
	*/
	public static bool Save(byte[] bytes, string path, string cryptKey)
	{
		// bytesが異常なとき
		if (bytes == null || bytes.Length == 0)
		{
			DBGLog.Error("SaveUtil.Save : bytes is null or empty");
			return false;
		}
		
		// Encryption runs only with a non-empty key, mirroring Load, so the same key must be used
		// for both.
		if (!string.IsNullOrEmpty(cryptKey))
		{
			// 暗号キーで暗号化する
			bytes = CryptUtil.EncryptAES(bytes, cryptKey);
			if (bytes == null || bytes.Length == 0)
			{
				DBGLog.Error("SaveUtil.Save : CryptUtil.EncryptAES is fail");
				return false;
			}
		}
		
		// 指定パスに書き込む
		if (!IOUtil.FileWriteBytes(path, bytes))
		{
			// Returns false after logging when the write fails; nothing is retried.
			DBGLog.Error("SaveUtil.Save : IOUtil.FileWriteBytes is fail");
			return false;
		}

		return true;
	}
}
