/*
 * AES-256 (CBC, PKCS7) of the texts sent to and from the Ralvaren service. The key is the SHA-256 of
 * the service key; the cipher text is a fresh IV written as ivSize hex digits, then the encrypted
 * bytes in base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Mad {
	public class MadCrypt {
		public static string AESEncrypt256(string plain, string key, int ivSize) {
			using (Aes aes = create(key)) {
				byte[] iv = RandomNumberGenerator.GetBytes(ivSize / 2);
				return Convert.ToHexString(iv) + Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), iv));
			}
		}

		public static string AESDecrypt256(string cipher, string key, int ivSize) {
			using (Aes aes = create(key)) {
				byte[] iv = Convert.FromHexString(cipher.Substring(0, ivSize));
				return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipher.Substring(ivSize)), iv));
			}
		}

		static Aes create(string key) {
			Aes aes = Aes.Create();
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
			return aes;
		}
	}
}
