using System;

namespace GameSecurity
{
	/// <summary>
	/// A float kept with its bits XOR-masked in memory. Converts implicitly both ways.
	/// </summary>
	[Serializable]
	public struct safeFloat
	{
		private int m_Key;
		private int m_Value;

		public safeFloat(float value)
		{
			m_Key = Random.Shared.Next();
			m_Value = BitConverter.SingleToInt32Bits(value) ^ m_Key;
		}

		public static implicit operator safeFloat(float value) { return new safeFloat(value); }
		public static implicit operator float(safeFloat value) { return BitConverter.Int32BitsToSingle(value.m_Value ^ value.m_Key); }

		public override string ToString() { return ((float)this).ToString(); }
	}
}
