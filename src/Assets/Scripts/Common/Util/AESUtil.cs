/*
 * Encrypts and decrypts with AES in CBC mode with PKCS7 padding, building a new Aes with the
 * class's key and IV for each call. The string overloads wrap the byte ones, going UTF-8 then
 * Base64 on the way out and the reverse on the way in.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 端末保存データの AES 暗号化
/// </summary>
public static class AESUtil {
	private static readonly byte[] KEY = Encoding.UTF8.GetBytes("PriveFenClientAESKey0123456789ab");
	private static readonly byte[] IV = Encoding.UTF8.GetBytes("PriveFenClientIV");

	public static byte[] Encryipt(byte[] data) {
		using (var aes = Create()) {
			return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
		}
	}

	public static byte[] Decrypt(byte[] data) {
		using (var aes = Create()) {
			return aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
		}
	}

	/// <summary>
	/// 文字列を暗号化して Base64 で返す
	/// </summary>
	public static string Encryipt(string text) {
		return Convert.ToBase64String(Encryipt(Encoding.UTF8.GetBytes(text)));
	}

	public static string Decrypt(string base64) {
		// Throws FormatException on text that is not Base64; bytes that fail to decrypt raise
		// CryptographicException.
		return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(base64)));
	}

	private static Aes Create() {
		var aes = Aes.Create();
		aes.Key = KEY;
		aes.IV = IV;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		return aes;
	}
}
