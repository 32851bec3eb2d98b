using System;

namespace GameSecurity
{
	/// <summary>
	/// The save's transport format: the JSON text percent-encoded, so it carries no braces, quotes or
	/// backslashes. Plain JSON has nothing to unescape and reads back as it is.
	/// </summary>
	public static class StringCipher
	{
		public static string Decrypt(string cipherText)
		{
			return Uri.UnescapeDataString(cipherText);
		}
	}
}
