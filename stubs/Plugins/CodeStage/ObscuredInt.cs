// Stand-in for the Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: an int kept XOR-encrypted in memory with a random key per value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		// default(ObscuredInt) has key 0 and hidden 0, which decodes to 0.
		private int m_Key;
		private int m_Hidden;

		private ObscuredInt(int value)
		{
			m_Key = System.Random.Shared.Next(1, int.MaxValue);
			m_Hidden = value ^ m_Key;
		}

		private int Decrypt()
		{
			return m_Hidden ^ m_Key;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.Decrypt();
		}

		public static ObscuredInt operator ++(ObscuredInt value)
		{
			return new ObscuredInt(value.Decrypt() + 1);
		}

		public static ObscuredInt operator --(ObscuredInt value)
		{
			return new ObscuredInt(value.Decrypt() - 1);
		}

		/// <summary>
		/// On failure result is 0, as int.TryParse leaves it.
		/// </summary>
		public static bool TryParse(string s, out ObscuredInt result)
		{
			int value;
			bool ok = int.TryParse(s, out value);
			result = new ObscuredInt(value);
			return ok;
		}

		// Equality and hashing go by the decoded value, so two copies with different keys are one dictionary key.
		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && ((ObscuredInt)obj).Decrypt() == Decrypt();
		}

		public override int GetHashCode()
		{
			return Decrypt().GetHashCode();
		}

		public override string ToString()
		{
			return Decrypt().ToString();
		}
	}
}
