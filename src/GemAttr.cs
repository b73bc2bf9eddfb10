/// <summary>
/// One attribute a gem (or a jewelry strengthening tier) adds: which one and how much.
/// </summary>
public class GemAttr
{
    public ItemAddAttr m_Index;
    public int m_Attr;
}
