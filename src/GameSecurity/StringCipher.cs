namespace GameSecurity
{
	/// <summary>
	/// Nothing here writes an encrypted save, so the text is returned as it is.
	/// </summary>
	public static class StringCipher
	{
		public static string Decrypt(string cipherText)
		{
			return cipherText;
		}
	}
}
