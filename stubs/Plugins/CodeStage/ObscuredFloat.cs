// Stand-in for the Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat: a float whose bits are kept XOR-encrypted in memory with a random key per value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat
	{
		// default(ObscuredFloat) has key 0 and hidden 0, which decodes to 0f.
		private int m_Key;
		private int m_Hidden;

		private ObscuredFloat(float value)
		{
			m_Key = System.Random.Shared.Next(1, int.MaxValue);
			m_Hidden = BitConverter.SingleToInt32Bits(value) ^ m_Key;
		}

		private float Decrypt()
		{
			return BitConverter.Int32BitsToSingle(m_Hidden ^ m_Key);
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.Decrypt();
		}

		/// <summary>
		/// On failure result is 0, as float.TryParse leaves it.
		/// </summary>
		public static bool TryParse(string s, out ObscuredFloat result)
		{
			float value;
			bool ok = float.TryParse(s, out value);
			result = new ObscuredFloat(value);
			return ok;
		}

		public override string ToString()
		{
			return Decrypt().ToString();
		}
	}
}
