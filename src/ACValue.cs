using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Big numbers as short text: below 1000 the whole number, above it at most two decimals and a
/// unit, each unit 1000 times the last: K, M, B, T, then aa, ab, … az, ba, … zz.
/// For example 999.9 is "999", 1234 is "1.23K", 4560000 is "4.56M" and 1e15 is "1aa".
/// </summary>
public class ACValue : MonoBehaviour
{
	public static ACValue instance;

	private static readonly string[] m_Units = { "", "K", "M", "B", "T" };
	private const int m_UnitCount = 5 + 26 * 26;

	void Awake()
	{
		instance = this;
	}

	public string SetString(double value)
	{
		if (value < 1000d) { return Math.Floor(value).ToString(CultureInfo.InvariantCulture); }
		int unit = Math.Min((int)(Math.Log10(value) / 3d), m_UnitCount - 1);
		// Cut, not rounded, so 999.999K stays 999.99K; the inner rounding only absorbs the error
		// of the division, as 4560000 / 1e6 * 100 gives 455.99999999999994.
		double shown = Math.Floor(Math.Round(value / Math.Pow(1000d, unit) * 100d, 6)) / 100d;
		return shown.ToString("0.##", CultureInfo.InvariantCulture) + UnitName(unit);
	}

	private static string UnitName(int unit)
	{
		if (unit < m_Units.Length) { return m_Units[unit]; }
		int n = unit - m_Units.Length;
		return new string(new char[] { (char)('a' + n / 26), (char)('a' + n % 26) });
	}
}
