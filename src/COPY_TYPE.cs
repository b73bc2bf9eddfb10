/// <summary>
/// Copy types the result screens tell apart (numbers of CopyType).
/// </summary>
public enum COPY_TYPE
{
    COPY_TYPE_PVE = CopyType.CopyType_Single,
    COPY_TYPE_GUILD = CopyType.COPY_RAID,
}
