/// <summary>
/// Copy types of the copy list screen (numbers of CopyType): hero copies are the elite ones.
/// </summary>
public enum CopyTypeEx
{
    Hero = CopyType.CopyType_Elite,
}
