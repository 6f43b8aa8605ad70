/*
 * Hashes byte arrays to lowercase hex strings with MD5 or SHA1, and encrypts or decrypts bytes
 * with AES-128 in CBC mode with PKCS7 padding. Both public hash methods pass a new provider to
 * CalcHash, which checks the input and hex-encodes the digest. EncryptAES and DecryptAES derive
 * the key and IV from the key string in the same way, so decrypting needs the same key string that
 * was used to encrypt. Failures are logged and reported as an empty string or null rather than
 * thrown.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System;

#region CryptUtil
/// <summary>
/// 暗号化ユーティリティ
/// </summary>
public static class CryptUtil
{

	#region HashValue

	//-------------------------------------------------
	// パブリック・メソッド(静的）
	//-------------------------------------------------

	/// <summary>
	/// MD5ハッシュ値を計算
	/// </summary>
	/// <param name="data">元データ</param>
	/// <returns></returns>
	public static string MD5Hex(byte[] data)
	{
		return CalcHash(data, new MD5CryptoServiceProvider());
	}

	/// <summary>
	/// SHA1ハッシュ値を計算
	/// </summary>
	/// <param name="data">元データ</param>
	/// <returns></returns>
	public static string SHA1Hex(byte[] data)
	{
		return CalcHash(data, new SHA1CryptoServiceProvider());
	}

	//-------------------------------------------------
	// プライベート・メソッド(静的）
	//-------------------------------------------------

	/// <summary>
	/// ハッシュ値を計算
	/// </summary>
	/// <param name="data">元データ</param>
	/// <param name="hashAlgorithm">ハッシュアルゴリズム</param>
	/// <returns></returns>
	private static string CalcHash(byte[] data, HashAlgorithm hashAlgorithm)
	{
		// hashAlgorithm Null Check
		if (hashAlgorithm == null) {
			Debug.LogError("Hash: HashAlgorithm is Null or Empty");
			// A null algorithm or empty data gives an empty string, not an exception, so callers
			// can only tell the failure kinds apart from the log.
			return string.Empty;
		}

		// Data Null Or Empty Check
		if (data == null || data.LongLength == 0) {
			Debug.LogError("Hash: Data is Null or Empty");
			return string.Empty;
		}

		// Hash値計算実行
		byte[] result = hashAlgorithm.ComputeHash(data);

		// Error
		if (result == null || result.Length == 0) {
			Debug.LogError("Hash: ComputeHash Error");
			return string.Empty;
		}

		// Hash値文字列から生成
		StringBuilder sb = new StringBuilder();
		foreach (byte b in result) {
			// "x2" writes each byte as two lowercase hex digits, so a 16-byte MD5 digest becomes
			// 32 characters and a 20-byte SHA1 digest becomes 40.
			sb.Append(b.ToString("x2"));
		}

		return sb.ToString();
	}

	#endregion

	#region Encrypt

	//-------------------------------------------------
	// パブリック・メソッド(静的）
	//-------------------------------------------------

	/// <summary>
	/// データを暗号化 (AES)
	/// </summary>
	/// <param name="plaintextBytes">元データ</param>
	/// <param name="key">元キー</param>
	/// <returns></returns>
	public static byte[] EncryptAES(byte[] plaintextBytes, string key)
	{
		try {
			using (MemoryStream destination = new MemoryStream(plaintextBytes.Length)) {
				using (RijndaelManaged rijndael = new RijndaelManaged()) {
					// 暗号化・復号化 設定
					rijndael.KeySize = 128;
					// A 128-bit block with CBC and PKCS7 rounds the output up to the next 16-byte
					// multiple and adds a full block when the input is already aligned, e.g. 20
					// bytes become 32 and 16 bytes become 32.
					rijndael.BlockSize = 128;
					rijndael.Mode = CipherMode.CBC;
					rijndael.Padding = PaddingMode.PKCS7;

					byte[] r = null;
					byte[] iv = null;
					using (MD5 md5 = MD5.Create()) {
						// The key is the MD5 of the UTF-8 key string (16 bytes, matching the
						// 128-bit key size) and the IV is the MD5 of that key, so a given key
						// string always yields the same IV.
						r = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
						iv = md5.ComputeHash(r);
					}

					using (ICryptoTransform encryptor = rijndael.CreateEncryptor(r, iv)) {
						// Write mode pushes the transformed bytes into destination;
						// FlushFinalBlock must run before ToArray so the padded last block is
						// included.
						using (CryptoStream cs = new CryptoStream(destination, encryptor, CryptoStreamMode.Write)) {
							cs.Write(plaintextBytes, 0, plaintextBytes.Length);
							cs.FlushFinalBlock();
							return destination.ToArray(); // 暗号データ
						}
					}
				}
			}
		}
		catch (Exception e) {
			// Any failure, including a null argument, is caught here and logged, and the method
			// then returns null.
			Debug.LogError("EncryptAES: Error\n" + e);
		}

		return null;
	}

	/// <summary>
	/// データを複号化(AES)
	/// </summary>
	/// <param name="encryptBytes">暗号化データ</param>
	/// <param name="key">鍵</param>
	/// <returns></returns>
	public static byte[] DecryptAES(byte[] encryptBytes, string key)
	{
		try {
			using (MemoryStream destination = new MemoryStream(encryptBytes.Length)) {
				using (RijndaelManaged rijndael = new RijndaelManaged()) {
					// 暗号化・復号化 設定
					rijndael.KeySize = 128;
					rijndael.BlockSize = 128;
					rijndael.Mode = CipherMode.CBC;
					rijndael.Padding = PaddingMode.PKCS7;

					byte[] r = null;
					byte[] iv = null;
					using (MD5 md5 = MD5.Create()) {
						r = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
						iv = md5.ComputeHash(r);
					}

					using (ICryptoTransform decryptor = rijndael.CreateDecryptor(r, iv)) {
						// This mirrors EncryptAES with the same derived key and IV; a wrong key or
						// damaged data usually fails the PKCS7 padding check in FlushFinalBlock
						// and ends in the catch, returning null.
						using (CryptoStream cs = new CryptoStream(destination, decryptor, CryptoStreamMode.Write)) {
							cs.Write(encryptBytes, 0, encryptBytes.Length);
							cs.FlushFinalBlock();
							return destination.ToArray(); // 複合化データ
						}
					}
				}
			}
		}
		catch (Exception e) {
			Debug.LogError("DecryptAES: Error\n" + e);
		}

		return null;
	}

	#endregion
}

#endregion // CryptUtil
