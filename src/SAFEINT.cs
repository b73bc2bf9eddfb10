/// <summary>
/// An int kept in memory masked with a key drawn per instance, so a memory scan does not find the
/// plain value. Num reads and writes the plain value.
/// </summary>
public class SAFEINT
{
    private int m_Key;
    private int m_Value;

    public SAFEINT() : this(0)
    {
    }

    public SAFEINT(int value)
    {
        m_Key = UnityEngine.Random.Range(1, int.MaxValue);
        Num = value;
    }

    public int Num
    {
        get { return m_Value ^ m_Key; }
        set { m_Value = value ^ m_Key; }
    }

    public static implicit operator int(SAFEINT v)
    {
        return v.Num;
    }
}
