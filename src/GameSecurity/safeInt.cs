using System;

namespace GameSecurity
{
	/// <summary>
	/// An int kept XOR-masked in memory so a memory scanner can't find the plain value. Converts
	/// implicitly both ways, so arithmetic, comparisons, ++ and += work through int.
	/// </summary>
	[Serializable]
	public struct safeInt
	{
		private int m_Key;
		private int m_Value;

		public safeInt(int value)
		{
			m_Key = Random.Shared.Next();
			m_Value = value ^ m_Key;
		}

		public static implicit operator safeInt(int value) { return new safeInt(value); }
		public static implicit operator int(safeInt value) { return value.m_Value ^ value.m_Key; }

		public override string ToString() { return ((int)this).ToString(); }
		public string ToString(string format) { return ((int)this).ToString(format); }
	}
}
