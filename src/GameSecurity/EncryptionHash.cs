using System;
using System.Security.Cryptography;
using System.Text;

namespace GameSecurity
{
	/// <summary>
	/// Hash used to check that a save belongs to its player.
	/// </summary>
	public static class EncryptionHash
	{
		/// <summary>
		/// MD5 of the UTF-8 text as 32 lower-case hex digits.
		/// </summary>
		public static string Md5Sum(string text)
		{
			return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
		}
	}
}
