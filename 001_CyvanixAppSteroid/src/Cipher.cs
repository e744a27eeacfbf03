using System;
using System.Security.Cryptography;
using System.Text;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// AES-256 with a key and IV derived from the key string (SHA-256 and MD5 of it), Base64
	/// text. The same text and key always give the same result; Decrypt with another key gives
	/// string.Empty.
	/// </summary>
	public class Cipher
	{
		public static string Encrypt(string plain, string key)
		{
			using (Aes aes = Create(key)) {
				byte[] data = Encoding.UTF8.GetBytes(plain);
				return Convert.ToBase64String(aes.EncryptCbc(data, aes.IV));
			}
		}

		public static string Decrypt(string cipher, string key)
		{
			try {
				using (Aes aes = Create(key)) {
					return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipher), aes.IV));
				}
			} catch (CryptographicException) {
				return string.Empty;
			} catch (FormatException) {
				return string.Empty;
			}
		}

		private static Aes Create(string key)
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);
			Aes aes = Aes.Create();
			aes.Key = SHA256.HashData(keyBytes);
			aes.IV = MD5.HashData(keyBytes);
			return aes;
		}
	}
}
