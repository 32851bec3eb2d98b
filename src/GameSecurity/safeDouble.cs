using System;

namespace GameSecurity
{
	/// <summary>
	/// A double kept with its bits XOR-masked in memory. Converts implicitly both ways.
	/// </summary>
	[Serializable]
	public struct safeDouble
	{
		private long m_Key;
		private long m_Value;

		public safeDouble(double value)
		{
			m_Key = Random.Shared.NextInt64();
			m_Value = BitConverter.DoubleToInt64Bits(value) ^ m_Key;
		}

		public static implicit operator safeDouble(double value) { return new safeDouble(value); }
		public static implicit operator double(safeDouble value) { return BitConverter.Int64BitsToDouble(value.m_Value ^ value.m_Key); }

		public override string ToString() { return ((double)this).ToString(); }
	}
}
