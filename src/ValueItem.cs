/// <summary>
/// The values of one equipment property at each seal level (from the SealValue table).
/// </summary>
public class ValueItem
{
    public int[] m_Level;
}
