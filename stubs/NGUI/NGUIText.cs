// Stand-in for NGUI's NGUIText: the alignment enum and symbol stripping.
using System.Text.RegularExpressions;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	// Colour codes ([RRGGBB], [RRGGBBAA], [-]) and style tags ([b], [/i], [url=..] ...).
	static readonly Regex m_Symbols = new Regex(@"\[(?:[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}|-|/?[biusc]|/?sub|/?sup|url=[^\]]*|/url)\]");

	public static string StripSymbols(string text)
	{
		return text == null ? null : m_Symbols.Replace(text, "");
	}
}
