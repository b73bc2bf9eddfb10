using System;

/// <summary>
/// A float kept in memory masked with a key drawn per instance (on its bits), so a memory scan
/// does not find the plain value. Num reads and writes the plain value.
/// </summary>
public class SAFEFLOAT
{
    private int m_Key;
    private int m_Value;

    public SAFEFLOAT() : this(0f)
    {
    }

    public SAFEFLOAT(float value)
    {
        m_Key = UnityEngine.Random.Range(1, int.MaxValue);
        Num = value;
    }

    public float Num
    {
        get { return BitConverter.Int32BitsToSingle(m_Value ^ m_Key); }
        set { m_Value = BitConverter.SingleToInt32Bits(value) ^ m_Key; }
    }

    public static implicit operator float(SAFEFLOAT v)
    {
        return v.Num;
    }
}
