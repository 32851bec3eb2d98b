using System;

/// <summary>
/// Short notices to the player. Each goes to standard output as "NOTICE: &lt;text&gt;".
/// </summary>
public static class TextEffect
{
	public static void Notice(string text)
	{
		Console.WriteLine("NOTICE: " + text);
	}

	/// <summary>
	/// Called before the game restarts. Notices are written at once, so none is left to drop.
	/// </summary>
	public static void Release()
	{
	}
}
