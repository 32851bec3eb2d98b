using System;
using System.Security.Cryptography;
using System.Text;

namespace GameSecurity
{
	/// <summary>
	/// AES-256 text cipher for the save. The key is derived from the pass phrase with PBKDF2 and a
	/// random salt; salt and IV go in front of the cipher bytes, all in base64.
	/// </summary>
	public static class StringCipher
	{
		private const string m_DefaultPassPhrase = "PxTapSave";
		private const int m_SaltSize = 16;
		private const int m_Iterations = 1000;

		public static string Encrypt(string plainText, string passPhrase = m_DefaultPassPhrase)
		{
			byte[] salt = RandomNumberGenerator.GetBytes(m_SaltSize);
			using (Aes aes = Aes.Create())
			{
				aes.Key = DeriveKey(passPhrase, salt);
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
				byte[] all = new byte[salt.Length + aes.IV.Length + cipher.Length];
				salt.CopyTo(all, 0);
				aes.IV.CopyTo(all, salt.Length);
				cipher.CopyTo(all, salt.Length + aes.IV.Length);
				return Convert.ToBase64String(all);
			}
		}

		/// <summary>
		/// Throws on text that is not base64, and nearly always on text made with another pass
		/// phrase or altered.
		/// </summary>
		public static string Decrypt(string cipherText, string passPhrase = m_DefaultPassPhrase)
		{
			byte[] all = Convert.FromBase64String(cipherText);
			byte[] salt = new byte[m_SaltSize];
			Array.Copy(all, 0, salt, 0, m_SaltSize);
			using (Aes aes = Aes.Create())
			{
				int ivSize = aes.BlockSize / 8;
				byte[] iv = new byte[ivSize];
				Array.Copy(all, m_SaltSize, iv, 0, ivSize);
				int head = m_SaltSize + ivSize;
				aes.Key = DeriveKey(passPhrase, salt);
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, head, all.Length - head), iv);
				return Encoding.UTF8.GetString(plain);
			}
		}

		private static byte[] DeriveKey(string passPhrase, byte[] salt)
		{
			return Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, m_Iterations, HashAlgorithmName.SHA256, 32);
		}
	}
}
