/// <summary>
/// Holds a single public int field, nCopyId, and no behaviour.
/// </summary>
public class OffLine_toConnect
{
    public int nCopyId;
}
