/// <summary>
/// Open is 0 and Close is 1.
/// </summary>
public enum TrapStatus
{
    Open,//开门中
    Close//关门中
}
