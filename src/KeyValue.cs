/// <summary>
/// Key of a top-show message: its type and subtype combined into one int.
/// </summary>
public class KeyValue
{
    public int nKey;

    public KeyValue(byte type, int subType)
    {
        nKey = type * 1000000 + subType;
    }
}
